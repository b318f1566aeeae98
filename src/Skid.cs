/*
 * Plays a skid particle effect when the yaw turn rate changes sharply, keeping the last three Y
 * headings and comparing the latest turn with the one before.
 */
using UnityEngine;

public class Skid : MonoBehaviour {
			public ParticleSystem left, right;
			private int _index;
			public float skidThreshold = 3f;
			private float [] _latestHeading = new float[3];
	void Start () {
	
	}
	
	void Update () {

					var difference = 0f;
					_latestHeading[_index] = transform.rotation.eulerAngles.y;

					Debug.DrawRay(transform.position, -transform.forward);
					// Post-increment tests the old index; once it reaches 2 it stays 2, so slot 2
					// is overwritten and the window shifts each frame. Headings 10, 12 and 20 give
					// 8 - 2 = 6, which is above the default threshold of 3.
					if (_index++ == 2){
                _index = 2;
                difference = Mathf.DeltaAngle(_latestHeading[1], _latestHeading[2]) - Mathf.DeltaAngle(_latestHeading[0], _latestHeading[1]);
                Debug.Log(difference);
                _latestHeading[0] = _latestHeading[1];
                _latestHeading[1] = _latestHeading[2];
        }

        // Neither effect restarts while either one is still playing.
        if (difference > skidThreshold && !left.isPlaying && !right.isPlaying ) {
                left.Stop();
                left.Clear();
                left.Simulate(0);
                left.Play();
                Debug.Log(difference + " right");
        }
        if (difference < -skidThreshold && !left.isPlaying && !right.isPlaying ) {
                right.Stop();
                right.Clear();
                right.Simulate(0);
                right.Play();
                Debug.Log(difference + " left");
        }
	}
}
