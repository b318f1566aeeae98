/*
 * Each time this object is enabled it fetches its own AudioSource and plays teleSound at half
 * volume four seconds later.
 */
using UnityEngine;

public class garageSound : MonoBehaviour {
	public AudioClip teleSound;
	public AudioSource audio;

	void OnEnable(){
						audio = GetComponent<AudioSource>();
						Invoke("Soudplay", 4);
		}
		
		
		void Soudplay(){
						audio.PlayOneShot(teleSound, 0.5f);
		}

	}
