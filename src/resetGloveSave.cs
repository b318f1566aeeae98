using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class resetGloveSave : MonoBehaviour {

		// Use this for initialization
		void Start () {
		PlayerPrefs.SetInt ("glovesave", 0);		
		}
	}
