/*
 * Test tube that starts mixing in the Bulbometer at most once.
 */
using UnityEngine;

public class probirki_Script : MonoBehaviour {

    public bool active;
    public GameObject bulbometer;
    private smeshivanie bulboScr;

    public GameObject tik;
    private tik_Script tikScr;

    // Use this for initialization
    void Start ()
    {
        bulboScr = bulbometer.GetComponent<smeshivanie>();
        tikScr = tik.GetComponent<tik_Script>();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void getMixture()
    {
        // Acts only the first time, and only while tik_Script targets its last waypoint (with 12
        // points, child 11). Setting testBut makes smeshivanie call GetZhidkost on its next
        // Update.
        if (active == false && tikScr.child + 1 == tikScr.childCount)
        {
            bulboScr.testBut = true;
            active = true;
        }
    }
}
