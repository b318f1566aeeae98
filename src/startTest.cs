/*
 * Menu start-up. It lights one lamp for each level stored as won in PlayerPrefs. The first time
 * all six are won, it sends an analytics event, shows the end-of-game UI and saves that fact in
 * PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.UI;

public class startTest : MonoBehaviour {

	public GameObject lampOn1;
	public GameObject lampOn2;
	public GameObject lampOn3;
	public GameObject lampOn4;
	public GameObject lampOn5;
	public GameObject lampOn6;

	public GameObject GameEndUI;

	public int end;
	// Use this for initialization
	void Start () {

		// GetInt returns 0 when End was never stored, which the check below treats as not yet
		// shown.
		end = PlayerPrefs.GetInt ("End");

		// Only whether each key exists matters, not its value.
		if (PlayerPrefs.HasKey ("level1win")) {
			lampOn1.SetActive (true);
		}
		if (PlayerPrefs.HasKey ("level2win")) {
			lampOn2.SetActive (true);
		}
		if (PlayerPrefs.HasKey ("level3win")) {
			lampOn3.SetActive (true);
		}
		if (PlayerPrefs.HasKey ("level4win")) {
			lampOn4.SetActive (true);
		}
		if (PlayerPrefs.HasKey ("level5win")) {
			lampOn5.SetActive (true);
		}
		if (PlayerPrefs.HasKey ("level6win")) {
			lampOn6.SetActive (true);
		}

		if (PlayerPrefs.HasKey ("level1win") && PlayerPrefs.HasKey ("level2win") && PlayerPrefs.HasKey ("level3win") && PlayerPrefs.HasKey ("level4win") && PlayerPrefs.HasKey ("level5win") && PlayerPrefs.HasKey ("level6win") && end == 0) {

			string theEvent = "We have a winner";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("We have a winner", 1);
			//Send:
			Analytics.CustomEvent(theEvent, parameters);

			GameEndUI.SetActive (true);

			// Saving End = 1 keeps the event and end UI from repeating on later loads.
			PlayerPrefs.SetInt ("End", 1);
		}

	}


	public void RestartMenu(){ //menu на сцене
		// Loads the scene named "menu" by name.
		Application.LoadLevel ("menu");
	}
}
