/*
 * Every frame, copies the player's yaw onto this object while keeping this object's own pitch and
 * roll.
 */
using UnityEngine;

public class worldLook : MonoBehaviour
{
    public Transform player;
    Vector3 eulerRotation;
    void Start()
    {

    }

    void Update()
    {
        eulerRotation = new Vector3(transform.eulerAngles.x, player.transform.eulerAngles.y, transform.eulerAngles.z);
        transform.rotation = Quaternion.Euler(eulerRotation);
    }
}
