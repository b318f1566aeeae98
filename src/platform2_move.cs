/*
 * Plays platform animations from two flags. move1 plays platform2_move and move2 plays
 * platform2_move2, and move2 wins when both are set. Each complete method tells tik_Script which
 * move has finished, lets tik move again and clears its flag.
 */
using UnityEngine;

public class platform2_move : MonoBehaviour
{
    public GameObject tik;
    public bool move1 = false;
    public bool move2 = false;

    // Start is called before the first frame update
    void Start()
    {
        Animator anim = gameObject.GetComponent<Animator>();
        anim.Play("platform2_wait1");
        gameObject.GetComponent<Animator>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // A flag stays set until the matching complete method clears it, so the clip is requested
        // on every frame until then.
        if (move1 && !move2)
        {
            Animator anim = gameObject.GetComponent<Animator>();
            anim.Play("platform2_move");
            gameObject.GetComponent<Animator>().enabled = true;
        }
        
        
        else if (move2)
        {
            Animator anim = gameObject.GetComponent<Animator>();
            anim.Play("platform2_move2");
            gameObject.GetComponent<Animator>().enabled = true;
        }
    }

    public void move1Complete()
    {
        tik_Script tikScript = tik.GetComponent<tik_Script>();
        tikScript.platform2_move1_bool = true;
        tikScript.moveBool = true;
        move1 = false;
    }
    public void move2Complete()
    {
        // Disabling the Animator holds the platform at its final pose after the second move.
        gameObject.GetComponent<Animator>().enabled = false;
        tik_Script tikScript = tik.GetComponent<tik_Script>();
        tikScript.platform2_move2_bool = true;
        tikScript.moveBool = true;
        move2 = false;
    }

    public void AnimDisabled()
    {
        gameObject.GetComponent<Animator>().enabled = false;
    }
}
