/*
 * Rolls the player sphere by pushing its Rigidbody along startForward on each physics step, and
 * lets the arrow keys rotate that direction while the sphere is grounded. startForward is shared
 * state: MoveController, UIController and PetkaSphereRampa also write it. Releasing an arrow key
 * resets it to the facing of the petka object. Grounding is tracked from collisions with static
 * objects only.
 */
using UnityEngine;

public class PetkaSphereController : MonoBehaviour
{
    public GameObject petka;
    public float speed;
    public Vector3 startForward;
    public bool isGround;
    private Rigidbody rb;
    public float angle = 1f;

    void Awake()
    {
        rb = GetComponent<Rigidbody>();
        // This is set in Awake so that startForward has a value before any Start or FixedUpdate
        // runs.
        startForward = transform.forward;
    }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        Vector3 vel = rb.velocity;
        // The base push stops at speed 13, but turning adds a second push that is allowed up to
        // 14. Holding a key can therefore accelerate the sphere a little past the base limit.
        if (vel.magnitude < 13f)
        {
            rb.AddForce(startForward * speed);
        }
        
        // Keyboard steering is skipped while both rampa and pointsRampa are set on
        // PetkaSphereRampa, which means the sphere is following a ramp. A PetkaSphereRampa
        // component is required on the same object.
        if ( GetComponent<PetkaSphereRampa>().rampa == null || GetComponent<PetkaSphereRampa>().pointsRampa == null) 
            {
                if (Input.GetKey("left"))
                {
                    if (isGround)
                    {
                        startForward = Quaternion.AngleAxis(-angle, Vector3.up) * startForward;
                        if (vel.magnitude < 14f)
                        {
                            rb.AddForce(startForward * speed);
                        }
                    }
                }
                else if (Input.GetKeyUp("left"))
                {
                    startForward = petka.transform.forward;
                }

                if (Input.GetKey("right"))
                {
                    if (isGround)
                    {
                        startForward = Quaternion.AngleAxis(angle, Vector3.up) * startForward;
                        if (vel.magnitude < 14f)
                        {
                            rb.AddForce(startForward * speed);
                        }
                    }
                }
                else if (Input.GetKeyUp("right"))
                {
                    startForward = petka.transform.forward;
                }
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Landing on a static object from the air gives a one-time push of twice the normal force.
        if (col.gameObject.isStatic && !isGround)
        {
            isGround = true;
            rb.AddForce(startForward * speed * 2);
        }
    }

    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.isStatic && !isGround)
        {
            isGround = true;
        }
    }

    /// <summary>
    /// Leaving any static object clears isGround, even if the sphere still touches another one;
    /// OnCollisionStay then sets it again on the next contact step.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.isStatic)
        {
            isGround = false;
        }
    }


}
