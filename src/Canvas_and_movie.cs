/*
 * Runs a forward-rolling hero run. A countdown, started from Update or FindTargetAndStart, ticks
 * once per second until it unlocks movement, starts the music and launches a tenths-of-a-second
 * timer. FixedUpdate pushes the HERO rigidbody forward under a speed cap, keeps the visual mesh
 * and camera anchor glued to it, and tilts the mesh to the ground. Update steers left or right
 * from mouse presses. PAUSE is shared by the timer, the physics and the pause methods, and freezes
 * both motion and the clock.
 */
using UnityEngine;
using UnityEngine.UI;

public class Canvas_and_movie : MonoBehaviour {

	public GameObject startText;
	public GameObject scoreText;
	public GameObject timerText;
	public GameObject music;

	public GameObject HERO;
	public GameObject HeroMesh;

	private Rigidbody RB;
	private Vector3 Camera_Distance;

	public Camera CAM;
	public float speed = 0.01f;
	public float AngleSpeed = 2f;
	private Vector3 Hero_Distance;
	public GameObject ObjectForCamera;

	public GameObject ComixUI,
	all;
	bool go;
	public int Score;
	public bool Started = false;
	public bool PAUSE = true;
	bool FindTargetFirstTime = false;
	/// <summary>
	/// Decremented before it is shown, so 4 displays 3, 2, 1, and the run starts when it reaches 0.
	/// </summary>
	private float Start_Otschet = 4;
	public GameObject[] MassObjectForOFF;
	/// <summary>
	/// Counts tenths of a second; the text shows whole seconds and the leftover tenth, so 37 shows
	/// 3:7.
	/// </summary>
	private float Timer_TXT = 0;
	
	public void TimePlusOneSecond(){
		if(!PAUSE){
		Timer_TXT++;
		timerText.GetComponent<Text> ().text = "время: " + (int)(Timer_TXT/10) + ":" + (Timer_TXT - (int)(Timer_TXT/10)*10);
		}
		// Reschedules itself even while paused, so the 0.1 s tick keeps running and only the
		// counting stops.
		Invoke ("TimePlusOneSecond", 0.1f);
	}
	public void PauseOn(){
		PAUSE = true;
		for (int i = 0; i < MassObjectForOFF.Length; i++) {
			MassObjectForOFF[i].active = false;}
	}
	
	public void PauseOff(){
		PAUSE = false;
		for (int i = 0; i < MassObjectForOFF.Length; i++) {
			MassObjectForOFF[i].active = true;}
	}
	
	public void FindTargetAndStart(){
		if (!FindTargetFirstTime) {
			Invoke("StartOtschet",1);
			FindTargetFirstTime = true;
		}
	}
	
	public void StartOtschet(){
		Start_Otschet--;
		if (Start_Otschet == 0){
			Started = true;
			PAUSE = false;
			startText.GetComponent<Text> ().text = "";
			Invoke ("TimePlusOneSecond", 0.1f);
			music.GetComponent<AudioSource> ().Play();
		}
		else{
			startText.GetComponent<Text> ().text = ""+Start_Otschet;
			Invoke("StartOtschet",1);}
	}
	
	void CharacterFaceRelativeToSurface() {
		
		RaycastHit[] hits = Physics.RaycastAll(new Ray(HeroMesh.transform.position, -transform.up), 2f);
		if (hits.Length == 0)
			return;
		RaycastHit hitInfo = hits[0];
		
		Vector3 normal = hitInfo.normal; //получение нормали косания луча с нормалью
		Vector3 newRight = Vector3.Cross(Vector3.left, normal);
		Quaternion rotation = Quaternion.LookRotation(newRight, normal); //принятие решения о повороте
		
		Quaternion newRotation; //переменная поворота
		// Yaw comes only from the rigidbody's velocity and tilt from the ground normal; lerping by
		// 0.1 each physics step eases the mesh toward the combined rotation.
		newRotation = Quaternion.LookRotation(RB.velocity); // поворот вдоль направления движения
		Quaternion movementRotation = Quaternion.Euler(0, newRotation.eulerAngles.y,0); //точный поворот по оси Y
		
		//rotation поворот по нормали объекта
		//movementRotation - поворот вдоль направления движения
		
		HeroMesh.transform.rotation = Quaternion.Lerp
			(HeroMesh.transform.rotation,
			 movementRotation*rotation,
			 0.1f);
	}
	void RotateOnTurn(){
		
	}
	public void ScorePlusOne(){
		Score++;
		scoreText.GetComponent<Text> ().text = "X " + (Score);
	}
	void Start () {
		RB = HERO.GetComponent<Rigidbody>();
		
		// The offset is captured once so FixedUpdate can keep the mesh at the same position
		// relative to HERO.
		Hero_Distance = HeroMesh.transform.position - HERO.transform.position;
		Score = 0;
		scoreText.GetComponent<Text>().text = "X  " + (Score);
		
	}
	
	void FixedUpdate () {
		if (Started) {
			if (!PAUSE) {
				// Forward force is added only while z-velocity is under 2, which caps forward
				// speed; while paused the body is stopped outright.
				if(RB.velocity.z<2){
					RB.AddForce(Vector3.forward*speed);
				}
			} else {
				RB.velocity = Vector3.zero;
			}
		}
		HeroMesh.transform.position = HERO.transform.position + Hero_Distance;
		CharacterFaceRelativeToSurface();
		
		ObjectForCamera.transform.position = HERO.transform.position;
	}
	
	void Update() {
		// go latches, so this path starts the countdown only once, after the comic UI is hidden
		// while all is active.
		if (!ComixUI.activeSelf && !go && all.activeSelf) {
			StartOtschet();
			go = true;
		}

			if (Input.GetMouseButton (0)) {
					float mousePosition = Input.mousePosition.x;
					// A press exactly at the screen's midpoint matches neither branch and adds no
					// force.
					if(mousePosition < Screen.width / 2)
					{
						RB.AddForce(Vector3.left*AngleSpeed*Time.deltaTime);
						Debug.Log("left");
					}
					if(mousePosition > Screen.width /2)
					{
						RB.AddForce(Vector3.right*AngleSpeed*Time.deltaTime);
						Debug.Log("right");
					}
			}

				Debug.DrawRay(HERO.transform.position, RB.velocity);

		}

		public void GoToMenu(){
				Application.LoadLevel ("menu");
		}
}
