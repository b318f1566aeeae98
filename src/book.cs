/*
 * Moves a NavMesh agent between random waypoints until a countdown runs out, then sends it to
 * lastpoint and shows game over on arrival. The over flag separates the two phases. Entering any
 * trigger plays effects, enables two triggers and destroys this object.
 */
using UnityEngine;
using UnityEngine.AI;

public class book : MonoBehaviour
{
    public GameObject[] wapoints;
    private NavMeshAgent agent;
    public int index;

    /// <summary>
    /// True at start so the first Update picks a waypoint; after that, waypoints are picked only on
    /// arrival.
    /// </summary>
    bool find = true;
    public GameObject currentPoint;
   
    private bool hasPath;
    private bool over;

    public GameObject lastpoint;

    public GameObject teleportTrigger;
    public GameObject lasttrigger;

    public GameObject startsfx;

    public Vector3 place;

    public AudioClip take;
    public AudioSource audio;

    public GameObject camera;
    public GameObject gameOverUI; 
    public GameObject pauseButtonUI;

    public float pathEndThreshold = 0.1f;
    public float timeleft = 60f;
    // Start is called before the first frame update
    void Start()
    {
       
        agent = GetComponent<NavMeshAgent>();
    }

    // Update is called once per frame
    void Update()
    {
        // Stored for OnTriggerEnter, which spawns the effect here.
        place = gameObject.transform.position;

        timeleft -= Time.deltaTime;

        if(timeleft < 0)
        {
            Debug.Log("no time");
            // Keeps GoOut from resetting the path every frame once time is up.
            if (!over)
            {
                Debug.Log("next step");
                GoOut();
            }
        }

        if (find)
        {
            Go();
        }


        if (agent.hasPath && agent.remainingDistance <= agent.stoppingDistance)
        {
            if (!over)
            {
                Go();
            }
            else
            {
                // Repeats every frame while the agent stays at lastpoint.
                camera.GetComponent<CameraFilterPack_Color_GrayScale>().enabled = true;
                gameOverUI.SetActive(true);
                pauseButtonUI.SetActive(false);
            }
        }

       
    }

    void Go()
    {
        Debug.Log("go");
        // The int overload excludes the upper bound and starts at 1, so wapoints[0] is never
        // chosen; with 4 waypoints index is 1, 2 or 3.
        index  = Random.Range(1, wapoints.Length);
        currentPoint = wapoints[index];
        agent.ResetPath();
       
        agent.SetDestination(currentPoint.transform.position);
        find = false;

       
    }

    void GoOut()
    {
        Debug.Log("out");
        find = false;
      
        agent.ResetPath();
        agent.SetDestination(lastpoint.transform.position);
        over = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        Debug.Log("stop");

        Instantiate(startsfx, place, Quaternion.identity);

        audio.PlayOneShot(take, 1f);

        teleportTrigger.SetActive(true);
        lasttrigger.SetActive(true);
        Destroy(this.gameObject);
    }


}
