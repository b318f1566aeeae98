using UnityEngine;
using UnityEngine.UI;

public class menu_SCR : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void StartScene(){
		GameObject.Find ("load").GetComponent<Image> ().enabled = true;
		Application.LoadLevel ("Scene1");
	}
}
