using UnityEngine;

/// <summary>
/// EN:Simple script to make an object orbiting around center.
/// RU:Простой скрипт для заставления объекта двигатся по орбите вокруг определённой точки.
/// </summary>
public class ArcReactorDemoOrbitSphere : MonoBehaviour {

	/// <summary>
	/// EN:Orbit center.
	/// RU:Центр орбиты.
	/// </summary>
	public Vector3 center;

	/// <summary>
	/// EN:Orbit radius.
	/// RU:Радиус орбиты.
	/// </summary>
	public float radius;

	/// <summary>
	/// EN:Movement speed.
	/// RU:Скорости движения.
	/// </summary>
	public float angularSpeed;


	private float currentAngle;

	/// <summary>
	/// Keeps the angle within 0 to 360 degrees; a single correction covers only steps under 360 per
	/// frame.
	/// </summary>
	void Update () {
		this.currentAngle += this.angularSpeed * Time.deltaTime;
		if (this.currentAngle > 360.0f){
	       this.currentAngle -= 360.0f;
		}
		if (this.currentAngle < 0.0f){
	       this.currentAngle += 360.0f;
		}
		// Angle 0 puts the object at center.z plus radius, and angle 90 at center.x plus radius.
		// Height is left unchanged.
		transform.position=new Vector3(center.x+Mathf.Sin(currentAngle*Mathf.Deg2Rad)*radius,transform.position.y,center.z+Mathf.Cos(currentAngle*Mathf.Deg2Rad)*radius);
		transform.LookAt(center);
	}
}
