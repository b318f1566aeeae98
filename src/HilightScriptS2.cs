/*
 * Drives gaze-based interaction from the centre of the screen. Each frame a ray from the main
 * camera through the middle of the screen finds what the player looks at, and the integer
 * operation decides which objects respond. Operation 0 steers the catapult and selects items.
 * Operations 1, 3, 4 and 5 use a dwell pattern: the gazed InteractableObjectController is
 * highlighted, the radial progress bar fills, and an action fires once the bar reports Finished.
 * tik_Script sets stages 1 and 3, smeshivanie sets 4, and this script sets 2 and 5 itself. After
 * the gaze step, a left click either fires a projectile carrying the loaded ingredient or grabs
 * and launches the selected catapult item.
 */
using UnityEngine;

public class HilightScriptS2 : MonoBehaviour {

    /// <summary>
    /// Last raycast hit point, handed to a launched item as its flight target; while the ray misses
    /// it keeps the value from the last hit.
    /// </summary>
    Vector3 target;

    public moveCatapult moveCatapultLeft;
    public moveCatapult moveCatapultRight;

    /// <summary>
    /// Catapult item under the gaze or held in the gun; while getItem_Active is true it stays fixed
    /// wherever the player looks.
    /// </summary>
    public GameObject lastSelectedItem;

    public GameObject gun_itemPosition;

    public GameObject ImageTarget;

    /// <summary>
    /// True between the click that picks up lastSelectedItem and the click that launches it.
    /// </summary>
    public bool getItem_Active=false;

    public GameObject himGun;

    public GameObject richag;

    public GameObject prefabProjectile;

    private richag_Script richag_Scr;

    public GameObject RadialProgressBarUI;

    private RadialProgressBar_script RadialPB_script;

    /// <summary>
    /// Ingredient loaded into the gun; an empty string means none, and any other value makes the
    /// next left click fire a projectile instead of handling catapult items.
    /// </summary>
    public string engridi;

    /// <summary>
    /// Interactable gazed at on an earlier frame in the dwell stages; comparing it with the current
    /// hit tells whether the gaze stayed on the same object.
    /// </summary>
    private InteractableObjectController Col;

    /// <summary>
    /// Stage read by the switch in Update: 0, 1, 3, 4 and 5 have handlers, and any other value,
    /// including 2, makes gazing do nothing.
    /// </summary>
    public int operation;
    /// <summary>
    /// Set in operation 5 after an ingredient is picked and cleared once the Bulbometer loads the
    /// gun, so only one pick counts per load.
    /// </summary>
    private bool lastSelectedEngridiBool;
    /// <summary>
    /// Name of the ingredient object picked last; operation 5 will not highlight an object with
    /// this name.
    /// </summary>
    private string lastSelectedEngridi;

    // Use this for initialization
    void Start () {

        // Sets the time scale to zero from the first frame, so Time.deltaTime is zero and anything
        // driven by it stays still until timeScale is raised.
        Time.timeScale = 0;
        richag_Scr = richag.GetComponent<richag_Script>();

        RadialPB_script = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
    }
	
	// Update is called once per frame
	void Update () {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1f));
        RaycastHit hit;
        // Hits farther than 100000 units count as a miss and take the else branch at the bottom.
        if (Physics.Raycast(ray, out hit, 100000.0f))
        {
            target = hit.point;

            // Null when the hit object has no InteractableObjectController; each dwell stage then
            // only resets the bar.
            InteractableObjectController obj = hit.collider.GetComponent<InteractableObjectController>();


            switch (operation)
            {
                case 0:
                    // Gazing at a button keeps that side's catapult mover running and stops the
                    // other; looking anywhere else stops both.
                    if (hit.collider.name == "buttonLeft")
                    {
                        moveCatapultLeft.move = true;
                        moveCatapultRight.move = false;
                    }
                    else if (hit.collider.name == "buttonRight")
                    {
                        moveCatapultRight.move = true;
                        moveCatapultLeft.move = false;
                    }
                    else if (hit.collider.tag == "catapultItem")
                    {
                        // While an item is held the selection is frozen, so gazing at another item
                        // does not swap it.
                        if (getItem_Active == false)
                        {
                            lastSelectedItem = hit.collider.gameObject;
                        }
                        moveCatapultLeft.move = false;
                        moveCatapultRight.move = false;
                        
                    }
                    else
                    {
                        if (getItem_Active == false)
                        {
                            lastSelectedItem = null;
                        }
                        moveCatapultLeft.move = false;
                        moveCatapultRight.move = false;
                    }
                    break;
                case 1:
                    {
                        if (obj != null)
                        {
                            if (Col != null)
                            {
                                // The gaze moved to another interactable: progress restarts from
                                // zero and the old object loses its highlight before Col is
                                // replaced below.
                                if (obj != Col)
                                {
                                    RadialPB_script.Work = false;
                                    RadialPB_script.SetNull();
                                    Col.Unhighlight();
                                }
                                else
                                {
                                    // The lever acts only after the bar filled while the gaze
                                    // stayed on it. The object is disabled so it is never
                                    // highlighted again, and obj is nulled so Col becomes null.
                                    if (hit.collider.name == "richag" && RadialPB_script.Finished == true)
                                    {
                                        richag_Scr.move();
                                        obj.enabled = false;
                                        obj = null;
                                        // Runs while Col still points at the lever, so
                                        // RadialPB_off removes its highlight before Col is
                                        // cleared.
                                        RadialPB_off();
                                        // Stage 2 has no case, so gazing has no effect until other
                                        // code sets operation again.
                                        operation = 2;
                                    }
                                }
                            }
                            else
                            {
                                // Nothing was tracked on the previous frame, so only the bar is
                                // reset.
                                RadialPB_off();
                            }

                            // Col changes only when the ray hits an interactable; with obj null
                            // the else branch leaves Col as it was.
                            Col = obj;

                            if (obj != null)
                            {
                                // Only the lever reacts in this stage; other interactables are
                                // tracked in Col but never highlighted. Work is set again on every
                                // frame the gaze stays on the lever.
                                if (hit.collider.name == "richag")
                                {
                                    Debug.Log("1");
                                    if (obj.enabled == true)
                                    {
                                        Debug.Log("2");
                                        obj.Highlight();

                                        RadialPB_script.Work = true;
                                    }
                                    
                                }
                            }
                            
                        }
                        else
                        {
                            RadialPB_off();
                        }
                    }
                    break;
                // Same dwell pattern as operation 1, for objects tagged mixture. The action does
                // not change operation; smeshivanie moves the stage to 4 when mixing completes.
                case 3:
                    {

                        if (obj != null)
                        {
                            if (Col != null)
                            {
                                if (obj != Col)
                                {
                                    RadialPB_script.Work = false;
                                    RadialPB_script.SetNull();
                                    Col.Unhighlight();
                                }
                                else
                                {
                                    if (hit.collider.tag == "mixture" && RadialPB_script.Finished == true)
                                    {
                                        // getMixture applies its own conditions (see
                                        // probirki_Script); this branch disables the tube in
                                        // either case.
                                        probirki_Script probirkiScr = hit.collider.gameObject.GetComponent<probirki_Script>();
                                        probirkiScr.getMixture();
                                        obj.enabled = false;
                                        obj = null;
                                        RadialPB_off();
                                    }
                                }
                            }
                            else
                            {
                                RadialPB_off();
                            }
                            Col = obj;

                            if (obj != null)
                            {
                                if (hit.collider.tag == "mixture")
                                {
                                    if (obj.enabled == true)
                                    {
                                        obj.Highlight();

                                        RadialPB_script.Work = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            RadialPB_off();
                        }
                    }
                    break;
                // Same dwell pattern for objects tagged egridi. The first ingredient picked is
                // disabled, its name is remembered, and the stage moves to 5.
                case 4:
                    {

                        if (obj != null)
                        {
                            if (Col != null)
                            {
                                if (obj != Col)
                                {
                                    RadialPB_script.Work = false;
                                    RadialPB_script.SetNull();
                                    Col.Unhighlight();
                                }
                                else
                                {
                                    if (hit.collider.tag == "egridi" && RadialPB_script.Finished == true)
                                    {
                                        egridi_Script egridiScr = hit.collider.gameObject.GetComponent<egridi_Script>();
                                        egridiScr.getEngridi();
                                        
                                        
                                            obj.enabled = false;
                                        obj = null;
                                        // hit.collider still refers to the ingredient after obj
                                        // was nulled, so its name is recorded for the highlight
                                        // filter used in operation 5.
                                        lastSelectedEngridi = hit.collider.name;
                                        RadialPB_off();
                                        operation = 5;
                                        
                                    }
                                }
                            }
                            else
                            {
                                RadialPB_off();
                            }
                            Col = obj;

                            if (obj != null)
                            {
                                if (hit.collider.tag == "egridi")
                                {
                                    if (obj.enabled == true)
                                    {
                                        obj.Highlight();

                                        RadialPB_script.Work = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            RadialPB_off();
                        }
                    }
                    break;
                // In this stage ingredients stay enabled and can be picked repeatedly, alternating
                // with loading the gun at the Bulbometer.
                case 5:
                    {

                        if (obj != null)
                        {
                            if (Col != null)
                            {
                                if (obj != Col)
                                {
                                    RadialPB_script.Work = false;
                                    RadialPB_script.SetNull();
                                    Col.Unhighlight();
                                }
                                else
                                {
                                    // lastSelectedEngridiBool blocks a second pick until the
                                    // Bulbometer has been used. The picked object stays enabled,
                                    // but the filter below no longer highlights it because its
                                    // name now equals lastSelectedEngridi.
                                    if (hit.collider.tag == "egridi" && RadialPB_script.Finished == true && lastSelectedEngridiBool==false)
                                    {
                                        egridi_Script egridiScr = hit.collider.gameObject.GetComponent<egridi_Script>();
                                        egridiScr.getEngridi();
                                        lastSelectedEngridi = hit.collider.name;
                                        lastSelectedEngridiBool = true;
                                        RadialPB_off();
                                    }
                                    else if (hit.collider.name == "Bulbometer" && RadialPB_script.Finished == true)
                                    {
                                        smeshivanie smeshScr = hit.collider.gameObject.GetComponent<smeshivanie>();
                                        // Loading needs an ingredient already placed in the
                                        // Bulbometer and an empty gun. For example, component
                                        // "dust" with engridi empty shows himGun and sets engridi
                                        // to "dust". If the condition fails, the bar is not reset
                                        // and stays Finished.
                                        if (smeshScr.component!= string.Empty && engridi==string.Empty)
                                        {
                                            himGun.SetActive(true);
                                            engridi = smeshScr.component;
                                            lastSelectedEngridiBool = false;
                                            RadialPB_off();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                RadialPB_off();
                            }
                            Col = obj;

                            if (obj!=null)
                            {
                                // && binds tighter than ||, so this reads as (an ingredient other
                                // than the last one picked) or (the Bulbometer while the gun is
                                // empty).
                                if (hit.collider.tag == "egridi" && lastSelectedEngridi != hit.collider.name || hit.collider.name == "Bulbometer" && engridi == string.Empty)
                                {
                                    if (obj.enabled == true)
                                    {
                                        obj.Highlight();

                                        RadialPB_script.Work = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            RadialPB_off();
                        }
                    }
                    break;

                default: break;
            }
            
            
            
        }
        else
        {
            // On a miss the bar is fully reset and both catapult movers stop, but Col and its
            // highlight are left as they are.
            if (getItem_Active == false)
            {
                lastSelectedItem = null;
            }
            moveCatapultLeft.move = false;
            moveCatapultRight.move = false;
            RadialPB_script.SetNull();
            RadialPB_script.Finished = false;
            RadialPB_script.Work = false;
            
        }
        

        // Runs every frame in every stage; with an ingredient loaded, a click always fires rather
        // than touching catapult items.
        if (engridi!=string.Empty)
        {
            if(Input.GetMouseButtonDown(0))
            {
                // createProjectile reads engridi, so it must run before engridi is cleared two
                // lines below.
                createProjectile();
                himGun.SetActive(false);
                engridi = string.Empty;
            }
        }
        else
        {
            if (lastSelectedItem != null)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    
                    // First click: the item becomes kinematic and is snapped to the gun mount as
                    // its child, so it follows the gun.
                    if (getItem_Active == false)
                    {
                        Rigidbody rb = lastSelectedItem.GetComponent<Rigidbody>();
                        rb.isKinematic = true;
                        lastSelectedItem.transform.parent = gun_itemPosition.transform;
                        lastSelectedItem.transform.localPosition = Vector3.zero;
                        getItem_Active = true;
                    }
                    else
                    {
                        // Second click: physics is restored, the item is reparented to
                        // ImageTarget, and its rocketPar is aimed at the last hit point before the
                        // selection is released.
                        Rigidbody rb = lastSelectedItem.GetComponent<Rigidbody>();
                        rb.isKinematic = false;
                        lastSelectedItem.transform.parent = ImageTarget.transform;
                        rocketPar projectileScr = lastSelectedItem.GetComponent<rocketPar>();
                        projectileScr.target = target;
                        projectileScr.shoot = true;
                        lastSelectedItem = null;
                        getItem_Active = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Spawns the prefab at the gun mount's world position with identity rotation and copies the
    /// loaded ingredient name into its projectileScript.
    /// </summary>
    public void createProjectile()
    {
        GameObject projBull = Instantiate(prefabProjectile, gun_itemPosition.transform.position, Quaternion.identity);
        projectileScript projScript = projBull.GetComponent<projectileScript>();
        projScript.engridi = engridi;

        
    }

    /// <summary>
    /// Empties the radial bar, marks it not finished and not working, and drops Col's highlight if
    /// there is one. Col itself is not cleared. Callers in Update run this before Col = obj, so the
    /// object unhighlighted is the one from the earlier frame.
    /// </summary>
    void RadialPB_off()
    {
        if (RadialPB_script != null)
        {
            RadialPB_script.SetNull();
            RadialPB_script.Finished = false;
            RadialPB_script.Work = false;

            if (Col != null)
            {
                
                    Col.Unhighlight();
                
            }
        }
    }
}
