/*
 * Menu button handlers. They hide the start menu's first child, open a web page, or show a loading
 * panel and load one of six levels by scene name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class loadlevel : MonoBehaviour {

	public GameObject loading; //for the loading panel 
	public GameObject startMenu;

	public void StartGame()
	{
		// Only the first child is hidden; startMenu itself stays active.
		startMenu.transform.GetChild (0).gameObject.SetActive (false);
	}
	public void TargetDownload()
	{
		Application.OpenURL("https://games.vendor.example/targets/");
	}

	/// <summary>
	/// Each loadN method follows the same steps with scene "level N".
	/// </summary>
	public void load1()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 1");
	}
	public void load2()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 2");
	}
	public void load3()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 3");
	}
	public void load4()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 4");
	}
	public void load5()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 5");
	}
	public void load6()
	{
		loading.SetActive (true);	
		Application.LoadLevel ("level 6");
	}
}
