/*
 * This keeps the enemy wandering between random children of wayPoints. With no target it takes one
 * child's position. It then sends SetDestination each frame until within 1.5 units, when it clears
 * the flag and picks again.
 */
using UnityEngine;
using UnityEngine.AI;

public class MoveEnemy : MonoBehaviour {
    private NavMeshAgent _agent;
    public Vector3 _target;
    public bool _b_target = false;
    public AnimationClip a_Idle;
    public AnimationClip a_Walk;
    public GameObject wayPoints;
    public GameObject currentWayPoint;
    public float a_IdleSpeed = 1.0f;
    public float a_WalkSpeed = 2.0f;

    // Use this for initialization
    void Start () {
        _agent = gameObject.GetComponent<NavMeshAgent>();
        // _agent is read here at once, so a NavMeshAgent must be attached to this object.
        Debug.Log(_agent.name);


    }
	
	// Update is called once per frame
	void Update () {
        
        if (_b_target)
        {
            // Within 1.5 units counts as arrived. The next draw may pick the same waypoint again.
            if (Vector3.Distance(_target, transform.position) > 1.5f)
            {
                _agent.SetDestination(_target);
            }
            else
            {
                _b_target = false;
            }
        }
        else
        {
            int NumWayPoints = wayPoints.transform.childCount;
            // Index drawn from 0 to childCount-1, e.g. 0 to 3 for four waypoints.
            int RandVar = Random.Range(0, NumWayPoints);
            _target = wayPoints.transform.GetChild(RandVar).transform.position;
            _b_target = true;
        }
    }
}
