using UnityEngine;

public class destroyfx : MonoBehaviour {

	// Use this for initialization
	void Start () {
			Invoke("Dest",3);
	}
	
	void Dest () {
			Destroy(gameObject);
	}
}
