/*
 * Event handlers for the fish: they play splash sounds found by object name and raise the Shoot
 * flag on the parent's FightFishScript.
 */
using UnityEngine;

public class fish_sound : MonoBehaviour {
public GameObject fish;
	public void Sound_Fish_Up(){
	GameObject wind = GameObject.Find ("sound_splash_fish_up");
	AudioSource sound = wind.GetComponent<AudioSource>();
	// Stopping first makes the splash start over from the beginning.
	sound.Stop();
	sound.Play();
	}
	public void Sound_Fish_Down(){
	GameObject wind = GameObject.Find ("sound_splash_fish_down");
	AudioSource sound = wind.GetComponent<AudioSource>();
	sound.Play();
	}
	public void SetShoot(){
		FightFishScript fish_param = fish.GetComponent<FightFishScript>();
		fish_param.Shoot = true;
}
	void Start()
    {
		// Replaces any fish set in the Inspector with this object's parent.
		fish = transform.parent.gameObject;

    }


    void Update()
    {

        
    }
}
