/*
 * Character that is fired, then either returns to its start point or, after hitting the board,
 * follows a waypoint path. Start seats it at createPosition under loshka with physics off. Setting
 * fire schedules a teleport effect after 2 seconds and a return after 3.5 seconds, both skipped
 * once successFire is set. Hitting the board sets successFire and starts path following one second
 * later. On each waypoint arrival Update targets the next one, pausing or changing
 * HilightScriptS2.operation at fixed indices. The remaining public methods swap which child model
 * is visible.
 */
using UnityEngine;



public class tik_Script : MonoBehaviour {
    /// <summary>
    /// One-shot trigger consumed by Update; it starts true, so both timers are scheduled on the
    /// first frame.
    /// </summary>
    public bool fire = true;

    public Transform createPosition;
    public Transform loshka;
    private Transform lastPosition;

    public bool prepare = true;
    public float Speed = 3f;
    public bool successFire;
    public GameObject laboratory;
    public Vector3 _goal;
    public bool moveBool;

    public GameObject wayPoints;
    
    /// <summary>
    /// Waypoint count, read once in Start.
    /// </summary>
    public int childCount;

    public float StopStart = 5;
    /// <summary>
    /// Index of the waypoint being targeted; -1 before the path starts.
    /// </summary>
    public int child = -1;

    public GameObject platform2;
    public bool platform2_move1_bool;
    public bool platform2_move2_bool;

    public GameObject tpTik;
    public GameObject tpLoshka;

    public GameObject tpSmeshivanie;

    public bool testFlyTik;

    private HilightScriptS2 HL_scr2;

    // Use this for initialization
    void Start()
    {
        // Parenting to loshka makes the kinematic character follow it.
        transform.position = createPosition.position;
        transform.parent = loshka;

        Rigidbody rb = transform.GetComponent<Rigidbody>();
        rb.isKinematic = true;
        childCount = wayPoints.transform.childCount;
        transform.rotation = Quaternion.Euler(0, 180, 0);

        GameObject camera = GameObject.Find("ARCamera");
        HL_scr2 = camera.GetComponent<HilightScriptS2>();
    }

    // Update is called once per frame
    void Update()
    {

        // While testFlyTik stays set, flyTik runs on every frame.
        if (testFlyTik == true)
        {
            flyTik();
        }

        if (fire == true)
        {
            fire = false;
            // Both timers start from this frame: runTP at 2 seconds, returnTik at 3.5 seconds.
            Invoke("returnTik", 3.5f);
            Invoke("runTP",2);
        }

        if (moveBool==true)
        {
            // Faces the targeted waypoint; before the path starts there is none, so the rotation
            // is left unchanged.
            if (child > -1)
            {
                var heading = wayPoints.transform.GetChild(child).transform.position - transform.position;
                transform.localRotation = Quaternion.LookRotation(heading);

            }

            float distanceToGoal = (transform.position - _goal).magnitude;
            // Full speed while farther than StopStart, then slowing linearly towards 10% at the
            // goal. With Speed 3 and StopStart 5, a distance of 2.5 gives Lerp(0.3, 3, 0.5) = 1.65
            // units per second, times deltaTime.
            transform.position = Vector3.MoveTowards(transform.position, _goal,
                   distanceToGoal > StopStart ? Speed * Time.deltaTime : Mathf.Lerp(Speed * 0.1f, Speed, distanceToGoal / StopStart) * Time.deltaTime
                    );

            // if moved close enough to its target, seek a new target
            if ((transform.position - _goal).sqrMagnitude < 0.1f)
            {
                // Arrival means a squared distance under 0.1, about 0.32 units. The checks below
                // run after child is incremented, so child 5 means waypoint 4 was reached and
                // waypoint 5 is the next goal.
                if (child < childCount - 1)
                {
                    child++;
                    _goal = wayPoints.transform.GetChild(child).transform.position;

                    // Stops and hands control to the lever stage; _goal already points at waypoint
                    // 5, so setting moveBool again resumes from there.
                    if (child == 5 && platform2_move1_bool == false)
                    {
                        moveBool = false;

                        Rigidbody rb = gameObject.GetComponent<Rigidbody>();
                        rb.freezeRotation = true;

                        HL_scr2.operation = 1;
                    }
                    else if (child == 8 && platform2_move2_bool == false)
                    {
                        // Stops and tells platform2 to run its second move.
                        moveBool = false;
                        platform2_move platform2script = GameObject.Find("platform2").transform.GetComponent<platform2_move>();
                        platform2script.move2 = true;
                    }
                    else if (child == 10)
                    {
                        // Does not stop: the character keeps walking while the mixture stage
                        // becomes active.
                        HL_scr2.operation = 3;
                    }
                }
                else
                {
                    // Past the last waypoint, movement ends with child equal to childCount - 1,
                    // the value probirki_Script checks.
                    moveBool = false;
                }
            }


        }

    }

    public void runTP()
    {
        // After a successful hit, no teleport effect plays.
        if (successFire == false)
        {
            ParticleSystem tikParticles = tpTik.GetComponent<ParticleSystem>();
            tikParticles.Play();

            ParticleSystem loshkaParticles = tpLoshka.GetComponent<ParticleSystem>();
            loshkaParticles.Play();
        }
    }

    public void runTPSmeshivanie()
    {
        ParticleSystem tikParticles = tpTik.GetComponent<ParticleSystem>();
        tikParticles.Play();

        ParticleSystem smeshivanieParticles = tpSmeshivanie.GetComponent<ParticleSystem>();
        smeshivanieParticles.Play();
    }

    void returnTik()
    {
        // A missed shot is put back at createPosition under loshka with physics off and prepare
        // set, ready to fire again.
        if (successFire != true)
        {
            transform.position = createPosition.position;
            transform.parent = loshka;
            Rigidbody rb = transform.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            prepare = true;
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        
        if (other.name == "board")
        {
            
            successFire = true;
            transform.rotation = Quaternion.Euler(0, 180, 0);
            // Setting the goal to the current position makes the first moving frame count as
            // arrival, which moves child from -1 to 0 and sets waypoint 0 as the goal.
            _goal = transform.position;
            Rigidbody rb = transform.GetComponent<Rigidbody>();
            rb.isKinematic = true;
            Invoke("StartMoveTik", 1);
        }
        else if (other.name == "platform1" && child == 2)
        {
            // platform1 starts only when the character touches it while heading for waypoint 2.
            platform1_move plt1Moves = other.GetComponent<platform1_move>();
            plt1Moves.moveStart();
        }
    }

    void StartMoveTik()
    {
        moveBool = true;
    }

    /// <summary>
    /// Each form method activates the child with the given name and deactivates all others; if no
    /// child has that name, every child ends up inactive.
    /// </summary>
    public void standartTik()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "tik_test_1")
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void flyTik()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "flyTik")
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void halkTik()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "halkTik")
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void invisibleTik()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "invisibleTik")
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    public void madTik()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "madTik")
            {
                transform.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
        }
    }
}
