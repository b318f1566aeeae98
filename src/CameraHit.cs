/*
 * Subtracts one from the stan object's NoteStanScript score and refreshes its score image whenever
 * a collider tagged kluchAmmo enters this trigger.
 */
using UnityEngine;

public class CameraHit : MonoBehaviour
{
	public GameObject stan;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
	if(other.gameObject.tag == "kluchAmmo")
		{
			stan.GetComponent<NoteStanScript>().Score--;
                stan.GetComponent<NoteStanScript>().SetImageOnScore();
			Debug.Log("-1 score");
				
		}

    }
}
