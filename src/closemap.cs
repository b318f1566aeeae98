/*
 * Button handler that closes the map panel it sits on and sets time back to normal speed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class closemap : MonoBehaviour {
	public void Offmap()
	{
		Time.timeScale = 1;
		gameObject.SetActive (false);
	}
}
