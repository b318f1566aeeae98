/*
 * Casts a ray each frame from the centre of the main camera's screen, out to 10000 units. If the
 * object hit has an InteractableObjectController, that object is highlighted and the radial
 * progress bar is set working. If the object hit has none, the bar is reset and the bucket,
 * bucketOnHead and both guns are unhighlighted. A complete miss changes nothing, so the last
 * highlight and bar state remain.
 */
using UnityEngine;

public class raycasting : MonoBehaviour
{
    public RaycastHit hit;

    Vector3 target;
    private InteractableObjectController Col;
	public GameObject RadialProgressBarUI;
    public GameObject bucket;
    public GameObject bucketOnHead;
    public GameObject Gun1;
    public GameObject Gun2;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * .5f,Screen.height * .5f, 1));
        Debug.DrawRay(ray.origin, ray.direction * 1000, Color.red);
        if (Physics.Raycast(ray, out hit, 10000))
        {
            target = hit.point;
            var a = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
            Col = hit.transform.gameObject.GetComponent<InteractableObjectController>();
            if (Col != null)
            {
                a.Work = true;
                Col.Highlight();
            }
            else
            {
                a.SetNull();
				// The activeSelf checks skip objects already hidden after pickup. Destroyed
				// objects compare equal to null and are skipped too.
				if (bucket != null && bucket.activeSelf)
                {
                    bucket.GetComponent<InteractableObjectController>().Unhighlight();
                }
                if (bucketOnHead != null && bucketOnHead.activeSelf)
                {
                    bucketOnHead.GetComponent<InteractableObjectController>().Unhighlight();
                }
                if (Gun1 != null && Gun1.activeSelf)
                {
                    Gun1.GetComponent<InteractableObjectController>().Unhighlight();
                }
                if (Gun2 != null && Gun2.activeSelf)
                {
                    Gun2.GetComponent<InteractableObjectController>().Unhighlight();
                }

            }
        }
    }
}
