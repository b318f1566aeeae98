/*
 * On every left click, hides comixUI, and first logs a message if the pointer is over a UI
 * element.
 */
using UnityEngine.EventSystems;
using UnityEngine;

public class click : MonoBehaviour
{
    public GameObject comixUI;
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) // Detect if the left mouse button was clicked
        {
            if (EventSystem.current.IsPointerOverGameObject())
            {
                Debug.Log("left-click over a GUI element!");
            }

            // This runs whether or not the click landed on UI.
            comixUI.SetActive(false);
        }
    }
}
