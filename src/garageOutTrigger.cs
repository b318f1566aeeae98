/*
 * Runs a timed exit from the garage when anything enters this trigger. Player navigation and click
 * control go off and a cyclone appears. The teleport sound is scheduled for 3 s, the switch to the
 * home objects for 5 s, and the player's reappearance at (x, y, z) for 8 s.
 */
using UnityEngine;
using UnityEngine.AI;

public class garageOutTrigger : MonoBehaviour {

	NavMeshAgent agent;
	Animator anim;
	
	public GameObject garage, player, home;
	public GameObject cyclone;
	public GameObject homecyclone;
	public AudioClip teleSound;
	public AudioClip door;
	public AudioSource audio;

	public float x = 18.5f;
	public float y = -13.12f;
	public float z = 21.2f;
	
	void Start () {
				agent = player.GetComponent<NavMeshAgent>();
				anim = player.GetComponent<Animator>();
	}

	void OnTriggerEnter(Collider other){
			agent.ResetPath();
		player.GetComponent<NavMeshAgent>().enabled = false;
			player.GetComponent<MoveToClickPoint>().enabled = false;
		cyclone.SetActive(true);
			anim.SetBool("run", false);		
			// The delays, not the call order, set the sequence: sound at 3 s, Move at 5 s, SetHome
			// at 8 s.
			Invoke("Soudplay", 3);
			Invoke("SetHome", 8);
			Invoke("Move", 5);
	}

	void Soudplay(){
		audio.PlayOneShot(teleSound, 0.5f);
	}


	void Move(){
		homecyclone.SetActive(true);
		audio.PlayOneShot(door, 1.0f);
		Invoke("Soudplay", 1.5f);
		cyclone.SetActive(false);
		home.SetActive(true);
		player.SetActive(false);
		garage.SetActive(false);
		this.gameObject.SetActive(false);
		
	}


		void SetHome(){
				player.SetActive(true);
					player.transform.position = new Vector3(x, y, z);
					// The agent is enabled only after the position is set, so it starts from the
					// new spot.
					player.GetComponent<NavMeshAgent>().enabled = true;
					player.GetComponent<MoveToClickPoint>().enabled = true;
			
		}

	}
