using UnityEngine;

public class TestFire : MonoBehaviour
{
    public GameObject rocket;
    public GameObject respPosition;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Instantiate(rocket, respPosition.transform.position, Quaternion.identity);
        }
        
    }

}
