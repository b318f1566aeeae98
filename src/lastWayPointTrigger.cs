/*
 * Sets the player's Health to zero when an object named book enters this trigger.
 */
using UnityEngine;

public class lastWayPointTrigger : MonoBehaviour {

			public GameObject player;

	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other){
			if(other.gameObject.name == "book")
					{
							player.GetComponent<MoveToClickPoint>().Health = 0;
					}
	}
}
