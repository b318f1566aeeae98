/*
 * Spins streetkey at 100 degrees per second. On trigger entry it plays a sound, shows the key UI
 * and adds one to keyCounter.keys. It spawns stars where the key started, then destroys the key
 * and itself.
 */
using UnityEngine;

public class keyTrigger : MonoBehaviour {

			public GameObject streetkey;
			public GameObject counter;
			public GameObject starsfx;
			Vector3 keyplace;
			public GameObject KeyUI;
			public AudioClip key;
			public AudioSource audio;

	// Use this for initialization
	void Start () {
			keyplace = streetkey.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
			streetkey.transform.Rotate(Vector3.up, 100 * Time.deltaTime);
	}

	void OnTriggerEnter (Collider other) {
			audio.PlayOneShot(key, 1f);
			KeyUI.SetActive(true);
			counter.GetComponent<keyCounter>().keys ++;
			Instantiate(starsfx,keyplace,Quaternion.identity);
			Destroy(streetkey);
			Destroy(gameObject);
	}
}
