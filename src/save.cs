/*
 * Restores saved glove progress at scene start. If glovesave is 1, which gloveBoxTrigger sets, the
 * player is placed at (x, y, z) and the scene objects switch to the post-garage state.
 */
using UnityEngine;
using UnityEngine.AI;

public class save : MonoBehaviour {
	public int key;
	public GameObject player;
	
	public float x = 18.5f;
	public float y = -13.12f;
	public float z = 21.2f;
	
	public GameObject roof;
	
	public GameObject telecover;
	public GameObject keyandtriggers;
	public GameObject garagetrigger;
	public GameObject dooropen;
	public GameObject doorclosed;
	public GameObject firework;
	public GameObject garagefirework;
	public GameObject teleportTrigger;
	
	void Start () {
		// GetInt returns 0 for a key never saved, so a fresh game skips the restore.
		key = PlayerPrefs.GetInt("glovesave");
		Havesave();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	void Havesave(){
		if(key == 1)
		{
			// The agent is disabled around the move so it does not pin the player to its old
			// NavMesh spot.
			player.GetComponent<NavMeshAgent>().enabled = false;
			player.transform.position = new Vector3(x, y, z);
			player.GetComponent<NavMeshAgent>().enabled = true;
			
			roof.SetActive(false);
			telecover.SetActive(false);
			keyandtriggers.SetActive(false);
			garagetrigger.SetActive(false);
			dooropen.SetActive(true);
			doorclosed.SetActive(false);
			firework.SetActive(true);
			garagefirework.SetActive(false);
			teleportTrigger.SetActive(false);
		}
		
	}
}
