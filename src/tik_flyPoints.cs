using UnityEngine;

public class tik_flyPoints : MonoBehaviour {

    public GameObject flyPoints;
    
    public float Speed = 15;
    public float StopStart = 3f;

    private Vector3 _goal;
    private bool move;
    public Transform startPosition;
    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (this.move == false)
        {

            // Int Range excludes the maximum, so the pick is from indices 0 to childCount-1.
            int randPointIndex = UnityEngine.Random.Range(0, flyPoints.transform.childCount);
            _goal = flyPoints.transform.GetChild(randPointIndex).transform.position;
            this.move = true;
        }
        


        // A zero vector is treated as "no goal", so a fly point at the world origin is never
        // looked at.
        if (_goal != Vector3.zero)
        {
            transform.LookAt(_goal);
        }




        // Same easing as tik_Script. Speed 15, StopStart 3 and distance 1.5 give Lerp(1.5, 15,
        // 0.5) = 8.25 units per second.
        float distanceToGoal = (transform.position - _goal).magnitude;
        transform.position = Vector3.MoveTowards(transform.position, _goal,
               distanceToGoal > StopStart ? Speed * Time.deltaTime : Mathf.Lerp(Speed * 0.1f, Speed, distanceToGoal / StopStart) * Time.deltaTime
                );

        // if moved close enough to its target, seek a new target
        if ((transform.position - _goal).sqrMagnitude < 0.05f)
        {
            // A new random point is chosen on the next frame.
            this.move = false;
        }
    }
}
