/*
 * Each left click while AmmoFlag is true plays the note sound, runs the "move" animation on
 * m_gunmove and spawns the note prefab at start_pos, then blocks firing for three seconds.
 */
using UnityEngine;

public class GUN_notes_Shoot_script : MonoBehaviour
{

public GameObject nota;//音符プレハブの入れ物
public GameObject start_pos;//弾が出る位置
public AudioClip noteSound;
private AudioSource audio;
public bool AmmoFlag = true;


    // Use this for initialization
    void Start () {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetMouseButtonDown(0) && AmmoFlag){//マウスの左ボタンが押されたとき
            audio.PlayOneShot(noteSound, 0.9f);
            Animator animator = GameObject.Find("m_gunmove").GetComponent<Animator>();
            animator.Play ("move");
            Instantiate(nota, start_pos.transform.position, Quaternion.identity); //ここで生成
            AmmoFlag = false;
            // SetAmmo is called by its name as a string, so renaming that method would leave
            // firing blocked.
            Invoke("SetAmmo", 3.0f);
        }
    }

    void SetAmmo ()
    {
        AmmoFlag = true;
    }
}
