/*
 * Falling icicle. Each frame it casts a ray down to find the ground and moves toward that point.
 * On its first frame it also leaves one shadow marker there. It removes itself and the shadow on
 * landing or after ten seconds. Touching the player costs one health.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class IceRay : MonoBehaviour {

	public float speed;
	public GameObject shadow1;

	GameObject clone;

	public GameObject player;

	public bool shadowflag = false;

	// Use this for initialization
	void Start () {

		// Integer range, so speed is a whole number from 6 to 12 units per second.
		speed = Random.Range (6, 13);
		player = GameObject.Find ("player");
		Invoke ("Destr", 10);
	}
	
	// Update is called once per frame
	void Update () {

			RaycastHit hitInfo;
			// If nothing is within 100 units below, the frame is skipped and the icicle does not
			// move.
			if (Physics.Raycast (transform.position, Vector3.down, out hitInfo, 100)) 
			{
				Debug.DrawLine (transform.position, hitInfo.point, Color.red);
			} 
			else return;
			Vector3 newshadowplace = new Vector3 (hitInfo.point.x, hitInfo.point.y*1.05f, hitInfo.point.z);
			Vector3 newplayershadowplace = new Vector3 (hitInfo.point.x, hitInfo.point.y-1, hitInfo.point.z);



			// The shadow is spawned once. If the ray hit the player, it goes one unit below the
			// hit point. Otherwise it goes at the hit height times 1.05.
			if (shadowflag == false) {
		
			if (hitInfo.collider.gameObject == player) 
				{
						clone = Instantiate (shadow1, newplayershadowplace, Quaternion.identity);
						shadowflag = true;
				} 
					else {
						clone = Instantiate (shadow1, newshadowplace, Quaternion.identity);
						shadowflag = true;
						}
			}





			// Distance is measured before this frame's move, so removal happens on the frame that
			// starts within 1 unit of the ground.
			float dist = Vector3.Distance (hitInfo.point, transform.position);
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards (transform.position, hitInfo.point, step);
		if (dist <= 1) {
			Destroy (clone);
			Destroy (gameObject);
		}

	}
	void OnTriggerEnter(Collider other){
		if (other.gameObject != player) return;

	

		Debug.Log ("hit");
		// Lowers the shared Health that HpSystem, Heart and MoveToClickPoint read.
		player.GetComponent<MoveToClickPoint> ().Health -= 1;


		

	}
	void Destr(){
		Debug.Log ("crunch");
		Destroy (clone);
		Destroy (gameObject);
		}


}
