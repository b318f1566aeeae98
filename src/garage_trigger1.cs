/*
 * On any trigger entry, shows the open door in place of the closed one, enables the garage exit
 * trigger and destroys itself, so this happens once.
 */
using UnityEngine;

public class garage_trigger1 : MonoBehaviour {
			public GameObject closedDoor;
			public GameObject openedDoor;
			public GameObject garageouttrigger;

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider other){
				openedDoor.SetActive(true);
				closedDoor.SetActive(false);
				garageouttrigger.SetActive(true);
			Destroy(gameObject);
	}
}
