using UnityEngine;
using UnityEngine.SceneManagement;

public class BridgeScr : MonoBehaviour
{
    public AudioClip act;
    public AudioSource audio;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void bridgeMove2()
    {
        audio.PlayOneShot(act, 1f);
        Animator anim = gameObject.GetComponent<Animator>();
        anim.Play("wait2");
    }
}
