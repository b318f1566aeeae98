using UnityEngine;

public class buttonsScene : MonoBehaviour {
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	   
	}

	/// <summary>
	/// Scenes are loaded by build index: 0 is the menu, 1 to 3 the others.
	/// </summary>
	public void menu()
	{
			Application.LoadLevel(0);
	}

	public void scene1()
	{
		Application.LoadLevel(1);
	}

	public void scene2()
	{
		Application.LoadLevel(2);
	}

	public void scene3()
	{
		Application.LoadLevel(3);
	}
}
