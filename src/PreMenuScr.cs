using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class PreMenuScr : MonoBehaviour {
	public void StartGame()
	{
		SceneManager.LoadSceneAsync (1);
	}
	public void TargetDownload()
	{
		Application.OpenURL("https://games.vendor.example/targets/");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
