/*
 * A target that, when hit by a 2D arc, tells the manager and then destroys its own GameObject.
 */
using UnityEngine;

public class ArcReactorDemo4_Target : MonoBehaviour {

	public ArcReactorDemo4_Manager manager;

	public void ArcReactorHit(ArcReactorHitInfo2D hit){
		manager.TargetHit();
		Destroy(this.gameObject);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
}
