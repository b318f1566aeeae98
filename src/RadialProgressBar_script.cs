/*
 * This fills the attached Image from 0 to full at one unit per second while Work is true, then
 * raises Finished for HilightScript to read. SetNull stops it and empties it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RadialProgressBar_script : MonoBehaviour {
    public bool Work = false;
    public bool Finished = false;

    public void SetNull()
    {
        Image a = GetComponent<Image>();
        Work = false;
        Finished = false;
        a.fillAmount = 0;
    }

	// Use this for initialization
	void Start () {
        Image Bar = GetComponent<Image>();
        Bar.fillAmount = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (Work == true)
        {
            Image Bar = GetComponent<Image>();

            if (Bar.fillAmount < 1)
            {
                // fillAmount is clamped to 1, so about one second of steady gaze fills the bar.
                // Finished is set on the first frame that finds it full.
                Bar.fillAmount += Time.deltaTime;
            }
            else
            {
                Finished = true;
            } 
        }
    }
}
