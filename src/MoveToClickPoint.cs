/*
 * Player controller. A left click on an object whose name contains "floor" sends the NavMeshAgent
 * there, starts the run animation and moves a flag marker to that spot. When Health reaches zero,
 * the camera fades to grey and the lose screen appears.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class MoveToClickPoint : MonoBehaviour {
	private NavMeshAgent agent;
	Animator anim;
	public GameObject flag;
	GameObject oldFlag;
	public Camera Camera;
	public bool stop;
	public GameObject loseUI;
	bool hasPath;
	public bool running;

	/// <summary>
	/// Read and changed by Heart, IceRay, HpSystem and the trigger scripts. The pickups treat 5 as
	/// full.
	/// </summary>
	public int Health = 5;  //Стартовое HP
	public float sat = 1;   //Стартовое значение для *обесцвечивания камеры*

	void Start ()
	{
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator> ();
	}
	void Update ()
	{
		Camera.GetComponent<CameraFilterPack_Color_BrightContrastSaturation> ().Saturation = sat;

		if (Health <=0 && !stop) 
		{
			// Saturation falls by 0.5 per second, so it goes from 1 to the 0.1 limit in about 1.8
			// seconds. Then time freezes, and stop keeps this branch from running again.
			sat = sat - 0.5f * Time.deltaTime;
			Camera.GetComponent<CameraFilterPack_Color_BrightContrastSaturation> ().Saturation = sat;
			if (Camera.GetComponent<CameraFilterPack_Color_BrightContrastSaturation> ().Saturation <= 0.1)
			{
				sat = 0;
				loseUI.SetActive (true);
				Time.timeScale = 0f;
				stop = true;
			}
		}


	// Turns off the run animation once the agent is within stopping distance of the end of its
	// path.
	if (agent.hasPath && agent.remainingDistance <= agent.stoppingDistance)
		{
			anim.SetBool ("run", false);
		Debug.Log ("4");
		}

		RaycastHit hit;
		if(Input.GetMouseButtonDown(0) && Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		if (hit.transform.gameObject.name.Contains("floor"))
		{
			Debug.Log ("1");
			anim.SetBool ("run", true);
			Debug.Log ("2");
			agent.destination = hit.point;
			Debug.Log ("3");
				running = true;

			// The old flag is found by its clone name and destroyed before a new one is placed at
			// the click point.
			oldFlag = GameObject.Find ("flag_pref(Clone)");
			Destroy (oldFlag);


			Instantiate (flag, hit.point, Quaternion.identity);
		}
	}
}
