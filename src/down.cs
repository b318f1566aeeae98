/*
 * Holds axisV at -1 while this UI element is pressed and at 0 after release, and copies it every
 * frame into the controller's launchRampTrigger.verticalAxisDown.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class down : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
    public float axisV;
    public GameObject controller;
    public void OnPointerDown(PointerEventData eventData)
    {
        axisV = -1;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        axisV = 0;
    }

    void Update()
    {
        // The controller must carry a launchRampTrigger, or this line throws every frame.
        controller.GetComponent<launchRampTrigger>().verticalAxisDown = axisV;
    }
}
