/*
 * This loads and fires bubbles for the gun. While unloaded, it plays the gun animation, spawns a
 * BubbleSphere at BubbleStartPos at zero scale and grows it towards the prefab's scale. Once the
 * bubble is larger, it stops the animation and counts as loaded. A left click then sets the
 * bubble's flyBubbles moving, reparents it under ImageTarget, plays the sound and aims it at the
 * point under the screen centre.
 */
using UnityEngine;

public class ShootBubbles : MonoBehaviour {
    /// <summary>
    /// Empty means a new bubble must be spawned, and Up means the current bubble is still growing.
    /// </summary>
    string UpperScale = string.Empty;
    bool Ammo = false;
    GameObject bubble;
    Vector3 FinishScale;

    AudioSource source;
    public AudioClip bubbleSound;
	// Use this for initialization
	void Start () {
        source = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        if (Ammo == false)
        {
            if (UpperScale == string.Empty)
            {
                //Animator  and play animation
                Animator animator = GameObject.Find("b_gun_anigun_animation").GetComponent<Animator>();
                animator.Play("gun_animation");

                //Initializate bubble
               bubble = (GameObject)Instantiate(Resources.Load("BubbleSphere"), GameObject.Find("BubbleStartPos").transform.position,Quaternion.identity );
               bubble.transform.parent = GameObject.Find("BubbleStartPos").transform;
               // The prefab's own scale is stored as the growth goal before the bubble is shrunk
               // to zero.
               FinishScale = bubble.transform.localScale;
               bubble.transform.localScale = Vector3.zero;


               UpperScale = "Up";
            }

            if (UpperScale == "Up")
            {
                // Each axis grows by 0.01 per second. For example, a prefab scale of 0.05 takes
                // just over 5 seconds to load.
                bubble.transform.localScale += new Vector3(0.01f,0.01f,0.01f) * Time.deltaTime;

                if (bubble.transform.localScale.x > FinishScale.x)
                {
                    UpperScale = string.Empty;

                    //Animator stop animation back
                    Animator animator = GameObject.Find("b_gun_anigun_animation").GetComponent<Animator>();

                    animator.Play("BubbleGunAnimStop");

                    Ammo = true;
                }
            }

        }
        else
        {
            //Shoot bubble
            if (Input.GetMouseButtonDown(0))
            {
                //Get bubble component
                flyBubbles f = bubble.GetComponent<flyBubbles>();
                f.move = true;
                bubble.transform.parent = GameObject.Find("ImageTarget").transform;
                // Clearing Ammo makes the next frame spawn and start growing the next bubble.
                Ammo = false;

                source.PlayOneShot(bubbleSound, 0.9f);

                Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1));

                RaycastHit hit;

                // On a miss, target keeps the point that flyBubbles set in its own Start.
                if (Physics.Raycast(r, out hit, 10000.0f))
                {
                    f.target = hit.point;
                }
            }
        }
    }
}
