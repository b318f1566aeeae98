/*
 * This rolls a physics ball with device tilt or the arrow keys and keeps a camera and a head
 * object following it. Each frame, the input becomes a horizontal force 200 times its size. The
 * head turns toward the input direction and sits 1.7 above the ball, and the camera sits 5 up and
 * 5 back looking at it. Space during contact, or a click after a physics step with contact, pushes
 * the ball upward. Falling below -200 reloads the scene.
 */
using UnityEngine;


public class move : MonoBehaviour
{
    GameObject Cam;
    GameObject Light1;
    GameObject Head = null;

	// Use this for initialization
    void Start()
    {
        // Main Camera and head must exist, because Update moves both every frame.
        Cam = GameObject.Find("Main Camera");

        Light1 = GameObject.Find("Directional Light");

        Head = GameObject.Find("head");

	}

    float speed = 5;
    // Whether the last physics step touched something; Update reads the click once a frame.
    bool touching;

    void FixedUpdate()
    {
        // touching is cleared before each physics step, and OnCollisionStay sets it again while
        // contact lasts.
        touching = false;
    }

    void OnCollisionStay(Collision collision)
    {
        touching = true;

        // Holding Space adds 5*200 = 1000 upward on every physics step with contact, so it keeps
        // pushing while held.
        if (Input.GetKey(KeyCode.Space))
        {
            Vector3 fx = new Vector3(0, 5, 0);
            float power = 200;
            Rigidbody rb = GetComponent<Rigidbody>();

            rb.AddForce(fx * power);

        }
    }

    void HeadFix()
    {
        Head.transform.position = transform.position;
        Head.transform.position += new Vector3(0, 1.7f, 0);
    }

    // Update is called once per frame
    void Update()
    {

        // Tilt is doubled, and arrow keys override it with a fixed value. For example, Up sets v
        // to 0.3 whatever the tilt.
        float h = Input.acceleration.x*2;
        
        float v = Input.acceleration.y * 2;

        

        if (Input.GetKey(KeyCode.UpArrow))
        {
            v = 0.3f;
        }
        if (Input.GetKey(KeyCode.DownArrow))
        {
            v = -0.3f;
        }
        if (Input.GetKey(KeyCode.LeftArrow))
        {
            h = -0.3f;
        }
        if (Input.GetKey(KeyCode.RightArrow))
        {
            h = 0.3f;
        }

        // Input x maps to world x, and input y maps to world z.
        Vector3 fx = new Vector3(h, 0, v);
        float power = 200;
        int controllTurn = 2;

        Vector3 headTarget = new Vector3(transform.position.x, Head.transform.position.y, transform.position.z) + fx;
        // The look direction is the input vector laid flat. It is the ball position plus fx, minus
        // the head position, with height dropped.
        Vector3 _target = new Vector3( headTarget.x - Head.transform.position.x, 0, headTarget.z - Head.transform.position.z);
        // With no input the vector is zero, so the turn is skipped and LookRotation is never given
        // zero.
        if (_target != Vector3.zero)
            Head.transform.rotation = Quaternion.Slerp(Head.transform.rotation, Quaternion.LookRotation(_target), controllTurn*Time.deltaTime);

        Rigidbody rb = GetComponent<Rigidbody>();

        rb.AddForce(fx * power);
        // A click pushes 10*200 = 2000 up once, if the last physics step touched something.
        if (touching && Input.GetMouseButtonDown(0)) rb.AddForce(new Vector3(0, 10, 0) * power);

        // The camera is placed after the force is added, so it trails the ball's position from
        // before this frame's physics step.
        Cam.transform.position = new Vector3(transform.position.x, transform.position.y + 5, transform.position.z - 5);
        Cam.transform.LookAt(transform.position);


        HeadFix();

        // Below -200 the current scene is reloaded by name.
        if (transform.position.y < -200)
        {
            Application.LoadLevel(Application.loadedLevelName);

        }
        


    }
}
