/*
 * Flies a projectile toward whatever lies under the centre of the main camera, or toward a point
 * 10000 units along that ray if nothing is hit. It is parented to ImageTarget and destroyed after
 * 3 seconds. When it reaches tik_object, it disables tik's ability scripts and hides tik's
 * children. It then applies the effect named by engridi through a tik_Script method, moves tik to
 * the mixing position and re-enables the matching ability script.
 */
using UnityEngine;

public class projectileScript : MonoBehaviour
{
    Vector3 target;
    public string engridi;
    public GameObject tik;
    public Transform startPosition;
    public GameObject bulb;
    // Start is called before the first frame update
    void Start()
    {
        bulb = GameObject.Find("Bulbometer");
        Destroy(gameObject, 3);
        tik =GameObject.Find("tik_object");
        startPosition = GameObject.Find("tik_smeshivaniePosition").transform;
        // The ray starts from the centre of the screen, so the shot aims where the view points,
        // not where the projectile spawned.
        Ray ray = Camera.main.ScreenPointToRay(new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 1)); 
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, 10000.0f))
        {
            target = hit.point;
        }
        else
        {
            target = ray.GetPoint(10000.0f);
        }
        transform.parent = GameObject.Find("ImageTarget").transform;
    }
    
    // Update is called once per frame
    void Update()
    {
        // target is a world-space point fixed in Start, and the projectile moves toward it at 100
        // units per second.
        transform.position = Vector3.MoveTowards(transform.position, target, Time.deltaTime * 100);
    }

    void End()
    {
        bulb.GetComponent<smeshivanie>().End();
    }

    void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject == tik)
        {
            tik_Script tikScript = tik.GetComponent<tik_Script>();
            tik_flyPoints tikFlyScript = tik.GetComponent<tik_flyPoints>();
            tikFlyScript.enabled = false;
            tik_halkScript tikHalkScript = tik.GetComponent<tik_halkScript>();
            tikHalkScript.enabled = false;
            tik_invisibleScript tikInvScript = tik.GetComponent<tik_invisibleScript>();
            tikInvScript.enabled = false;
            tik_rotateScript tikRotScript = tik.GetComponent<tik_rotateScript>();
            tikRotScript.enabled = false;
            
            for (int i = 0; i<tik.transform.childCount; i++)
            {
                tik.transform.GetChild(i).gameObject.SetActive(false);
            }
            
            // runTPSmeshivanie runs only when tik is not already at the mixing position.
            if (tik.transform.position != startPosition.position)
            {
                tikScript.runTPSmeshivanie();
            }
            
    
            
            // The crystal case restores the standard form and also calls End on the Bulbometer's
            // smeshivanie. Any other unmatched value leaves tik with every ability script disabled
            // and all its children hidden.
            switch (engridi)
            {
                case "boletus":                 //BOLETUS
                    tik.transform.position = startPosition.position;
                    tikScript.madTik();
                    break;
                case "crystal":                 //CRYSTAL
                    Debug.Log("crystal");
                    tik.transform.position = startPosition.position;
                    tikScript.standartTik();
                    bulb.GetComponent<smeshivanie>().End();
                    break;
                case "dust":                    //DUST
                    tik.transform.position = startPosition.position;
                    tikScript.invisibleTik();
                    tikInvScript.enabled = true;
                    break;
                case "ветка":
                    tik.transform.position = startPosition.position;
                    tikScript.halkTik();
                    tikHalkScript.enabled = true;
                    break;
                case "перо":
                    tik.transform.position = startPosition.position;
                    tikScript.flyTik();
                    tikFlyScript.enabled = true;
                    break;
                default:
                    break;
            }
        }
        // The projectile is destroyed in the first trigger it enters, whether or not that trigger
        // was tik.
        Destroy(gameObject);
    }
}
