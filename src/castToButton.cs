/*
 * On a left click, casts a 2D ray at the cursor's world point and logs the name of any collider it
 * finds, with an extra log when that collider is named "Button".
 */
using UnityEngine;

public class castToButton : MonoBehaviour
{
    public Camera Camera;

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("нажал");

            // A Vector2.zero direction makes this a point test, so only colliders overlapping the
            // clicked point are hit.
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            Debug.Log("рей");
            // When nothing is under the click, it stops before reading hit.collider.
            if (hit.collider == null) return;

            Debug.Log(hit.collider.gameObject.name);

            if (hit.collider.gameObject.name == "Button")
            {
                Debug.Log("Попал");
            }
        }
    }
}
