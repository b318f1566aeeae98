/*
 * Spins the object every frame at a random speed about one of three axes, both chosen once in
 * Start.
 */
using UnityEngine;

public class crackerRot : MonoBehaviour
{
    public float speed;
    public float vect;

    void Start()
    {
        // The int overload of Random.Range excludes its maximum, so speed is a whole number from
        // 40 to 79 and vect is 1, 2 or 3.
        speed = UnityEngine.Random.Range(40, 80);
        vect = UnityEngine.Random.Range(1, 4);
    }

    void Update()
    {
        if(vect == 1)
        {
            transform.Rotate(-Vector3.up, speed * Time.deltaTime);

        }
        if(vect == 2)
        {
            transform.Rotate(-Vector3.right, speed * Time.deltaTime);
        }
        // -Vector3.left equals Vector3.right, so case 3 spins the opposite way from case 2 on the
        // same axis.
        if(vect == 3)
        {
            transform.Rotate(-Vector3.left, speed * Time.deltaTime);
        }

    }
}
