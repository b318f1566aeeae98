/*
 * Spawns the nota_prefab resource at the ARCamera position on every left click, logging Shoot.
 */
using UnityEngine;

public class shoot_script_mass : MonoBehaviour {
    void Start() {
	
	}
	
    void Update() {
        if(Input.GetMouseButtonDown(0)) {
            Debug.Log("Shoot");
            Instantiate(Resources.Load("nota_prefab"),GameObject.Find("ARCamera").transform.position,Quaternion.identity);
        }
    }
}
