/*
 * Each left click spawns the nota_prefab resource at the ARCamera position, and a click on this
 * object's collider logs Down.
 */
using UnityEngine;

public class NewBehaviourScript : MonoBehaviour
{
    void Start()
    {

    }

    void OnMouseDown()
    {
        Debug.Log("Down");

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Debug.Log("Shoot");
            Instantiate(Resources.Load("nota_prefab"), GameObject.Find("ARCamera").transform.position, Quaternion.identity);
        }
    }
}
