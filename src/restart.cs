/*
 * Restart sets NoteStanScript's score to 0 and refreshes its score image, turns off the grayscale
 * camera filter, sets the time scale to 1 and hides the restart button.
 */
using UnityEngine;

public class restart : MonoBehaviour
{
    public GameObject stan;
    public GameObject camera;
    public GameObject restButton;

    void Start()
    {
		
    }

    void Update()
    {
		
    }

    public void Restart()
    {

        stan.GetComponent<NoteStanScript>().Score = 0;
        stan.GetComponent<NoteStanScript>().SetImageOnScore();
        camera.GetComponent<CameraFilterPack_Color_GrayScale>().enabled = false;
        // Brings time back to normal speed in case it was slowed or stopped.
        Time.timeScale = 1;
        restButton.SetActive(false);
    }
}
