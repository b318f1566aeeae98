/*
 * Timed arrival: hides home at start, places the player at (x, y, z) with control on at 4 s, and
 * hides the cyclone at 7 s.
 */
using UnityEngine;
using UnityEngine.AI;

public class setplayerposition2 : MonoBehaviour {
			public GameObject player;
			public GameObject cyclone;
			public GameObject home;

			public float x = 3.51f;
			public float y = -7.36f;
			public float z = 9.79f;
	// Use this for initialization
	void Start () {
				home.SetActive(false);
				Invoke ("Setpl", 4);
				Invoke("Stop", 7);
	}


	void Setpl () {

					player.SetActive(true);
					player.transform.position = new Vector3(x, y, z);
					player.GetComponent<NavMeshAgent>().enabled = true;
					player.GetComponent<MoveToClickPoint>().enabled = true;
	}

	void Stop(){
		cyclone.SetActive(false);
	}
}
