/*
 * Teleports the Player-tagged object to the garage on a timer. Entry stops its path, disables
 * navigation and click control and shows a cyclone. A sound plays at 3 s, and at 6 s the cyclone
 * gives way to the garage and its own cyclone. Now then hides player, home and trigger, and
 * schedules the player's return at 10 s and the garage cyclone's removal at 13 s.
 */
using UnityEngine;
using UnityEngine.AI;

public class teleportTrigger : MonoBehaviour {
			public GameObject player;
			NavMeshAgent agent;
	Animator anim;
			public GameObject home;
			public GameObject garage;
			public GameObject cyclone;
			public GameObject garcyclone;
			public GameObject teleporttrigger;

			public AudioClip teleSound;
			public AudioSource audio;
	
			public float x = 3.51f;
			public float y = -7.36f;
			public float z = 9.79f;
	// Use this for initialization
	void Start () {
		agent = player.GetComponent<NavMeshAgent>();
		anim = player.GetComponent<Animator>();
			}


		void OnTriggerEnter(Collider other){
			// Only the Player-tagged object starts the teleport; other colliders are ignored.
			if(other.gameObject.tag == "Player")
					{		agent.ResetPath();
							player.GetComponent<NavMeshAgent>().enabled = false;
							player.GetComponent<MoveToClickPoint>().enabled = false;
							cyclone.SetActive(true);
							anim.SetBool("run", false);		
							Invoke("Soudplay", 3);
							Invoke("Move", 6);
					}
		}

	void Soudplay(){
				audio.PlayOneShot(teleSound, 0.5f);	
				}

		void Move(){
				
				cyclone.SetActive(false);
				Debug.Log("cyclone");
				garage.SetActive(true);
				garcyclone.SetActive(true);
				Debug.Log("garage");
				Now();
		}

		void Now(){
				// Delays count from Move's call, which is 6 s after entry.
				Invoke ("Setpl", 4);
				Invoke("Stop", 7);
				player.SetActive(false);
				teleporttrigger.SetActive(false);
				home.SetActive(false);
			Debug.Log("no home");
		}
		void Setpl () {
				Debug.Log("inv 1");
					player.SetActive(true);
					player.transform.position = new Vector3(x, y, z);
					player.GetComponent<NavMeshAgent>().enabled = true;
					player.GetComponent<MoveToClickPoint>().enabled = true;
		}
	void Stop(){
		garcyclone.SetActive(false);
	}
}
