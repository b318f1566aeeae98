/*
 * Handles the final part delivery: shows the home part, the all-parts UI and the laser gun, with a
 * sound and stars. Two seconds later it shows the win UI, hides the pause UI and freezes time.
 */
using UnityEngine;
using UnityEngine.UI;


public class mHomeTriggerLast : MonoBehaviour {
	
	public GameObject partUI;
	public GameObject partAllUI;
	public GameObject homepart;
	public GameObject starsfx;
	Vector3 homeplace;
	public GameObject lasergun;
	public AudioClip laser;
	public AudioSource audio;
	
	public GameObject winUI, pauseUI;
	
	// Update is called once per frame
	void Update () {
		homeplace = homepart.transform.position;
	}
	
	void OnTriggerEnter (Collider other){
		partUI.SetActive(false);
		homepart.SetActive(true);
		audio.PlayOneShot(laser, 1f);
		Instantiate(starsfx,homeplace,Quaternion.identity);
		partAllUI.SetActive(true);
		lasergun.SetActive(true); 
		Invoke("End", 2);
	}
	
	
	void End () {
		winUI.SetActive(true); 
		pauseUI.SetActive(false); 
		// A timeScale of 0 halts scaled time; pause's ContGame, Qiut and Restart set it back to 1.
		Time.timeScale = 0; 
	}
}
