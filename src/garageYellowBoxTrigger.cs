/*
 * On any trigger entry, plays the terminal sound and hides the all-keys UI. It turns one firework
 * on and the garage firework off, opens the door by swapping door objects, and enables the garage
 * exit trigger. It then destroys itself, so this happens once.
 */
using UnityEngine;

public class garageYellowBoxTrigger : MonoBehaviour {
			public GameObject closedDoor;
			public GameObject openedDoor;
			public GameObject garageouttrigger;
			public GameObject firework;
			public GameObject garagefirework;
			public GameObject keysallUI;
			public AudioClip terminalSound;
			public AudioSource audio;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	void OnTriggerEnter (Collider other){
			audio.PlayOneShot(terminalSound, 0.45f);
			keysallUI.SetActive(false);
			firework.SetActive(true);
			garagefirework.SetActive(false);
			openedDoor.SetActive(true);
			closedDoor.SetActive(false);
			garageouttrigger.SetActive(true);
			Destroy(gameObject);
	}
}
