/*
 * Moves the object around the children of movePoints in order, looping back to the first, and
 * slows down when close to each point.
 */
using UnityEngine;

public class tik_invisibleScript : MonoBehaviour {

    public GameObject movePoints;
    public float Speed = 7f;
    public float StopStart = 2f;

    private Vector3 _goal;
    private bool move;
    /// <summary>
    /// Starts at 0, so with several points the first goal is index 1; with 4 points the order is 1,
    /// 2, 3, 0, 1 and so on.
    /// </summary>
    private int lastIndex;

    public Transform startPosition;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

        if (this.move == false)
        {

            if (lastIndex < movePoints.transform.childCount - 1)
            {
                lastIndex = lastIndex + 1;
            }
            else
            {
                lastIndex = 0;
            }

            _goal = movePoints.transform.GetChild(lastIndex).transform.position;
            this.move = true;
        }



        // A goal of exactly the world origin skips LookAt, so such a point is approached without
        // turning.
        if (_goal != Vector3.zero)
        {
            transform.LookAt(_goal);
        }




        float distanceToGoal = (transform.position - _goal).magnitude;
        transform.position = Vector3.MoveTowards(transform.position, _goal,
               distanceToGoal > StopStart ? Speed * Time.deltaTime : Mathf.Lerp(Speed * 0.1f, Speed, distanceToGoal / StopStart) * Time.deltaTime
                );

        // if moved close enough to its target, seek a new target
        if ((transform.position - _goal).sqrMagnitude < 0.05f)
        {
            // Within about 0.22 units (squared 0.05), the next point is chosen on the following
            // frame.
            this.move = false;
        }
    }
}
