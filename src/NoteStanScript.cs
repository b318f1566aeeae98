using UnityEngine;
using UnityEngine.UI;


public class NoteStanScript : MonoBehaviour
{
public GameObject restartButton;
public GameObject camera;
public GameObject loseUI;
public GameObject winUI;
public int Score;

public Sprite[] mass;

public void SetImageOnScore(){
	if(Score == -5){
			Time.timeScale = 0;
			restartButton.SetActive(true);
			loseUI.SetActive (true);}
	
	if(Score == 5){
			Time.timeScale = 0;
			winUI.SetActive (true);}
	
	int imageId = 5 + Score;
	Image image = GetComponent<Image>();    
	image.sprite =mass[imageId];


}
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
