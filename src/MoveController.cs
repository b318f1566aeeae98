/*
 * Steers the sphere from an on-screen button. Pointer down sets the left or right hold flag,
 * depending on the left field. While a flag is set, FixedUpdate turns the startForward vector of
 * PetkaSphereController by angle degrees about the up axis on each physics step and pushes the
 * sphere along it. Pointer up clears both flags and resets startForward to the facing of that
 * controller's petka object. PetkaSphereController's own FixedUpdate also reads and writes the
 * same startForward.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class MoveController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{

    public bool left;
    public float angle = 1f;
    public GameObject petkaSphere;
    private PetkaSphereController petkaSphereContr;
    private Rigidbody rb;
    public Transform player;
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

    }

    void FixedUpdate()
    {
        if (leftB)
        {
            Debug.Log("left");
            // Each step also shifts the vector by 0.05 along world x, which is added on the left
            // branch and subtracted on the right. For example, with angle 1 the vector turns 1
            // degree and then gains (0.05, 0, 0), so its length can change from step to step.
            petkaSphereContr.startForward = Quaternion.AngleAxis(-angle, Vector3.up) * petkaSphereContr.startForward + new Vector3(0.05f, 0, 0);
            if (rb.velocity.magnitude < 15f)
            {
                // Force is added only below a speed of 15, which is higher than the limits of 13
                // and 14 in PetkaSphereController.
                rb.AddForce(petkaSphereContr.startForward * petkaSphereContr.speed);
            }
        }
        if (rightB)
        {
            Debug.Log("right");
            petkaSphereContr.startForward = Quaternion.AngleAxis(angle, Vector3.up) * petkaSphereContr.startForward - new Vector3(0.05f, 0, 0);
            if (rb.velocity.magnitude < 15f)
            {
                rb.AddForce(petkaSphereContr.startForward * petkaSphereContr.speed);
            }
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // After a press, only one of the two flags in this component is true, so a single button
        // never turns both ways at once.
        if (left)
        {
            Debug.Log("Bleft");
            leftB = true;
            rightB = false;
        }

        else
        {
            Debug.Log("Bright");
            leftB = false;
            rightB = true;
        }
        
        
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        leftB = false;
        rightB = false;
        petkaSphereContr.startForward = petkaSphereContr.petka.transform.forward;
    }
}
