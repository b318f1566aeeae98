/*
 * Keeps a character object pinned to the rolling sphere and shows the point count as "n/10". When
 * the count crosses 10, it plays a bridge animation in one direction or the other. On each physics
 * step it tilts the character to match the ground below it and turns it to follow the sphere's
 * direction of travel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PetkaController : MonoBehaviour
{
    public GameObject sphere;
    public GameObject cameraObject;
    public GameObject targets;
    public Vector3 targetDist;
    public Vector3 cameraDist;
    public float countPoints;
    public Text textPoints;
    public GameObject bridge;
    public bool bridgeActive = false;

    // Start is called before the first frame update
    void Start()
    {
        // Both offsets are measured once from the starting positions, and this class never updates
        // them.
        targetDist = targets.transform.position - (transform.position);
        cameraDist = cameraObject.transform.position - transform.position;
    }
void Update()
    {
        transform.position = sphere.transform.position;

        textPoints.text = countPoints + "/10";

        // bridgeActive makes each clip play only on the transition. Reaching 10 plays move1 once,
        // and dropping back below 10 plays move2 once; neither is restarted every frame.
        if (countPoints >= 10)
        {
            if (!bridgeActive)
            {
                bridgeActive = true;
                Animator anim = bridge.GetComponent<Animator>();
                anim.Play("move1");
            }
        }
        else
        {
            if (bridgeActive)
            {
                bridgeActive = false;
                Animator anim = bridge.GetComponent<Animator>();
                anim.Play("move2");
            }
        }
        
        
        
    }

    void FixedUpdate()
    {
        CharacterFaceRelativeToSurface();

    }
    
    
    void CharacterFaceRelativeToSurface()
    {
        RaycastHit hit;
        Ray ray = new Ray(transform.position, -transform.up);
        // Only hits within 2 units straight below the character count. With no hit, the rotation
        // is left as it is.
        RaycastHit[] hits = Physics.RaycastAll(ray,2);
        if (hits.Length == 0)
            return;
        
        hit = hits[0];
        var surfaceNormal = hit.normal;
        // On flat ground the normal is (0,1,0), and crossing (-1,0,0) with it gives (0,0,-1), a
        // 180 degree yaw. That cancels the extra 180 in turned below, so the character ends up
        // facing along the sphere's velocity.
        var forward = Vector3.Cross(Vector3.left, surfaceNormal);
        var characterFaceRelativeToSurface = Quaternion.LookRotation(forward, surfaceNormal);
        
        Rigidbody rigidbody = sphere.GetComponent<Rigidbody>();
        Debug.DrawRay(transform.position, rigidbody.velocity);
        var velocity = Quaternion.LookRotation(rigidbody.velocity);
        var turned = Quaternion.Euler(0, 180 + velocity.eulerAngles.y, 0);
        
        // Lerp with 0.1 moves the rotation a tenth of the way toward the target on each physics
        // step, which smooths the turn over several steps.
        transform.rotation =
            Quaternion.Lerp(transform.rotation, turned * characterFaceRelativeToSurface, 0.1f);
    }
}
