/*
 * Heart pickup that gives the player one health point on contact, but only while the player has
 * fewer than five.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class Heart : MonoBehaviour {

	public GameObject player;
	public int hp;
	public GameObject starsfx;
	Vector3 heartplace;
	public GameObject heartSoundObj;



	// Use this for initialization
	void Start () {
		heartSoundObj = GameObject.Find ("heartSoundObj");
		player = GameObject.Find ("player");
		heartplace = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		// Copied from the player's MoveToClickPoint every frame, so hp holds the value from the
		// last Update.
		hp = player.GetComponent<MoveToClickPoint> ().Health;
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject != player) return;
		// At 5 health the heart is not used up and stays where it is.
		if (hp < 5) {
			heartSoundObj.GetComponent<AudioSource> ().Play ();
			Instantiate (starsfx, heartplace, Quaternion.identity);
			player.GetComponent<MoveToClickPoint> ().Health += 1;
			Destroy (gameObject);


		}

}
}
