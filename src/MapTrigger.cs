/*
 * Opens the map and pauses the game while any collider is inside this trigger. On exit it closes
 * the map and resumes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class MapTrigger : MonoBehaviour {
	public GameObject map;
	public AudioClip paper;
	public AudioSource audio;

	void OnTriggerEnter(Collider other){
		audio.PlayOneShot (paper, 1);
		map.SetActive (true);
		Time.timeScale = 0;
	}
	void OnTriggerExit(Collider other){
		Time.timeScale = 1;
		map.SetActive (false);
	}
}
