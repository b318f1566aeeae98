using UnityEngine;

public class MainSphere : MonoBehaviour
{
    [SerializeField]public Transform petkaSphere;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    }
}
