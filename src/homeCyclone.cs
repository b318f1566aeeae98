using UnityEngine;

public class homeCyclone : MonoBehaviour {

	// Use this for initialization
	void Start () {
			Invoke("Dest",5);
	}
	
	void Dest () {
			Destroy(gameObject);
	}
}
