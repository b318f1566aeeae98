/*
 * Every three seconds, drops a wave of ten upside-down icicles: one 20 units straight above the
 * player and nine at random spots over the area.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IceFall : MonoBehaviour {


	public GameObject ice1;
	public GameObject ice2;
	public GameObject ice3;

	public GameObject player;

	float timeLeft = 3f;

	// Use this for initialization
	void Start () {

		player = GameObject.Find ("player");
	}
	
	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so the countdown stops while timeScale is 0.
		timeLeft -= Time.deltaTime;

		if (timeLeft < 0) {
			Vector3 newiceplace = new Vector3 (player.transform.position.x, player.transform.position.y+20, player.transform.position.z);
			{
					// The first icicle is aimed at the player's current position. Euler(180,0,0)
					// flips each prefab upside down.
					Instantiate(ice1, newiceplace , Quaternion.Euler (180, 0, 0));
			Instantiate(ice1, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice2, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice3, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice1, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice2, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice3, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice1, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice2, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			Instantiate(ice3, GeneratedPosition(), Quaternion.Euler (180, 0, 0));
			// The timer is reset instead of reduced, so any time past zero is dropped.
			timeLeft = 3f;
		}
		}
	}


	Vector3 GeneratedPosition()
	{
		// Integer ranges exclude their max, so X is -40..44, Y is 20..24 and Z is -39..31.
		int randomX = Random.Range (-40, 45);
		int randomY = Random.Range (20, 25);
		int randomZ = Random.Range (-39, 32);
		return new Vector3 (randomX, randomY, randomZ);
	}

}
