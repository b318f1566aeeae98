/*
 * This moves a fired bubble and handles a caught fish. While move is set, the bubble flies toward
 * target at 10 units per second. It is destroyed on arrival, or by a timer from six seconds after
 * firing unless it holds a fish. OnTriggerEnter on a fish stops it, strips the fish's agent and
 * rigidbody, and parents the fish to the bubble and the bubble to FishPosition. During an arcade
 * round the catch adds to HilightScript.score. Otherwise it counts once the bubble is within 0.5
 * of bucket 3, which moves the fish into the basket and starts the fight.
 */
using UnityEngine;
using UnityEngine.AI;

public class flyBubbles : MonoBehaviour
{
    //init fish and bubblegun
    public GameObject fishy;
    public GameObject bubblegun;
    public GameObject fish;
    private GameObject fishAnimator;
    public GameObject weapon;
    public Animator anim;
    public bool move = false;
    private GameObject butsket;
    public bool getFish;
    public Vector3 target;

    public GameObject lastSeconds;
    private GameObject fishPosition;
    private float TimerS;
    private bool DestroyTimerFlag;
    // Use this for initialization
    void Start()
    {

        // These objects are looked up by name at spawn. fish is later replaced by the fish
        // actually hit in OnTriggerEnter.
        fishy = GameObject.Find("FishAnimator");
        bubblegun = GameObject.Find("BUBBLE_GUN");
        fishPosition = GameObject.Find("FishPosition");
        fish = GameObject.Find("FishController");
        weapon = GameObject.Find("b_gun_anigun_animation");
        TimerS = 0;
        // The first aim is the point under the screen centre at spawn time, and ShootBubbles may
        // replace it when firing.
        Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1));

        RaycastHit hit;

        if (Physics.Raycast(r, out hit, 10000.0f))
        {
            target = hit.point;
        }
        //find catch item
        butsket = GameObject.Find("bucket 3");
    }

    /// <summary>
    /// This runs 6 seconds after firing and every second after that. A bubble holding a fish is
    /// kept.
    /// </summary>
    void TimerDestroy()
    {
        if (getFish == false)
        Destroy(this.gameObject);
    }
    // Update is called once per frame
    void Update()
    {
            //when shooting
        if (move == true)
        {
            // The flag makes the destroy timer start only once per bubble.
            if (DestroyTimerFlag == false)
            {
                DestroyTimerFlag = true;
                InvokeRepeating("TimerDestroy", 6, 1);
            }
            //With move to target
            transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 10);
            if (Vector3.Distance(transform.position, target) < 0.2f)
            {
                // Destroy bubbles
                Destroy(this.gameObject);
            }

        }
        else
        {
            //catch fish
            if (getFish == true)
            {
                Debug.Log("getFish");
                HilightScript match = GameObject.Find("ARCamera").GetComponent<HilightScript>();
                // Scoring applies only with 59 down to 1 seconds left. Outside a round the count
                // is 60 or -1, so the basket branch runs instead.
                if (match.lastSecondsCount < 60 && match.lastSecondsCount > 0)
                {
                    match.score++;
                    Destroy(this.gameObject);
                }
                else
                {
                    // This is checked every frame while the bubble, carried under FishPosition, is
                    // farther than 0.5 units from bucket 3.
                    float distance = Vector3.Distance(butsket.transform.position, transform.position);
                    if (distance < 0.5f)
                    {
                        //delete bubbles after target reach
                        //clear bubbles
                        GameObject[] bubles;
                        //Destroy all detached after initialization
                        bubles = GameObject.FindGameObjectsWithTag("bubble");
                        foreach (GameObject ba in bubles) Destroy(ba.gameObject);
                        // fish was set in OnTriggerEnter, so the fish that was actually hit is the
                        // one placed at the basket's origin.
                        fish.transform.parent = butsket.transform;
                        fish.transform.localPosition = Vector3.zero;
                        fishy.GetComponent<jumpAndFireFish>().enabled = true;
                        getFish = false;
                        Debug.Log("Поймал рыбу");

                        Destroy(this.gameObject);
                        Destroy(weapon);

                        // Without its InteractableObjectController, HilightScript no longer
                        // highlights the basket or fills the bar on it.
                        Destroy(butsket.GetComponent<InteractableObjectController>());
                        FightFishScript fightFish = GameObject.Find("FishController").GetComponent<FightFishScript>();
                        fightFish.StartFight = true;

                        match.ActivateNoteGun();
                    }
                }
            }
        }
    }
    void OnTriggerEnter(Collider collision)
    {
        // This matches the scene's fish and the copies spawned by Arcade, which carry the (Clone)
        // suffix.
        if (collision.gameObject.name == "FishController" || collision.gameObject.name == "FishController(Clone)" )
        {
            fish = collision.gameObject;
            // If several children are named FishAnimator, the last one found is kept.
            for (int i = 0; i < fish.transform.childCount; i++)
            {
                if (fish.transform.GetChild(i).name == "FishAnimator")
                {
                    fishAnimator = fish.transform.GetChild(i).gameObject;
                }
            }
            move = false;
            //Destroy fish
            Destroy(GetComponent<Rigidbody>());
            //Restart bubbles
            bubblegun.SetActive(false);
            // With the agent and rigidbody gone, the fish's position follows the bubble it is
            // parented to.
            Destroy(fish.GetComponent<NavMeshAgent>());
            Destroy(fish.GetComponent<Rigidbody>());
            fish.transform.parent = gameObject.transform;
            // The bubble sits at FishPosition's origin, and Update then measures its distance to
            // the basket from there.
            this.gameObject.transform.parent = fishPosition.transform;
            transform.localPosition = Vector3.zero;
            getFish = true;
        }
    }
}
