/*
 * Keeps ImageTarget at the offset from HERO captured in Start, reapplying it every physics step;
 * GoToMenu loads the menu scene.
 */
using UnityEngine;

public class MovieImageTarger : MonoBehaviour {

	private Vector3 ImageTarget_Distance;
	public GameObject ImageTarget;

	public GameObject HERO;

	void Start () {
		ImageTarget_Distance = ImageTarget.transform.position -  HERO.transform.position;
	}
	void Update () {

	}
	void FixedUpdate () {
		ImageTarget.transform.position = HERO.transform.position + ImageTarget_Distance;
	}

	public void GoToMenu(){
				Application.LoadLevel ("menu");
		}

}
