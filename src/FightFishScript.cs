/*
 * Once StartFight is set, this object turns every frame to face the scene object named ARCamera.
 * Shoot is a flag that fish_sound.SetShoot raises.
 */
using UnityEngine;


public class FightFishScript : MonoBehaviour
{


    public bool StartFight = false;
	public bool Shoot = false;
    void Start()
    {
		
    }


    void Update()
    {

        if(StartFight == true)
        {
            GameObject camera = GameObject.Find("ARCamera");
            transform.LookAt(camera.transform);
        }

        
    }
}
