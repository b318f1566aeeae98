/*
 * Keeps the Root fish object facing the ARCamera and spins the first kluch(Clone) object it finds
 * each frame. Every six seconds it spawns a bullet at this position with a note sound. A collider
 * tagged notaAmmo entering this trigger adds one to the stan object's score.
 */
using UnityEngine;

public class jumpAndFireFish : MonoBehaviour
{
    private Animator anim;
    public Transform player;
    public GameObject bullet;
    public GameObject controller;
    public GameObject stan;
    public Transform bullet1;
    public AudioClip noteSound;
	public AudioSource audio ;

    /// <summary>
    /// The Animator is fetched in Awake because OnEnable runs before Start and sets a trigger on
    /// it.
    /// </summary>
    void Awake()
    {
        anim = GetComponent<Animator>();
    }

    void Start()
    {
        anim.SetTrigger("flybool");
        player = GameObject.Find("ARCamera").transform;
        controller = GameObject.Find("Root fish");
        InvokeRepeating("Shoot", 6f, 6f);
    }

    private void OnEnable()
    {
        anim.SetTrigger("flybool");
    }

    void Update()
    {
        controller.transform.LookAt(player);
        // GameObject.Find returns one match, so only one spawned kluch is rotated per frame.
        var shot = GameObject.Find("kluch(Clone)");
        if (shot != null)
        {
            bullet1 = shot.transform;
            bullet1.Rotate(new Vector3(5f, 9f, 0f));
        }
    }

    void Shoot()
    {
        Instantiate(bullet, transform.position, Quaternion.identity);
        audio.PlayOneShot(noteSound, 1);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "notaAmmo")
        {
            stan.GetComponent<NoteStanScript>().Score++;
            stan.GetComponent<NoteStanScript>().SetImageOnScore();
            Debug.Log("+1 score");

        }
    }
}
