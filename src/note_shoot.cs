/*
 * Player's note. It gets a random color and flies toward whatever the main camera's screen centre
 * points at. If it hits the FishAnimator object, it raises the NoteStan score by one.
 */
using UnityEngine;

public class note_shoot : MonoBehaviour
{
    Vector3 target;
    GameObject fish;
	public Color newColor;
    // Start is called before the first frame update
    void Start()
    {
	
	newColor = new Color(Random.value, Random.value, Random.value, 1.0f);
	GetComponent<Renderer>().material.color = newColor;
        fish = GameObject.Find("FishAnimator");
        Ray ray = Camera.main.ScreenPointToRay (new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1));
        RaycastHit hit;
        // If the ray hits nothing within 10000 units, target keeps its default of Vector3.zero.
        if (Physics.Raycast (ray, out hit, 10000f))
        {
            target = hit.point;
        }
    }
    // Update is called once per frame
    void Update()
    {
	transform.Rotate(new Vector3(5, 9, 0));
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime*10); 
        if (Vector3.Distance(transform.position,target) < 0.2)
        {
            Destroy(gameObject);

        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == fish)
        {
            GameObject NoteStan = GameObject.Find("NoteStan");
            NoteStanScript stanScript = NoteStan.GetComponent<NoteStanScript>();
            // SetImageOnScore shows the sprite at index 5 + Score. When Score reaches 5, it stops
            // time and shows the win screen.
            stanScript.Score++;
            stanScript.SetImageOnScore();
            Destroy(gameObject);
           
        }
    }
}
