/*
 * Entering the trigger plays the box's opening animation, and two seconds later collects the
 * glove. Collecting plays a sound and stores glovesave = 1 for save to read. It then swaps the
 * glove for the book, shows the glove UI and destroys this trigger.
 */
using UnityEngine;

public class gloveBoxTrigger : MonoBehaviour {
			public Animation box;
			public GameObject glove;
			public GameObject book;
			public GameObject firework;
			public GameObject gloveUI;
			public AudioClip take;
			public AudioSource audio;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other){
			box.GetComponent<Animation>().Play("C4D Animation Take");
			Invoke("GetGlove",2);
	}

	void GetGlove () {
			audio.PlayOneShot(take, 1f);
			PlayerPrefs.SetInt("glovesave",1);
			firework.SetActive(false);
			glove.SetActive(false);
			book.SetActive(true);
			gloveUI.SetActive(true);
			Destroy(gameObject);
	}
}
