/*
 * Drives a NavMesh enemy that chases the player within attDist and otherwise walks back to
 * startpoint. Touching the player spawns a hit effect, takes one Health from MoveToClickPoint and
 * disables the capsule collider. Follow, delayed three seconds, re-enables the collider and
 * resumes the chase.
 */
using UnityEngine;
using UnityEngine.AI;

public class enemy : MonoBehaviour {
	public GameObject player;
	public float distance;
	public float pointdistance;
	public float attDist = 15;
	NavMeshAgent agent;
	Animator anim;
	GameObject points;
	public GameObject startpoint;
	public GameObject hitfx;
	bool stop;
	Vector3 hitplace;
	bool hasPath;

	void Start () {
		agent = this.GetComponent<NavMeshAgent>();
		anim = this.GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update () {
		// The walk animation is cleared once an active path is within stopping distance of its
		// end.
		if (agent.hasPath && agent.remainingDistance <= agent.stoppingDistance)
		{
					Debug.Log("dance");
					anim.SetBool("walk",false);

		}
		// Recorded each frame so the hit effect spawns at the player's latest position.
		hitplace = player.transform.position; 
		distance = Vector3.Distance(this.transform.position, player.transform.position);
		if(distance < attDist)
		{
			// stop holds off the chase until the delayed Follow clears it.
			if (!stop)
			{
			Follow();
			}
		}
		else
		{
			Back();
		}

	}
	void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.name == "player") {
			Instantiate(hitfx, hitplace, Quaternion.identity);
			Debug.Log("stop");
			player.GetComponent<MoveToClickPoint>().Health -=1;
			this.GetComponent<CapsuleCollider>().enabled = false;
			stop = true;
			Invoke("Follow", 3);
		}
	}

	void Follow()
	{
		stop = false;
		agent.ResetPath();
		agent.SetDestination(player.transform.position);
		anim.SetBool("walk",true);
		this.GetComponent<CapsuleCollider>().enabled = true;
	}

	void Back()
	{
		agent.ResetPath();
		agent.SetDestination(startpoint.transform.position);
	}
}
