using UnityEngine;

public class CameraScr : MonoBehaviour
{

    public Transform petka;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(petka.position.x, transform.position.y, petka.transform.position.z);
    }
}
