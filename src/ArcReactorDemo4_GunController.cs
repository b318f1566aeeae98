using UnityEngine;
using UnityEngine.UI;

public class ArcReactorDemo4_GunController : MonoBehaviour {

	public float speed;

	public ArcReactor_Launcher2D launcher;
	public ArcReactorDemo4_Manager manager;

	void Start () {
		
	}
	
	/// <summary>
	/// A or LeftArrow turns one way around z; D or RightArrow turns the other way.
	/// </summary>
	void Update () {
		if(Input.GetKey(KeyCode.A)||Input.GetKey(KeyCode.LeftArrow)){
			this.transform.Rotate(new Vector3(0,0,speed*Time.deltaTime));
		}
		if(Input.GetKey(KeyCode.D)||Input.GetKey(KeyCode.RightArrow)){
			this.transform.Rotate(new Vector3(0,0,-speed*Time.deltaTime));
		}
		if(Input.GetKeyDown(KeyCode.Space)){
			launcher.LaunchRay();
			// Each shot costs points, in proportion to the mirror count.
			manager.points-=manager.mirrorGen.mirrorCount/3;
		}
	}
}
