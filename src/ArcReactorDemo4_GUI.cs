/*
 * Does nothing yet: Start and Update both have empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcReactorDemo4_GUI : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	}
}
