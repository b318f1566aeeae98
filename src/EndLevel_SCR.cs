using UnityEngine;

public class EndLevel_SCR : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col){
		if(col.name == "Hero_Collider")
		{
			Application.LoadLevel ("menu");
		}
	}
}
