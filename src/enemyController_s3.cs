/*
 * Drives an enemy drone on a NavMesh. Each frame it faces the object named "PetkaSphere" and paths
 * toward it. Starting 4 seconds after Start, it fires projectile prefabs on a repeat timer: every
 * 2 seconds for drone 1 and every 3 seconds for the others. Setting off stops movement, facing and
 * shooting, although the timer keeps calling fire.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using UnityEngine;
using UnityEngine.AI;
using Debug = UnityEngine.Debug;

public class enemyController_s3 : MonoBehaviour
{
    private NavMeshAgent _agent;
    public Vector3 _target;
    public bool _b_target;
    private Transform petkaSphere;
    public Transform gunPosition;
    public Transform gunPosition2;
    public GameObject prefab;
    public bool off;
    private bool firePos1 = true;
    public int numberDron = 1;

    // Start is called before the first frame update
    void Start()
    {
        _agent = gameObject.GetComponent<NavMeshAgent>();
        // The target is looked up by exact name once, so an object with that name must exist when
        // Start runs.
        petkaSphere = GameObject.Find("PetkaSphere").transform;

        _b_target = true;
        
        if (numberDron == 1)
        {
            InvokeRepeating("fire", 4, 2);
        }
        else
        {
            InvokeRepeating("fire", 4, 3);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!off)
        {
            transform.LookAt(petkaSphere.position);
            // This class never assigns _target, so the distance test uses whatever value it is
            // given from outside, which is zero by default.
            if (_b_target && Vector3.Distance(_target, transform.position) > 1.5f)
            {
                _agent.SetDestination(petkaSphere.position);
            }
        }
    }

    public void fire()
    {
        if (!off)
        {
            if (numberDron == 1)
            {
                // Drone 1 alternates between its two guns shot by shot; other drones fire from
                // both guns at once.
                if (firePos1)
                {
                    Instantiate(prefab, gunPosition.position, transform.rotation);
                    firePos1 = false;

                }
                else
                {
                    Instantiate(prefab, gunPosition2.position, transform.rotation);
                    firePos1 = true;
                }
            }
            else
            {
                Instantiate(prefab, gunPosition.position, transform.rotation);
                Instantiate(prefab, gunPosition2.position, transform.rotation);
            }
            GetComponent<AudioSource>().Play();
        }
    }
}
