using UnityEngine;

public class tik_halkScript : MonoBehaviour {

    public Vector3 arroundPosition;
	// Use this for initialization
	void Start ()
    {
        // Taken once at Start: 0.15 units along world x from where the creature stands.
        arroundPosition = transform.position + new Vector3(0.15f, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
