/*
 * Part pickup. When an object tagged Player enters, it plays an effect and sound, hides the part,
 * turns on the home trigger and the part UI, then removes itself.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class PartTrigger : MonoBehaviour {
	public GameObject part;
	public GameObject homeTrigger;
	public GameObject starsfx;
	public GameObject partUI;

	Vector3 partplace;
	public AudioClip take;
	public AudioSource audio;


	// Use this for initialization
	void Start () {
		// Saved at Start so the effect appears where the pickup was placed.
		partplace = gameObject.transform.position;
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag != "Player") return;
		Instantiate (starsfx, partplace, Quaternion.identity);
		audio.PlayOneShot (take, 1);
		part.SetActive (false);
		homeTrigger.SetActive (true);
		partUI.SetActive (true);
		Destroy (gameObject);
	}
}
