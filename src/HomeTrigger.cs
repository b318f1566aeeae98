/*
 * Drop-off point for a carried part. When the player arrives, it shows the part at home and
 * re-enables the street part and the PartTrigger object. It also hides the carried-part UI and
 * removes itself. If the player is below five health, it spawns a heart pickup at a random spot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;

public class HomeTrigger : MonoBehaviour {

	public GameObject player;
	public int hp;

	public GameObject streetpart;
	public GameObject homepart;
	public GameObject PartTrigger;
	public GameObject heart;
	public GameObject starsfx;
	public GameObject partUI;
	Vector3 homeplace;
	public AudioClip put;
	public AudioSource audio;
	// Use this for initialization
	void Start () {
		player = GameObject.Find ("player");
	}
	
	// Update is called once per frame
	void Update () {
		hp = player.GetComponent<MoveToClickPoint> ().Health;

		// Refreshed every frame so the stars effect appears at the home part's current position.
		homeplace = homepart.transform.position;
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject != player) return;
		if (hp < 5) {
			// The heart is spawned only when health is below 5, so a full-health player gets no
			// extra pickup.
			Instantiate (heart, GeneratedPosition (), Quaternion.identity);
		}
		audio.PlayOneShot (put, 1);
		homepart.SetActive (true);
		Instantiate (starsfx, homeplace, Quaternion.identity);
		streetpart.SetActive (true);
		PartTrigger.SetActive (true);
		partUI.SetActive (false);
		Destroy (gameObject);
	}
	Vector3 GeneratedPosition()
	{
		// Integer ranges exclude their max, so X is -25..36, Y is always 2 and Z is -24..20.
		int randomX = Random.Range (-25, 37);
		int randomY = Random.Range (2, 3);
		int randomZ = Random.Range (-24, 21);
		return new Vector3 (randomX, randomY, randomZ);
	}
}
