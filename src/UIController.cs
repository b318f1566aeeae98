/*
 * Steers the sphere from UI buttons: left and right set hold flags, and up clears them and resets
 * startForward to petka's facing. While a flag is set, Update turns
 * PetkaSphereController.startForward by angle degrees and pushes the sphere along it at 1.5 times
 * its speed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIController : MonoBehaviour
{
    public float angle = 1f;
    public GameObject petkaSphere;
    private PetkaSphereController petkaSphereContr;
    private Rigidbody rb;
    public bool leftB = false;
    public bool rightB = false;

    // Start is called before the first frame update
    void Start()
    {
        petkaSphereContr = petkaSphere.GetComponent<PetkaSphereController>();
        rb = petkaSphere.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (leftB)
        {
            petkaSphereContr.startForward = Quaternion.AngleAxis(-angle, Vector3.up) * petkaSphereContr.startForward;
            // There is no speed cap here. Because this runs once per rendered frame, the turn rate
            // and the added force grow with the frame rate.
            rb.AddForce(petkaSphereContr.startForward * petkaSphereContr.speed * 1.5f);
        }

        if (rightB)
        {
            petkaSphereContr.startForward = Quaternion.AngleAxis(angle, Vector3.up) * petkaSphereContr.startForward;
            rb.AddForce(petkaSphereContr.startForward * petkaSphereContr.speed * 1.5f);
        }
    }

    public void left()
    {
        leftB = true;
    }

    public void right()
    {
        rightB = true;
    }

    public void up()
    {
        leftB = false;
        rightB = false;
        petkaSphereContr.startForward = petkaSphereContr.petka.transform.forward;
    }
}
