/*
 * Draws four on-screen W/S/A/D repeat buttons and turns whichever one is held during this GUI pass
 * into axisV or axisH values of -1, 0 or 1.
 */
using UnityEngine;

public class UICont : MonoBehaviour
{
    public float axisH;
    public float axisV;

    private float InputGetAxis(string axis)
    {
        return Input.GetAxis(axis);
    }
    void OnGUI()
    {
        // Both axes are reset on every OnGUI call, so a released button returns its axis to 0. If
        // two opposing buttons report held, the later check wins, so S beats W and D beats A.
        axisV = axisH = 0;
        if (GUI.RepeatButton(new Rect(50, 10, 40, 40), "W"))
        {
            axisV = 1;
        }
        if (GUI.RepeatButton(new Rect(50, 90, 40, 40), "S"))
        {
            axisV = -1;
        }
        if (GUI.RepeatButton(new Rect(10, 50, 40, 40), "A"))
        {
            axisH = -1;
        }
        if (GUI.RepeatButton(new Rect(90, 50, 40, 40), "D"))
        {
            axisH = 1;
        }
    }
}
