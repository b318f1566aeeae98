/*
 * Serves the pause-menu buttons. StopGame freezes time and shows the pause panel, and ContGame
 * restores time and hides every panel. RestIco and HomeIco switch to confirm panels, while Qiut
 * and Restart reset time before loading a scene.
 */
using UnityEngine;

public class pause : MonoBehaviour {

			public GameObject pauseOnButton;
			public GameObject pauseOffButton;
			public GameObject pauseUI;
			public GameObject restartUI;
			public GameObject homeUI;
			public GameObject camoff;

	public void StopGame(){ 
		Debug.Log ("stop1");
			Time.timeScale = 0;
		pauseUI.SetActive(true);
		pauseOffButton.SetActive(true);
	    pauseOnButton.SetActive(false);
			Debug.Log ("stop2");
	}
	public void ContGame(){ 
		     Time.timeScale = 1;
				pauseUI.SetActive(false);
				pauseOnButton.SetActive(true);
				pauseOffButton.SetActive(false);
				restartUI.SetActive(false);
				homeUI.SetActive(false);
	}
			public void RestIco(){
				pauseUI.SetActive(false);
				homeUI.SetActive(false);
				restartUI.SetActive(true);
				}
			public void HomeIco(){
				pauseUI.SetActive(false);
				restartUI.SetActive(false);
				homeUI.SetActive(true);
				}
			public void Qiut(){
				// timeScale is static and persists across scene loads, so it is reset to 1 before
				// loading.
				Time.timeScale = 1;
				camoff.SetActive(false);
					Application.LoadLevel("Menu");
			}
			public void Restart(){
				Time.timeScale = 1;
				camoff.SetActive(false);
					Application.LoadLevel(Application.loadedLevel);
			}
}
