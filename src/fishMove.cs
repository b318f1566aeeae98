/*
 * Moves a NavMeshAgent between randomly chosen objects tagged waypoints and picks a new one
 * whenever the agent reaches its stopping distance. Every three seconds it fires the fly animation
 * trigger unless catched is set. Update copies catched each frame from the getFish flag of the
 * BubbleSphere(Clone) object, when that object exists.
 */
using UnityEngine;
using UnityEngine.AI;

public class fishMove : MonoBehaviour
{
    public Animator anim;
    private NavMeshAgent agent;
    public GameObject[] waypoints;
    public GameObject currentwayPoint;
    public int index;
    private bool hasPath;
    private bool search;

    public bool catched;

    public GameObject bubble;

    // Start is called before the first frame update
    void Start()
    {
        agent = this.GetComponent<NavMeshAgent>();
        waypoints = GameObject.FindGameObjectsWithTag("waypoints");
        Find();
        InvokeRepeating("Fly", 3f, 3f);
    }

    private void OmEnable()
    {
        Find();
    }

    // Update is called once per frame
    void Update()
    {
        bubble = GameObject.Find("BubbleSphere(Clone)");
        if (bubble != null)
        {
            catched = bubble.GetComponent<flyBubbles>().getFish;
        }


        if (agent.hasPath && agent.remainingDistance <= agent.stoppingDistance)
        {
            Debug.Log("приплыли");
            Find();
        }
    }

    void Find()
    {
        // With int bounds, Random.Range excludes the upper bound, so with 4 waypoints index is 0
        // to 3. With no waypoints, Range returns 0 and the array access throws.
        index = Random.Range(0, waypoints.Length);
        currentwayPoint = waypoints[index];

        agent.ResetPath();
        agent.SetDestination(currentwayPoint.transform.position);

        Debug.Log("fish go");
        search = false;
    }

    void Fly()
    {
        if (catched == false)
        {
            anim.SetTrigger("fly");
        }
    }

    
}
