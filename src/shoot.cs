/*
 * Launches the rocket object from the catapult. Fire acts only when rocket's tik_Script is
 * prepared and has not fired successfully: it plays the sound, parents the rocket to imageTarget,
 * makes its Rigidbody dynamic and pushes it along its up axis by speed.
 */
using UnityEngine;

public class shoot : MonoBehaviour
{
    public GameObject rocket;
    public float speed;
    public Transform imageTarget;

    public AudioClip fire;
    public AudioSource cam;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Fire()
    {
        tik_Script tikScript = rocket.GetComponent<tik_Script>();

        if (!tikScript.successFire && tikScript.prepare)
        {
            Rigidbody rb = rocket.GetComponent<Rigidbody>();
            cam.PlayOneShot(fire, 1f);
            rocket.transform.parent = imageTarget;
        
            rb.isKinematic = false;

            rb.AddForce(rocket.transform.up * speed, ForceMode.Force);
        
            // With prepare cleared, a second Fire does nothing until prepare is set again.
            tikScript.prepare = false;
            tikScript.fire = true;
            
        }
        
    }
}
