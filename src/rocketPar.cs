/*
 * Handles an item loaded into the catapult. While shoot is set, the item flies toward target at 50
 * units per second, and if it falls below local height -1 it snaps back to its start. Entering the
 * trigger named "button" makes its physics dynamic, plays the catapult's fire+reload animation and
 * hands robot and speed to the catapult's shoot component. shoot.Fire then runs after timer
 * seconds.
 */
using UnityEngine;

public class rocketPar : MonoBehaviour
{

    public float speed;
    public GameObject catapult;
    public Transform createPosition;
    public Transform loshka;
    public HilightScriptS2 HScriptS2;
    public Vector3 lastPosition_SelectedItem;
    public GameObject robot;
    public bool shoot = false;
    public float timer = 0.25f;
    public Vector3 target;
    
    
    
    // Start is called before the first frame update
    void Start()
    {
        HScriptS2 = GameObject.Find("ARCamera").GetComponent<HilightScriptS2>();
        // The local position stored here is the reset point used when the item drops below local y
        // -1.
        lastPosition_SelectedItem = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        if (shoot)
        {
           transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 50); 
        }
            
            
        if (transform.localPosition.y < -1f)
        {
            transform.localPosition = lastPosition_SelectedItem;
        }

    }

    void OnCollisionEnter(Collision other)
    {
        if (shoot)
        {
            Debug.Log("collider");
            shoot = false;
        }
    }

    void returnItem()
    {
        transform.position = lastPosition_SelectedItem;
    }

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("collider");
        // Any trigger stops the flight, not only the button.
        shoot = false;
        Animator _animator = catapult.GetComponent<Animator>();
        if (other.name == "button")
        {
            Rigidbody rb = transform.GetComponent<Rigidbody>();
            rb.isKinematic = false;
            _animator.Play("fire+reload");
        
            shoot shoot = catapult.GetComponent<shoot>();
        
            shoot.rocket = robot;
            shoot.speed = speed;
        
        
            Invoke("Shooter", timer);
            Debug.Log("make fire");
        }
    }

    void Shooter()
    {
        Debug.Log("shooter");
        catapult.GetComponent<shoot>().Fire();
    }
}
