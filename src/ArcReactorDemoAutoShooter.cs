using UnityEngine;

/// <summary>
/// EN:Simple demo to shoot by ArcReactor.
/// RU:Простой демо-скрипт, поражающий мишени молниями.
/// </summary>
public class ArcReactorDemoAutoShooter : MonoBehaviour {

	/// <summary>
	/// EN:The array of the launchers.
	/// RU:Массив запускателей.
	/// </summary>
	public ArcReactor_Launcher[] launchers;

	void Update () {
		// Chance per frame equals the frame time, which gives about one shot per second at any
		// frame rate.
		if(Random.value<Time.deltaTime){
			// The launchers array must not be empty, since index 0 would then be out of range.
			launchers[Random.Range(0,launchers.Length)].LaunchRay();
		}
	}
}
