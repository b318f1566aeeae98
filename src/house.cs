using UnityEngine;

public class house : MonoBehaviour {
			public GameObject garage;

	void Start () {
				garage.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {

	}
}
