/*
 * On each physics step, pushes the player's Rigidbody along world +Z from the two horizontal axis
 * fields and along world -X from the two vertical ones, all scaled by moveSpeed. The button
 * scripts in this set write these axis fields.
 */
using UnityEngine;

public class launchRampTrigger : MonoBehaviour
{
    public GameObject player;
    public float moveSpeed;
    public float horizontalAxisUp;
    public float horizontalAxisDown;
    public float verticalAxisUp;
    public float verticalAxisDown;
	void Start ()
    {
    }


    void FixedUpdate ()
    {
        // Inside FixedUpdate, Time.deltaTime returns the fixed step. For example, moveSpeed 500, a
        // step of 0.02 and an axis of 1 give a force of 10.
        player.GetComponent<Rigidbody>().AddForce(Vector3.forward * moveSpeed * Time.deltaTime * horizontalAxisUp);
        // left writes -1 here and right writes +1 to horizontalAxisUp, so holding both cancels
        // out.
        player.GetComponent<Rigidbody>().AddForce(Vector3.forward * moveSpeed * Time.deltaTime * horizontalAxisDown);
        player.GetComponent<Rigidbody>().AddForce(-Vector3.right * moveSpeed * Time.deltaTime * verticalAxisUp);
        player.GetComponent<Rigidbody>().AddForce(-Vector3.right * moveSpeed * Time.deltaTime * verticalAxisDown);
    }
}
