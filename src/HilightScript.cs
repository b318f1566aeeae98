/*
 * This script drives gaze interaction and the arcade round. Each frame it casts a ray through the
 * screen centre. The interactable object under the ray is highlighted and the radial progress bar
 * fills. When the bar reports Finished while the same object stays hit, the hit object's name
 * picks an action. Either it collects the two gun halves (BubbleGunGetChapter 1 or 3, then 5 for
 * both), or it moves the basket to the enemy and then to ImageTarget, which shows Gun1 and Gun2.
 * Arcade starts a 60-second round with five fish, and SecondsController counts it down. flyBubbles
 * reads lastSecondsCount and raises score, which Update copies into the Score text.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class HilightScript : MonoBehaviour
{
    //This will hold intersection point of ray and interactable object
    private Vector3 target;
    //This will hold hit component, to check if it is interactable object
    InteractableObjectController Col;

    //This will hold reference to Radial bar
    GameObject RadialProgressBarUI;

    //Picture guns for finish
    public Sprite BuubleGunImage_left;
    /// <summary>
    /// This picture is shown on BubbleGunIco after only BubleGun_2 is taken (chapter 3).
    /// </summary>
    public Sprite BuubleGunImage_right;
    /// <summary>
    /// This picture is shown once both halves are held (chapter 5), just before the icon is
    /// destroyed.
    /// </summary>
    public Sprite BuubleGunImage_clear;
    //What bubble gun has been got
    public int BubbleGunGetChapter;
    //BubbleGun Object
    public GameObject BubbleGun;
    //Basket Status
    int StatusBasket;
    //Gun Init
    public GameObject Gun1;
    /// <summary>
    /// Gun1 and Gun2 start hidden and appear only after the second basket step.
    /// </summary>
    public GameObject Gun2;
    //monster to visual basket target
    GameObject monsterwithvedro;
    //Note gun for last seconds
    public GameObject Note_GUN;
    //Note 
    public GameObject NoteStan;
    //button
    public GameObject MenuButton;
    /// <summary>
    /// The menu and arcade buttons are hidden for a round and shown again when SecondsController
    /// ends it.
    /// </summary>
    public GameObject ArcadeButton;
    //Seconds txt
    public GameObject lastSeconds;
    /// <summary>
    /// Score must carry a Text component, because Update writes score into it.
    /// </summary>
    public GameObject Score;
    /// <summary>
    /// lastScore starts at 0, so the Score text is rewritten only once score differs from the value
    /// last shown.
    /// </summary>
    int lastScore;
    /// <summary>
    /// score is raised by flyBubbles for each catch during a round and reset to 0 by Arcade.
    /// </summary>
    public int score;
    //lastSeconds
    public int lastSecondsCount = 60;
    //Ray vars
    public RaycastHit _hit;

    // Use this for initialization
    void Start()
    {
        // The monster is found by name while it is still active, since GameObject.Find skips
        // inactive objects. The reference is kept so the basket step can show it again.
        monsterwithvedro = GameObject.Find("monsterwithvedro");
        monsterwithvedro.SetActive(false);
        // RadialProgressBarUI must exist and carry RadialProgressBar_script, because Update
        // fetches that script on every hit.
        RadialProgressBarUI = GameObject.Find("RadialProgressBarUI");
        BubbleGun.SetActive(false);
        Gun1.SetActive(false);
        Gun2.SetActive(false);
        Note_GUN.SetActive(false);
        NoteStan.SetActive(false);
    }

    /// <summary>
    /// flyBubbles calls this once a caught fish reaches the basket outside a round.
    /// </summary>
    public void ActivateNoteGun()
    {
        Note_GUN.SetActive(true);
        NoteStan.SetActive(true);
    }

    /// <summary>
    /// InvokeRepeating starts this from the first basket step. It runs every second, and no
    /// CancelInvoke in this class stops it.
    /// </summary>
    void Hidemonsterwithvedro()
    {
        monsterwithvedro.SetActive(false);
    }

    void Update()
    {
        Debug.Log(score);
        // The Text component is looked up only on frames where the value changed.
        if(score != lastScore)
        {
            Text ScoreTxt = Score.GetComponent<Text>();
            ScoreTxt.text = score.ToString();
            lastScore = score;
        }

        //Ray processing
        Ray r = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1));

        // On a miss nothing changes: the previous object stays highlighted and the bar keeps its
        // state.
        if (Physics.Raycast(r, out _hit, 10000.0f))
        {
            target = _hit.point;

            //Get componnent interactable object
            InteractableObjectController _col = _hit.collider.GetComponent<InteractableObjectController>();

            //Check match with last object in ray (if ray matches the old one, do nothing)
            if (Col != null)
            {
                //if we're not on the same object that we touched 
                if (_col != Col)
                {
                    // Looking away from the previous object cancels its progress: the bar stops
                    // and empties before the old object is unhighlighted.
                    RadialProgressBar_script Brs = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
                    Brs.Work = false;
                    Brs.SetNull();
                    //Unhighlight last object
                    Col.Unhighlight();
                }
                else
                {
                    // The same interactable object was hit last frame, so an action runs only once
                    // the bar has filled.
                    RadialProgressBar_script Brs = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
                    if (Brs.Finished == true)
                    {
                        // For the gun halves, the first pick sets 1 or 3 and the other half then
                        // sets 5. For example, BubleGun_1 gives 1, then BubleGun_2 sees 1 and
                        // gives 5. Taking the same half twice would just set its own value again.
                        if (_hit.collider.name == "BubleGun_2")
                        {
                            if(BubbleGunGetChapter == 1)
                            {
                                BubbleGunGetChapter = 5;
                            }
                            else
                            {
                                BubbleGunGetChapter = 3;
                            }
                            // The picked object is removed by name, and the bar is emptied so the
                            // next action needs a fresh fill.
                            Destroy(GameObject.Find(_hit.collider.name));
                            Brs.SetNull();
                        }
                        if (_hit.collider.name == "BubleGun_1")
                        {
                            if (BubbleGunGetChapter == 3)
                            {
                                BubbleGunGetChapter = 5;
                            }
                            else
                            {
                                BubbleGunGetChapter = 1;
                            }
                            Destroy(GameObject.Find(_hit.collider.name));
                            Brs.SetNull();
                        }
                        //Klick basket
                        if (_hit.collider.name == "butsket")
                        {
                            //move parented
                            GameObject bucket = GameObject.Find("butsket");
                            // This check comes before the state-0 branch, so one finished fill
                            // moves the basket forward by exactly one step (0 to 1, or 1 to 2).
                            if (StatusBasket == 1)
                            {
                                bucket.transform.parent = GameObject.Find("ImageTarget").transform;
                                bucket.transform.localPosition = new Vector3(-0.2175f, 0.1412f, 0.1962f);
                                StatusBasket = 2;
                                Destroy(bucket);
                                //Move basket to final position
                                GameObject bucket_clone = (GameObject)Instantiate(Resources.Load("butsket"), GameObject.Find("ImageTarget").transform.position, Quaternion.identity);
                                //Delete interactable script
                                Destroy(bucket_clone.GetComponent<InteractableObjectController>());
                                // The fresh copy from Resources is placed under ImageTarget at the
                                // same local offset. Its InteractableObjectController has been
                                // removed, so the ray can no longer select it.
                                bucket_clone.transform.parent = GameObject.Find("ImageTarget").transform;
                                bucket_clone.transform.localScale = Vector3.one;
                                bucket_clone.transform.localPosition = new Vector3(-0.2175f, 0.1412f, 0.1962f);
                                // The copy is turned 270 degrees about x after being placed.
                                bucket_clone.transform.Rotate(new Vector3(270,0,0));
                                // The name is set back to butsket, dropping the (Clone) suffix
                                // that Instantiate adds, so name lookups and checks still match.
                                bucket_clone.name = "butsket";
                                Brs.SetNull();
                                Gun1.SetActive(true);
                                Gun2.SetActive(true);
                            }

                            //Remove to monster
                            if (StatusBasket == 0)
                            {
                                // First basket step: the basket is parented to objectEnemy at a
                                // small height offset, and the monster-with-bucket view is shown.
                                GameObject Enemy = GameObject.Find("objectEnemy");
                                bucket.transform.parent = Enemy.transform;
                                bucket.transform.localPosition = new Vector3(0,0.0632f,0);
                                StatusBasket = 1;
                                monsterwithvedro.SetActive(true);
                                // This first runs 2 seconds later and then repeats every second.
                                InvokeRepeating("Hidemonsterwithvedro", 2, 1);
                            }
                        }

                        // These flags are cleared after any finished fill, whatever object was
                        // hit. Gun and basket steps have also emptied the bar through SetNull.
                        Brs.Finished = false;
                        Brs.Work = false;

                        //Get bubble gun
                        GameObject GunIco = GameObject.Find("BubbleGunIco");
                        // The icon may already be gone, because it is destroyed once both halves
                        // are held or by Arcade. For that reason every sprite change is guarded by
                        // the null check.
                        Image UIGun = GunIco != null ? GunIco.GetComponent<Image>() : null;
                        // Chapter 1 shows the right-half picture, 3 the left-half picture, and 5
                        // the full gun. Chapter 5 also enables BubbleGun.
                        if (UIGun != null && BubbleGunGetChapter == 1)
                        {
                            UIGun.sprite = BuubleGunImage_right;
                        }
                        if (UIGun != null && BubbleGunGetChapter == 3)
                        {
                            UIGun.sprite = BuubleGunImage_left;
                        }

                        if (UIGun != null && BubbleGunGetChapter == 5)
                        {
                            UIGun.sprite = BuubleGunImage_clear;
                            BubbleGun.SetActive(true);
                            Destroy(GameObject.Find("BubbleGunIco"));
                        }
                    }
                }
            }
            else
            {
                // Nothing interactable was hit last frame, so the bar is reset on every such
                // frame. That keeps looks at plain geometry from adding progress.
                RadialProgressBar_script Brs = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
                if(Brs != null)
                {
                    Brs.SetNull();
                    Brs.Finished = false;
                    Brs.Work = false;
                }
            }
            //Change assignment
            Col = _col;

            // Moving straight from one object to another works like this: the bar was emptied
            // above, and Work is set true here, so the fill restarts from 0 on the new object.
            if (_col != null)
            {
                _col.Highlight();

                //Чтобы проиграло начальное движение вначале
                RadialProgressBar_script Brs = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();

                // Work is set again on every frame the object stays hit, so filling continues
                // until Finished.
                Brs.Work = true;
            }
        }
    }

    /// <summary>
    /// This button handler starts an arcade round. It shows the clock and score, clears old fish,
    /// arms the gun, hides the buttons and spawns five fish.
    /// </summary>
    public void Arcade()
    {
        //Activate clock
        lastSeconds.SetActive(true);
        Score.SetActive(true);
        // 60 is outside the range where flyBubbles scores (below 60 and above 0) until the first
        // tick, one second later, sets 59.
        lastSecondsCount = 60;
        score = 0;

        //Clean of frog
        GameObject[] bubles;
        //Destroy all detached after initialization
        bubles = GameObject.FindGameObjectsWithTag("fish");
        // This removes every active object tagged fish, including fish left from an earlier round.
        foreach (GameObject ba in bubles) Destroy(ba.gameObject);

        // The first tick comes after 1 second, then one every second. SecondsController cancels
        // the ticks after passing 0.
        InvokeRepeating("SecondsController", 1, 1);
        //Get bubble gun
        Destroy(GameObject.Find("BubbleGunIco"));
        BubbleGun.SetActive(true);

        //Initializate fish
        GameObject FishWaypoints = GameObject.Find("FishWaypoints");
        //Get waypoints
        int childs = FishWaypoints.transform.childCount;
        MenuButton.SetActive(false);
        ArcadeButton.SetActive(false);

        // Five fish are made per round, each at a randomly drawn child of FishWaypoints. Several
        // fish can draw the same waypoint.
        for (int i = 0; i < 5; i++)
        {
            //Rand position
            int RandVar = Random.Range(0, childs);
            Transform target = FishWaypoints.transform.GetChild(RandVar).transform;

            //Create fish
            GameObject fish = (GameObject)Instantiate(Resources.Load("FishController"));
            //Set waypoints
            FishMoveConroller FI =  fish.GetComponent<FishMoveConroller>();
            FI.wayPoints = FishWaypoints;

            //establish position
            NavMeshAgent _NavMeshAgent = fish.GetComponent<NavMeshAgent>();
            // The NavMeshAgent and SphereCollider are disabled around the position change and
            // enabled after it, so the FishController prefab must carry both.
            _NavMeshAgent.enabled = false;

            SphereCollider _SphereCollider = fish.GetComponent<SphereCollider>();
            _SphereCollider.enabled = false;

            fish.transform.parent = null;
            fish.transform.position = new Vector3(target.position.x, target.position.y, target.position.z);
            _NavMeshAgent.enabled = true;
            _SphereCollider.enabled = true;
            // The parent was cleared, so scale 50 applies directly in world terms.
            fish.transform.localScale = new Vector3(50, 50, 50);
        }

    }

    /// <summary>
    /// Counts 60 down to 0 once per second. The tick after 0 sets -1, which ends scoring in
    /// flyBubbles, disarms the gun, restores the buttons and clears bubbles, and stops the ticks.
    /// </summary>
    void SecondsController()
    {
        // For example, the text shows 59 after the first tick and 0 after the sixtieth; the
        // sixty-first tick takes the else branch.
        if (lastSecondsCount > 0)
        {
            lastSecondsCount--;
            Text lastSec = lastSeconds.GetComponent<Text>();
            lastSec.text = lastSecondsCount.ToString();
        }
        else
        {
            lastSecondsCount = -1;
            CancelInvoke("SecondsController");
            // The gun is disarmed and the round's bubbles are cleared, so no new shots or catches
            // follow the end of the round.
            BubbleGun.SetActive(false);

            MenuButton.SetActive(true);
            ArcadeButton.SetActive(true);

            GameObject[] bubles;
            //Destroy all detached after initialization
            bubles = GameObject.FindGameObjectsWithTag("bubble");
            foreach (GameObject ba in bubles) Destroy(ba.gameObject);
        }


    }
}
