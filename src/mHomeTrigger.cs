/*
 * Delivers a part home on trigger entry: hides the part UI, shows homepart and streetpart, plays a
 * sound, spawns stars and destroys itself.
 */
using UnityEngine;

public class mHomeTrigger : MonoBehaviour {

	public GameObject partUI;
	public GameObject streetpart;
	public GameObject homepart;
	public GameObject starsfx;
	Vector3 homeplace;
	public AudioClip take2;
	public AudioSource audio;

	// Update is called once per frame
	void Update () {
		// Refreshed every frame so the stars appear at homepart's current position.
		homeplace = homepart.transform.position;
	}

	void OnTriggerEnter (Collider other){
		partUI.SetActive(false);
		homepart.SetActive(true);
		audio.PlayOneShot(take2, 1f);
		Instantiate(starsfx,homeplace,Quaternion.identity);
		streetpart.SetActive(true);
		Destroy(gameObject);
	}
}
