/*
 * Carries the tik object on this platform. moveStart stops tik's own movement, parents tik to the
 * platform at its local origin and plays platform_move1. moveEnd reverses that parenting by giving
 * tik back to imageTarget, then restarts its movement toward waypoint 3.
 */
using UnityEngine;

public class platform1_move : MonoBehaviour
{
    public GameObject tik;
    public Transform imageTarget;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void moveStart()
    {
        tik_Script tikScript = tik.GetComponent<tik_Script>();
        tikScript.moveBool = false;
        tik.transform.parent = gameObject.transform;
        tik.transform.position = Vector3.zero;
        tik.transform.localPosition = Vector3.zero;
        Animator anim = gameObject.GetComponent<Animator>();
        anim.Play("platform_move1");
    }

    public void moveEnd()
    {
        tik_Script tikScript = tik.GetComponent<tik_Script>();
        tikScript.child = 3;
        tik.transform.parent = imageTarget;
        tikScript._goal = tikScript.wayPoints.transform.GetChild(3).transform.position;
        tikScript.moveBool = true;
    }
}
