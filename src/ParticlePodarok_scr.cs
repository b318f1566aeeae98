using UnityEngine;

public class ParticlePodarok_scr : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Instantiate(Resources.Load("podarok_sound"), transform.position, transform.rotation);
		Destroy (gameObject, 2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
