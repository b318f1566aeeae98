/*
 * Every 5 to 14 seconds, this switches the NavMeshAgent on this object between a fast setting
 * (speed 8, turn 200) and a slow one (speed 2, turn 120).
 */
using UnityEngine;
using UnityEngine.AI;

public class Change_Speed_movie : MonoBehaviour {
    private float elapsed;
    /// <summary>
    /// The first switch comes after 5 seconds. After that, each wait is drawn again.
    /// </summary>
    private float Timer = 5;

    public void ChangeMove()
    {
        NavMeshAgent a = gameObject.GetComponent<NavMeshAgent>();

        // Any speed below 8 counts as slow, so an agent that starts at speed 3.5 switches to fast
        // first.
        if(a.speed < 8)
        {
            a.speed = 8;
            a.angularSpeed = 200;
        }
        else
        {
            a.speed = 2;
            a.angularSpeed = 120;
        }
    }


    // Use this for initialization
    void Start () {
    
    }
	
	// Update is called once per frame
	void Update () {
        elapsed += Time.deltaTime;
        
	    if(elapsed > Timer)
        {
            ChangeMove();
            // This uses the integer overload, so the next wait is a whole number from 5 to 14
            // seconds.
            Timer = Random.Range(5, 15);
            elapsed = 0;
        }
	}

    void OnApplicationPause(bool pauseStatus)
    {
    }
}
