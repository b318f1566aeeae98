using UnityEngine;

/// <summary>
/// EN:Script that changes the effect to render when 1-5 is pressed.
/// RU:Скрипт, который изменяет тип отображаемого эффекта при нажатии на 1-5.
/// </summary>
public class ArcReactorDemo5_EffectChanger : MonoBehaviour {

	public ArcReactor_Trail trail;
	public GameObject[] rayPrefabs;

	/// <summary>
	/// DetachRay gives null when no arc is attached.
	/// </summary>
	void ChangePrefab(int ind){
		ArcReactor_Arc oldArc=trail.DetachRay(false);
		if(oldArc!=null){
			// The old arc is set to play once, forward, with its elapsed time at its full
			// lifetime.
			oldArc.playbackType=ArcReactor_Arc.ArcsPlaybackType.once;
			oldArc.elapsedTime=oldArc.lifetime;
			oldArc.playBackward=false;
		}
		// ind must lie inside rayPrefabs; keys 1 to 5 map to 0 to 4, so the array needs five
		// entries.
		trail.arcPrefab=rayPrefabs[ind];
	}

	void Update () {
		if(Input.GetKeyDown (KeyCode.Alpha1)){
			ChangePrefab(0);
		}
		if(Input.GetKeyDown (KeyCode.Alpha2)){
			ChangePrefab(1);
		}
		if(Input.GetKeyDown (KeyCode.Alpha3)){
			ChangePrefab(2);
		}
		if(Input.GetKeyDown (KeyCode.Alpha4)){
			ChangePrefab(3);
		}
		if(Input.GetKeyDown (KeyCode.Alpha5)){
			ChangePrefab(4);
		}
	}
}
