/*
 * Level-select map. Clicking a level object opens that level's container and hides the map view.
 * It also picks a random number that decides which of fifteen ad objects to show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class pointToLocation : MonoBehaviour {

	public Camera Camera;

	public GameObject CamToClose;
	public GameObject all;


	public GameObject ad1;
	public GameObject ad2;
	public GameObject ad3;
	public GameObject ad4;
	public GameObject ad5;
	public GameObject ad6;
	public GameObject ad7;
	public GameObject ad8;
	public GameObject ad9;
	public GameObject ad10;
	public GameObject ad11;
	public GameObject ad12;
	public GameObject ad13;
	public GameObject ad14;
	public GameObject ad15;

	/// <summary>
	/// At its default of 0 it matches no ad, so nothing shows until a level is clicked.
	/// </summary>
	public int i;//рандомизатор автомата
	/// <summary>
	/// Once true, the ad block below is skipped, so no further ad is turned on.
	/// </summary>
	public bool ads = false;

	public GameObject cont1;
	public GameObject cont2;
	public GameObject cont3;
	public GameObject cont4;
	public GameObject cont5;
	public GameObject cont6;


	void Update ()
	{

		RaycastHit hit;
		// Only the collider under the click is checked, matched by exact name from "level 1" to
		// "level 6". Each branch shows its cont object and hides CamToClose and all.
		if(Input.GetMouseButtonDown(0) && Physics.Raycast (Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
			if (hit.collider.gameObject.name == "level 1") {
				// Integer range excludes its max, so i is 1..15, one value per ad.
				i = Random.Range (1, 16);

				cont1.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}


			if (hit.collider.gameObject.name == "level 2") {
				i = Random.Range (1, 16);

				cont2.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}
			if (hit.collider.gameObject.name == "level 3") {
				i = Random.Range (1, 16);

				cont3.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}
			if (hit.collider.gameObject.name == "level 4") {
				i = Random.Range (1, 16);

				cont4.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}
			if (hit.collider.gameObject.name == "level 5") {
				i = Random.Range (1, 16);

				cont5.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}
			if (hit.collider.gameObject.name == "level 6") {
				i = Random.Range (1, 16);

				cont6.SetActive (true);
				CamToClose.SetActive (false);
				all.SetActive (false);
			}
		}


		// Checked every frame, but only one ad is turned on because ads then becomes true. For
		// example, i = 7 turns on ad7.
		if (ads == false) {
			if (i == 1) {
				ad1.SetActive (true);
				ads = true;
			}
			if (i == 2) {
				ad2.SetActive (true);
				ads = true;
			}
			if (i == 3) {
				ad3.SetActive (true);
				ads = true;
			}
			if (i == 4) {
				ad4.SetActive (true);
				ads = true;
			}
			if (i == 5) {
				ad5.SetActive (true);
				ads = true;
			}
			if (i == 6) {
				ad6.SetActive (true);
				ads = true;
			}
			if (i == 7) {
				ad7.SetActive (true);
				ads = true;
			}
			if (i == 8) {
				ad8.SetActive (true);
				ads = true;
			}
			if (i == 9) {
				ad9.SetActive (true);
				ads = true;
			}
			if (i == 10) {
				ad10.SetActive (true);
				ads = true;
			}
			if (i == 11) {
				ad11.SetActive (true);
				ads = true;
			}
			if (i == 12) {
				ad12.SetActive (true);
				ads = true;
			}
			if (i == 13) {
				ad13.SetActive (true);
				ads = true;
			}
			if (i == 14) {
				ad14.SetActive (true);
				ads = true;
			}
			if (i == 15) {
				ad15.SetActive (true);
				ads = true;
			}


		}
	}
}
