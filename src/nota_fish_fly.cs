/*
 * Note fired at the player. It spins and grows as it flies toward the ARCamera position taken at
 * spawn. If it touches the object named Camera, it lowers the NoteStan score by one.
 */
using UnityEngine;

public class nota_fish_fly : MonoBehaviour
{

   public Vector3 Target;
    // Start is called before the first frame update
    void Start()
    {
     // Taken once, so later camera movement does not change the target.
     Target = GameObject.Find("ARCamera").transform.position;
	// The first call, after 6 seconds, destroys the note.
	InvokeRepeating("DestroyOnTimer", 6, 1);
    }
	
	void DestroyOnTimer()
	{
		Destroy(gameObject);
	}

    // Update is called once per frame
    void Update()
    {
    transform.Rotate(new Vector3(5, 7, 10));
	// Moves at 10 units per second. Getting within 0.2 units of the target removes the note
	// without changing the score.
	transform.position = Vector3.MoveTowards(transform.position, Target, Time.deltaTime*10); 
	transform.localScale += new Vector3(0.01f, 0.001f, 0.01f);
				if (Vector3.Distance(transform.position,Target)<0.2)
        {
            Destroy(gameObject);

        }
    }
void OnTriggerEnter(Collider collision){
GameObject noteStan = GameObject.Find("NoteStan");
NoteStanScript  stanScript = noteStan.GetComponent<NoteStanScript >();
	Debug.Log(collision.gameObject.name + "   --------------- " + stanScript.Score);
	if(collision.gameObject.name == "Camera")
	
	{
	stanScript.Score--;
	stanScript.SetImageOnScore();
	
		Destroy(gameObject);

	}
}
}
