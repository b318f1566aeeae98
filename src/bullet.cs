/*
 * Gives a projectile a random opaque colour, flies it along the fish's facing direction while
 * spinning, and removes it after six seconds.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vuforia;

public class bullet : MonoBehaviour {
	public Transform fish;
	public Transform player;
	public float speed = 10.0f;
	private float step;
	private Vector3 target;
	public Color newColor;
	// Use this for initialization
	void Start () {
		newColor = new Color(UnityEngine.Random.value, UnityEngine.Random.value, UnityEngine.Random.value, 1.0f);
		this.GetComponent<Renderer>().material.color = newColor;
		fish = GameObject.Find ("Root fish").transform;
		player = GameObject.Find("ARCamera").transform;
		target = player.transform.position;
		Invoke ("Destroy", 6f);
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by frame time makes speed units per second: at 10 and 0.02 s per frame it moves
		// 0.2 units. The direction is read from the fish each frame, so the bullet turns when the
		// fish does.
		step =  speed * Time.deltaTime;
		transform.position += fish.forward * step;
		transform.Rotate (new Vector3 (5, 9, 0));
	}
	void Destroy(){
		Destroy (gameObject);
	}
}
