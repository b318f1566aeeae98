/*
 * When the object is highlighted and the radial progress bar has finished, plays a pickup sound
 * once, shows the bucket and monster UI, hides this mesh, then destroys both 3.5 seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class bucketGo : MonoBehaviour {
	public GameObject RadialProgressBarUI;
	public GameObject monsterUI;
	public GameObject bucketonhead;
	public AudioClip takeSound;
	private AudioSource audio;
	/// <summary>
	/// Limits the sound to one play, since Update repeats this branch every frame until End runs.
	/// </summary>
	private bool play = true;
	// Use this for initialization
	void Start () {
		audio = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(GetComponent<InteractableObjectController> ()._hl && RadialProgressBarUI.GetComponent<RadialProgressBar_script> ().Finished) {
			if(play)
			{audio.PlayOneShot(takeSound, 1F);play = false;}
			bucketonhead.SetActive (true);
			monsterUI.SetActive (true);
			GetComponent<MeshRenderer>().enabled = false;
			Invoke ("End", 3.5f);
		}
	}
	void End ()
	{
		Destroy (monsterUI);
		Destroy (this.gameObject);
	}
}
