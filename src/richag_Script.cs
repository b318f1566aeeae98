/*
 * Lever handler: move starts platform2's first move, plays the lever's wait1 animation and a
 * sound. It does this only when tik_Script.child equals 5.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class richag_Script : MonoBehaviour
{

    public GameObject platform2;
    private platform2_move platform2Scr;
    private bool moved = false;
    
    public GameObject tik;
    private tik_Script tikScr;
    
    public GameObject animRichag;

    public AudioClip moving;
    public AudioSource cam;
    
    // Start is called before the first frame update
    void Start()
    {
        platform2Scr = platform2.GetComponent<platform2_move>();
        tikScr = tik.GetComponent<tik_Script>();
    }

    // Update is called once per frame
    void Update()
    {
       
    }

    public void move()
    {
        if (!moved && tikScr.child == 5)
        {
            // Once moved is set, later calls do nothing, so the platform cannot be started twice.
            moved = true;
            platform2Scr.move1 = true;
            Animator anim = animRichag.GetComponent<Animator>();
            cam.PlayOneShot(moving, 1f);
            anim.Play("wait1");
        }
    }
   
}
