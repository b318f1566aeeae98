/*
 * Switches this object's NavMeshAgent back and forth between a fast, sharp-turning setting and a
 * slow one, with a random wait between switches.
 */
using UnityEngine;

public class CHANGE_MOVE_FISH : MonoBehaviour {
	float elapsed;
	float Timer = 5;
	public void ChangeMove(){
	UnityEngine.AI.NavMeshAgent agent =  gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
	// Any speed below 8 counts as slow. The first call therefore switches to fast unless the agent
	// already starts at 8 or more.
	if (agent.speed < 8){
		agent.speed = 8;
		agent.angularSpeed = 200;
	}
	else{
		agent.speed = 2;
		agent.angularSpeed = 120;
	}
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	elapsed += Time.deltaTime;	
		if (elapsed>Timer){
			ChangeMove();
			// Integer Random.Range excludes its max, so the next wait is a whole number from 5 to
			// 14 seconds.
			Timer = Random.Range(5,15);
			elapsed = 0;

		}


	}
}
