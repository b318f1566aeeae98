/*
 * Takes over the sphere's movement on ramps. Entering a trigger tagged "3_rampa" picks up the
 * ramp's "points" child and works out which end is nearer. If the character faces roughly along
 * the ramp, the sphere becomes kinematic and trigger-only. Update then moves it from point to
 * point toward the far end, turning petka toward each point and writing
 * PetkaSphereController.startForward. After the last point the ramp is released, and the collider
 * and physics are restored once with a strong push.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PetkaSphereRampa : MonoBehaviour
{
    SphereCollider colPetkaSphere;
    Rigidbody rBPetkaSphere;
    public GameObject petka;
    public GameObject rampa;
    public GameObject pointsRampa;
    
    private int lastIndex;
    
    public float Speed = 7f;
    public float StopStart = 2f;
    
    Vector3 _goal;
    
    bool move = false;
    /// <summary>
    /// Cooldown in seconds. It is set to 3 when a ramp is entered or finished, and counts down only
    /// while no ramp is active and it is above 0.3. It stops at the first value at or below 0.3:
    /// for example, 0.31 minus a 0.016 frame gives 0.294, which then passes the &lt; 0.3 test in
    /// OnTriggerEnter.
    /// </summary>
    public float timeSbros = 0;
    public bool reverse = false;
    
    // Start is called before the first frame update
    void Start()
    {
        colPetkaSphere = GetComponent<SphereCollider>();
        rBPetkaSphere = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        if (rampa != null && pointsRampa != null)
        {
            if (!move)
            {
                // The index advances before it is used, so the entry point is never a goal:
                // forward travel starts at child 1, and reverse travel at childCount - 2. With a
                // single point, the ramp finishes at once.
                if (!reverse && lastIndex < pointsRampa.transform.childCount - 1  || reverse && lastIndex >0)
                {
                    if (!reverse)
                    {
                        lastIndex++;
                    }
                    else
                    {
                        lastIndex--;
                    }
                }
                else
                {
                    rampa = null;
                    pointsRampa = null;
                    timeSbros = 3;
                    return;
                }
                _goal = pointsRampa.transform.GetChild(lastIndex).transform.position;
                move = true;
            }
            if (_goal != Vector3.zero)
            {
                petka.transform.LookAt(_goal);
                GetComponent<PetkaSphereController>().startForward = petka.transform.forward;
                // The second assignment replaces the first, so startForward ends up holding the
                // goal's world position.
                GetComponent<PetkaSphereController>().startForward = _goal;
            }

            float distance = (transform.position - _goal).magnitude;
            // With Speed 7 and StopStart 2, the sphere moves 7 units per second while farther than
            // 2 away. At a distance of 1 it moves Lerp(0.7, 7, 0.5) = 3.85 units per second,
            // slowing as it arrives.
            transform.position = Vector3.MoveTowards(transform.position, _goal, distance > StopStart ? Speed * Time.deltaTime : Mathf.Lerp(Speed * 0.1f, Speed, distance / StopStart) * Time.deltaTime);
            if ((transform.position - _goal).sqrMagnitude < 0.05f)
            {
                move = false;
            }
        }
        else if(timeSbros>0.3f)
        {
            timeSbros -= Time.deltaTime;
            // isTrigger is true only after a captured ramp, so the restore and the push of 8000
            // along petka's forward happen once per ramp.
            if (colPetkaSphere.isTrigger)
            {
                colPetkaSphere.isTrigger = false;
                rBPetkaSphere.isKinematic = false;
                GetComponent<PetkaSphereController>().startForward = petka.transform.forward;
                rBPetkaSphere.AddForce(GetComponent<PetkaSphereController>().startForward * 8000);
            }
        }
    }
    void OnTriggerEnter(Collider col)
    {
        
       
        if (col.tag == "3_rampa" && timeSbros < 0.3)
        { 
            pointsRampa = col.gameObject.transform.Find("points").gameObject;
            lastIndex = 0;
            if (pointsRampa.transform.childCount > 0)
            {
                var dist1 = Vector3.Distance(transform.position, pointsRampa.transform.GetChild(0).position);
                var dist2 = Vector3.Distance(transform.position,
                    pointsRampa.transform.GetChild(pointsRampa.transform.childCount - 1).position);

                if (dist2 < dist1)
                {
                    reverse = true;
                    lastIndex = pointsRampa.transform.childCount - 1;

                        // Capture needs the character to face within 100 degrees of the first
                        // point's forward for reverse travel, or of its backward for forward
                        // travel. If it does not, only the cooldown is started.
                        var angle = Vector3.Angle(petka.transform.forward,
                            pointsRampa.transform.GetChild(0).forward);
                        Debug.Log(angle);
                        if (angle < 100)
                        {
                            rampa = col.gameObject;
                            colPetkaSphere.isTrigger = true;
                            rBPetkaSphere.isKinematic = true;
                        }
                    
                }
                else
                {
                    reverse = false;
                                        
                    var angle = Vector3.Angle(petka.transform.forward,
                        -pointsRampa.transform.GetChild(0).forward);
                    Debug.Log(angle);
                    if (angle < 100)
                    {
                            rampa = col.gameObject;
                            colPetkaSphere.isTrigger = true;
                            rBPetkaSphere.isKinematic = true;
                    }
                }

                timeSbros = 3;
            }

        }
    }

    void ReForward()
    {
    }
}
