/*
 * Every frame, shows the four direction controls while UIpausebutton is active and hides them
 * otherwise, so they follow that button's visibility.
 */
using UnityEngine;

public class removeCursor : MonoBehaviour
{
    public GameObject UIpausebutton;

    public GameObject up;
    public GameObject down;
    public GameObject left;
    public GameObject right;
    void Start()
    {
    }

    void Update()
    {
        // activeSelf reads only the button's own flag and ignores whether its parents are active.
        if(UIpausebutton.activeSelf)
        {
            up.SetActive(true);
            down.SetActive(true);
            left.SetActive(true);
            right.SetActive(true);
        }
        else
        {
            up.SetActive(false);
            down.SetActive(false);
            left.SetActive(false);
            right.SetActive(false);
        }
    }
}
