/*
 * Each frame, shows as many of the five heart icons as the player has Health points.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class HpSystem : MonoBehaviour {

	public GameObject player;
	public int hp;

	public GameObject heart1;
	public GameObject heart2;
	public GameObject heart3;
	public GameObject heart4;
	public GameObject heart5;


	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		hp = player.GetComponent<MoveToClickPoint> ().Health;


		// Each branch turns on hearts 1 through hp and turns off the rest. For example, hp 3 shows
		// heart1 to heart3 and hides heart4 and heart5.
		if (hp == 5){
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (true);
			heart4.SetActive (true);
			heart5.SetActive (true);
			}
		if (hp == 4){
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (true);
			heart4.SetActive (true);
			heart5.SetActive (false);
		}

		if (hp == 3){
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (true);
			heart4.SetActive (false);
			heart5.SetActive (false);
		}

		if (hp == 2){
			heart1.SetActive (true);
			heart2.SetActive (true);
			heart3.SetActive (false);
			heart4.SetActive (false);
			heart5.SetActive (false);
		}

		if (hp == 1){
			heart1.SetActive (true);
			heart2.SetActive (false);
			heart3.SetActive (false);
			heart4.SetActive (false);
			heart5.SetActive (false);
		}
		// Values outside 0..5 match no branch, so the icons keep the state they last had.
		if (hp == 0){
			heart1.SetActive (false);
			heart2.SetActive (false);
			heart3.SetActive (false);
			heart4.SetActive (false);
			heart5.SetActive (false);

			Debug.Log ("you dead");

		}


	}
}
