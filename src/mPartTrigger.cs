/*
 * Picks up a part on trigger entry: spawns stars at its Start position, plays a sound, turns on
 * the part UI and the matching home trigger, then destroys itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class mPartTrigger : MonoBehaviour {

			public GameObject partUI;
			public GameObject homeTrigger;
			public GameObject starsfx;
			Vector3 partplace;
			public AudioClip take;
			public AudioSource audio;
	
	// Use this for initialization
	void Start () {
				partplace = gameObject.transform.position;
	}

	void OnTriggerEnter (Collider other){
				Instantiate(starsfx,partplace,Quaternion.identity);
				audio.PlayOneShot(take, 1f);
				partUI.SetActive(true);
				homeTrigger.SetActive(true);
				Destroy(gameObject);
	}
}
