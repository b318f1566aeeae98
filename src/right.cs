using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Holds 1 while pressed and 0 after release.
/// </summary>
public class right : MonoBehaviour , IPointerDownHandler, IPointerUpHandler
{
    public float axisH;
    public GameObject controller;
    public void OnPointerDown(PointerEventData eventData)
    {
        axisH = 1;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        axisH = 0;
    }

    /// <summary>
    /// Writes every frame, so the controller object must carry a launchRampTrigger.
    /// </summary>
    void Update()
    {
        controller.GetComponent<launchRampTrigger>().horizontalAxisUp = axisH;
    }
}
