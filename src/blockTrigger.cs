using UnityEngine;
using UnityEngine.AI;

public class blockTrigger : MonoBehaviour {
			NavMeshAgent agent;
			public GameObject player;

	// Use this for initialization
	void Start () {
				agent = player.GetComponent<NavMeshAgent>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter (Collider other){
			Debug.Log("stop");
			agent.ResetPath();

	}
}
