using UnityEngine;

/// <summary>
/// EN:Script that just prints ray hit coordinate to the console.
/// RU:Скрипт, который выводит в консоль координату попадания луча.
/// </summary>
public class ArcReactorDemo_touchTest : MonoBehaviour {

	/// <summary>
	/// Logs the world-space point where the ray hit.
	/// </summary>
	void ArcReactorTouch(ArcReactorHitInfo hitInfo){
		Debug.Log(hitInfo.raycastHit.point);
	}
}
