using UnityEngine;

public class ammo_script_notes : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
	public void AmmoLoaded(){
	       GameObject gun = GameObject.Find("GUN_NOTES");
			GUN_notes_Shoot_script shootScript = gun.GetComponent<GUN_notes_Shoot_script>();
			 shootScript.AmmoFlag = true;
	}

}
