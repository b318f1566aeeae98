using UnityEngine;

public class findBucket : MonoBehaviour
{
	public bool getbucket;
    public GameObject RadialProgressBarUI;
    public GameObject bucket;

    private InteractableObjectController Col;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        var a = RadialProgressBarUI.GetComponent<RadialProgressBar_script>();
        Col = bucket.GetComponent<InteractableObjectController>();
        // getbucket decides both states every frame: true keeps the bar running and the bucket
        // highlighted, false resets both.
        if (getbucket)
        {
            a.Work = true;
            Col.Highlight();
        }

        if (getbucket == false)
        {
            a.SetNull();
            Col.Unhighlight();
        }
    }
}
