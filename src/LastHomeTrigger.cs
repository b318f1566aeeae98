/*
 * Final drop-off. When the player arrives, it shows the last part, turns on the laser with its
 * sound and swaps the part UI for the full-set UI. Two seconds later it shows the win screen and
 * freezes time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class LastHomeTrigger : MonoBehaviour {

	public GameObject player;
	public int hp;

	public GameObject homepart;
	public GameObject starsfx;
	Vector3 homeplace;
	public GameObject laser;
	public GameObject partUI;
	public GameObject partAllUI;
	public AudioSource audio;
	public AudioClip laserSound;
	public GameObject winUI;
	public GameObject pauseUI;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("player");

	
	}
	
	// Update is called once per frame
	void Update () {
		hp = player.GetComponent<MoveToClickPoint> ().Health;
		homeplace = homepart.transform.position;
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject != player) return;
		audio.PlayOneShot (laserSound, 1);
		homepart.SetActive (true);
		Instantiate (starsfx, homeplace, Quaternion.identity);
		laser.SetActive (true);
		partUI.SetActive (false);
		partAllUI.SetActive (true);
		// Invoke uses scaled time; timeScale is still 1 here, so End runs after two seconds.
		Invoke ("End", 2f);
	}
	void End(){
		winUI.SetActive (true);
		pauseUI.SetActive (false);
		Time.timeScale = 0;
	}
}
