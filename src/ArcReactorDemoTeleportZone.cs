using UnityEngine;

/// <summary>
/// EN:Just teleports object in trigger zjne to a specified point.
/// RU:При активации триггер-зоны, перемещает объект в точку, указанную в свойстве.
/// </summary>
public class ArcReactorDemoTeleportZone : MonoBehaviour {

	/// <summary>
	/// EN:Teleportation destination.
	/// RU:Точка назначения телепорта.
	/// </summary>
	public Vector3 teleportTo;

	/// <summary>
	/// Moves whatever collider enters the trigger, whatever kind of object it is.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		other.transform.position=teleportTo;
	}
}
