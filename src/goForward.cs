/*
 * Turns a press on this UI element into axis values chosen by the Inspector flags up, down, left
 * and right, and clears them on release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class goForward : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
    public bool up;
    public bool down;
    public bool left;
    public bool right;
    public float axisV;
    public float axisH;
    /// <summary>
    /// The flags are checked in order, so with both up and down set axisV ends at -1, and with both
    /// right and left set axisH ends at -1.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        if(up == true)
        {
            axisV = 1;
        }
        if(down == true)
        {
            axisV = -1;
        }
        if(right == true)
        {
            axisH = 1;
        }
        if(left == true)
        {
            axisH = -1;
        }
    }
    /// <summary>
    /// Release zeroes only the axes whose flags are set and leaves the other axis as it was.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        if(up == true)
        {
            axisV = 0;
        }
        if(down == true)
        {
            axisV = 0;
        }
        if(right == true)
        {
            axisH = 0;
        }
        if(left == true)
        {
            axisH = 0;
        }
    }


}
