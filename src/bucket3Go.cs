/*
 * Lets the player pick up two guns by highlighting each one until the radial progress bar
 * finishes. Each pickup plays a sound, hides that gun, swaps the gun icon sprite and increments
 * gunNum. Once both guns are taken, the icon is cleared, BubbleGun is activated and End is
 * scheduled to destroy the icon and both guns three seconds later.
 */
using UnityEngine;
using UnityEngine.UI;

public class bucket3Go : MonoBehaviour
{
	public GameObject RadialProgressBarUI;
	public GameObject Gun1;

	public GameObject Gun2;	
	public GameObject gunico;

	public Sprite BuubleGunImage_left;

	public Sprite BuubleGunImage_right;

	public Sprite BuubleGunImage_clear;
	
	/// <summary>
	/// Counts the guns collected so far. Reaching 2 starts the bubble gun sequence, and the value
	/// is then set to 3 so that branch runs only once.
	/// </summary>
	public int gunNum = 0;

    public GameObject BubbleGun;

    public AudioClip takeSound;
    public AudioSource cam;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        // The active check stops a gun from being counted again after SetActive(false) hides it.
        if (Gun1 != null && Gun1.active == true)
        {
            if (Gun1.GetComponent<InteractableObjectController>()._hl)
            {
                if (RadialProgressBarUI.GetComponent<RadialProgressBar_script>().Finished)
                {
                    cam.PlayOneShot(takeSound, 1);
                    gunico.GetComponent<Image>().sprite = BuubleGunImage_right;
                    Gun1.SetActive(false);
                    gunNum++;
                }
            }
        }

        if (Gun2 != null && Gun2.active == true)
        {
            if (Gun2.GetComponent<InteractableObjectController>()._hl)
            {
                if (RadialProgressBarUI.GetComponent<RadialProgressBar_script>().Finished)
                {
                    cam.PlayOneShot(takeSound, 1);
                    gunico.GetComponent<Image>().sprite = BuubleGunImage_left;
                    Gun2.SetActive(false);
                    gunNum++;
                }
            }
        }

        if (gunNum == 2)
        {
            gunico.GetComponent<Image>().sprite = BuubleGunImage_clear;
            BubbleGun.SetActive(true);
            Invoke("End", 3f);
            gunNum = 3;
        }

    }

    void End()
    {
        Destroy(gunico);
        Destroy(Gun1);
        Destroy(Gun2);

    }

}
