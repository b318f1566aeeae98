/*
 * Ingredient source: when picked by gaze, it writes its own name into the Bulbometer's component
 * and plays the Bulbometer's particle effect, once mixing is complete.
 */
using UnityEngine;

public class egridi_Script : MonoBehaviour {

    public GameObject bulbometer;
    private smeshivanie bulbo_scr;

	// Use this for initialization
	void Start () {

        bulbo_scr = bulbometer.GetComponent<smeshivanie>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void getEngridi()
    {
        // Ignored until smeshivanie has counted countOperation mixing steps and reported
        // completion; the effect comes from the Bulbometer's first child.
        if (bulbo_scr.countT >= bulbo_scr.countOperation && bulbo_scr.oneOperationComplete)
        {
            Transform childTransform = bulbometer.transform.GetChild(0);
            ParticleSystem partS = childTransform.GetComponent<ParticleSystem>();
            bulbo_scr.component = this.name;
            partS.Play();
        }
    }
}
