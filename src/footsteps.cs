/*
 * Leaves a footprint prefab on the ground under this object every 0.15 seconds, but only while
 * ground is within 1 unit below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class footsteps : MonoBehaviour {

	public GameObject footptep;

	RaycastHit hit;

	public float timeLeft = 0.15f;

	public Quaternion player = Quaternion.identity;
	Vector3 step;

	// Update is called once per frame
	void Update () {
	
	if (Physics.Raycast (transform.position, Vector3.down, out hit, 1)) {
			timeLeft -= Time.deltaTime;
			if (timeLeft < 0) {
				// Placed 0.1 above the hit point. The timer only counts down on frames where the
				// ray finds ground.
				step = new Vector3 (hit.point.x, hit.point.y + 0.1f, hit.point.z);
				Instantiate (footptep, step, player);
				timeLeft = 0.15f;
			}
		}
}
}
