/*
 * On load, sets time back to normal speed (scale 1) and hides its own object two seconds later.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class timescale : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Invoke ("Off", 2f);
	}
	
	void Off(){
		gameObject.SetActive (false);
	}
	
	}
