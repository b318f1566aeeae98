/*
 * Bulbometer vessel that counts mixing steps and turns the chosen ingredient into a change of the
 * character's form. Other scripts request work by setting testBut or testBut2; Update performs it
 * once and clears the flag. GetZhidkost colours the vessel randomly until the step count reaches
 * countOperation, then marks completion and switches HilightScriptS2 to operation 4. component
 * holds the ingredient name written by egridi_Script, and SetIngredient switches the character to
 * the matching form.
 */
using UnityEngine;

public class smeshivanie : MonoBehaviour {
    /// <summary>
    /// Palette for the random intermediate colours, filled in Start.
    /// </summary>
    private Color[] colors = new Color[8];
    /// <summary>
    /// Number of GetZhidkost calls so far; it increases on every call, including calls after
    /// completion.
    /// </summary>
    public int countT;
    
    private bool setOneColor;
    /// <summary>
    /// Steps needed before completion. With 5, the calls made at countT 0 to 4 recolour randomly,
    /// and the sixth call completes.
    /// </summary>
    public int countOperation = 5;
    public bool oneOperationComplete;
    public string component;

    public GameObject winUI;
    public Transform startPosition;
    public bool testBut;
    public bool testBut2;
    public GameObject flyTik;
    public GameObject tik_halkObj;
    public GameObject tik_invisibleObj;
    public GameObject tik_standartObj;
    /// <summary>
    /// Found through the object named ARCamera in Start.
    /// </summary>
    private HilightScriptS2 HL_scr2;
    public GameObject tik;

    public AudioClip bulk;
    public AudioSource cam;

    // Use this for initialization
    void Start () {

        GameObject camera = GameObject.Find("ARCamera");
        HL_scr2 = camera.GetComponent<HilightScriptS2>();

        colors[0] = Color.blue;
        colors[1] = Color.cyan;
        colors[2] = Color.white;
        colors[3] = Color.gray;
        colors[4] = Color.green;
        colors[5] = Color.grey;
        colors[6] = Color.red;
        colors[7] = Color.yellow;
	}
	
	// Update is called once per frame
	void Update () {

        if (testBut == true)
        {
            // The flag is cleared right after the call, so each request runs once.
            GetZhidkost();
            testBut = false;
        }

        if (testBut2 == true)
        {
            SetIngredient(component);
            testBut2 = false;
        }

        if (oneOperationComplete == true)
        {
        }
    }

    public void GetZhidkost()
    {
       // Checked before countT is incremented at the end, so completion comes on the call after
       // countOperation random colours.
       if(countT>= countOperation)
        {
            MeshRenderer bulbMesh = this.gameObject.GetComponent<MeshRenderer>();
            cam.PlayOneShot(bulk, 1);
            bulbMesh.material.color = Color.magenta;
            oneOperationComplete = true;
            // Moves the gaze stage on to ingredient picking.
            HL_scr2.operation = 4;
        }
        else
        {
            // Random.Range with int arguments excludes the maximum, so with 8 slots the index runs
            // from 0 to 7.
            int randomIndex = UnityEngine.Random.Range(0, colors.Length);
            MeshRenderer bulbMesh = this.gameObject.GetComponent<MeshRenderer>();
            bulbMesh.material.color = colors[randomIndex];
            if(setOneColor==false)
            {
                setOneColor = true;
            }
        }

        countT++;
    }


    public void SetIngredient(string ingr)
    {
        // Every form script on the character is disabled and every child deactivated before one
        // form is enabled, so at most one form is active afterwards; an unrecognised name leaves
        // all of them off.
        tik_flyPoints flyPointScr = tik.GetComponent<tik_flyPoints>();
        flyPointScr.enabled = false;

        tik_halkScript halkScr = tik.GetComponent<tik_halkScript>();
        halkScr.enabled = false;

        tik_invisibleScript invisibleScr = tik.GetComponent<tik_invisibleScript>();
        invisibleScr.enabled = false;

        tik_rotateScript rotateTik = tik.GetComponent<tik_rotateScript>();
        rotateTik.enabled = false;

        for (int i = 0; i < tik.transform.childCount; i++)
        {
            tik.transform.GetChild(i).gameObject.SetActive(false);
        }

        switch (ingr)
        {
           
            // Each recognised name moves the character back to startPosition before activating its
            // form.
            case ("boletus"):
                tik.transform.position = startPosition.position;
                tik_standartObj.SetActive(true);
                rotateTik.enabled = true;
                break;
            case ("winner"):
                tik.transform.position = startPosition.position;
                tik_standartObj.SetActive(true);
                rotateTik.enabled = true;
                End();
                break;
            case ("dust"):
                tik.transform.position = startPosition.position;
                tik_invisibleObj.SetActive(true);
                invisibleScr.enabled = true;
                break;
            // Besides enabling tik_halkObj and tik_halkScript, this case shows winUI and freezes
            // time, as End does.
            case ("ветка"):
                Debug.Log("hulk");
                winUI.SetActive(true);
                Time.timeScale = 0;
                tik.transform.position = startPosition.position;
                tik_halkObj.SetActive(true);
                halkScr.enabled = true;
                break;
            case ("перо"):
                tik.transform.position = startPosition.position;
                flyTik.SetActive(true);
                flyPointScr.enabled = true;
                break;
           
            default: break;
        }
    }

    /// <summary>
    /// Shows the win screen and sets timeScale to 0, which halts anything scaled by Time.deltaTime.
    /// </summary>
    public void End()
    {
        Debug.Log("konec");
        winUI.SetActive(true);
        Time.timeScale = 0;
    }
}
