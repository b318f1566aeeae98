/*
 * This makes a NavMesh agent wander between random child waypoints of wayPoints until _catch is
 * set. Update has two phases. With no target, it takes a random child's position. With a target,
 * it steers there each frame until it is within 1.5 units, then clears the flag so the next frame
 * picks again. _target and _b_target are public fields that drive this loop.
 */
using UnityEngine;
using UnityEngine.AI;

public class FishMoveConroller : MonoBehaviour {
    private NavMeshAgent _agent;
    public Vector3 _target;
    public bool _b_target = false;
    public AnimationClip a_Idle;
    public AnimationClip a_Walk;
    public GameObject wayPoints;
    public GameObject currentWayPoint;
    public float a_IdleSpeed = 1.0f;
    public float a_WalkSpeed = 2.0f;
    public bool _catch = false;


	// Use this for initialization
	void Start () {
        _agent = gameObject.GetComponent<NavMeshAgent>();
        // This drops the object to height 0 before its first Update.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
    }
	
	// Update is called once per frame
	void Update () {
        if(_catch == false)
        { 
            if (_b_target)
            {
                // SetDestination is sent again every frame while the agent is farther than 1.5
                // units from the target.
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
                // wayPoints needs at least one child, because GetChild is called with the drawn
                // index.
                int NumWayPoints = wayPoints.transform.childCount;
                // Index runs from 0 to childCount-1, e.g. 0 to 3 with four children.
                int RandVar = Random.Range(0, NumWayPoints);
                _target = wayPoints.transform.GetChild(RandVar).transform.position;
                _b_target = true;
            }
        }
    }
}
