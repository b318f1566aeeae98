using UnityEngine;

/// <summary>
/// EN:Simple script to make camera to follow the object.
/// RU:Простой скрипт для заставления камеры следовать за объектами.
/// </summary>
public class ArcReactorDemo_FollowCamera : MonoBehaviour {

	/// <summary>
	/// EN:An object to follow.
	/// RU:Объект, который будет отслеживаться камерой.
	/// </summary>
	public Transform followTransform;

	/// <summary>
	/// EN:Camera screen rectangle.
	/// RU:Область камеры на экране.
	/// </summary>
	public Rect rect = new Rect(0.01f, 0.01f, 0.4f, 0.4f);

	/// <summary>
	/// The rect is in viewport fractions; the default gives a corner view 40% wide and 40% high.
	/// </summary>
	private Camera camera;
	
	void Start () {
		this.camera=this.GetComponent<Camera>();
		this.camera.rect=this.rect;
	}
	
	/// <summary>
	/// LateUpdate aims after the target has moved in Update, which avoids lagging a frame behind.
	/// </summary>
	void LateUpdate () {
		transform.LookAt(followTransform.position);
	}
}
