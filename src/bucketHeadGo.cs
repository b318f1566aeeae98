/*
 * When this object is highlighted and the radial progress bar has finished, it plays the pickup
 * sound through the camera's AudioSource. It then activates both guns, bucket3 and the grey bubble
 * gun UI, and destroys itself so this happens only once.
 */
using UnityEngine;

public class bucketHeadGo : MonoBehaviour
{
    public GameObject RadialProgressBarUI;
    public GameObject Gun1;
    public GameObject Gun2;
    public GameObject bucket3;
    public GameObject cam;
    public GameObject bubleGunGreyUI;
    public AudioClip takeSound;
    private AudioSource audio;

    // Start is called before the first frame update
    void Start()
    {
        // The AudioSource is looked up once here, so cam must carry one before the first pickup.
        audio = cam.GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (this.GetComponent<InteractableObjectController>()._hl)
        {
            if (RadialProgressBarUI.GetComponent<RadialProgressBar_script>().Finished)
            {
                audio.PlayOneShot(takeSound, 1);
                Gun1.SetActive(true);
                Gun2.SetActive(true);
                bucket3.SetActive(true);
                bubleGunGreyUI.SetActive(true);
                Destroy(this.gameObject);
            }
        }
    }
}
