/*
 * Watches keys, which keyTrigger increments. At exactly 4 it switches to the all-keys UI and
 * enables the teleport trigger. While telecover's Y scale is positive, it shrinks it by 0.05 each
 * frame.
 */
using UnityEngine;

public class keyCounter : MonoBehaviour {

			public GameObject cover;
			public GameObject teleportTrigger;
			public int keys;
			public GameObject keysUI;
			public GameObject keysallUI;

	// Use this for initialization
	void Start () {
			// Replaces the inspector value with the object named telecover.
			cover = GameObject.Find("telecover");
	}
	
	// Update is called once per frame
	void Update () {
			if(keys == 4)
					{		
							keysUI.SetActive(false);
							keysallUI.SetActive(true);
							if(cover.gameObject.transform.localScale.y > 0)
							{
									cover.gameObject.transform.localScale -= new Vector3 (0f, 0.05f, 0f);
									teleportTrigger.SetActive(true);
							}
		}		
	}
}
