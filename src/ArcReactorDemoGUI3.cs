using UnityEngine;

/// <summary>
/// EN:Script that counts FPS.
/// RU:Скрипт, считающий FPS.
/// </summary>
public class ArcReactorDemoGUI3 : MonoBehaviour {

	private float accum   = 0; // FPS accumulated over the interval
    private int   frames  = 0; // Frames drawn over the interval
    private float timeleft;    // Left time for current interval
    private float fps;
    
    /// <summary>
    /// EN:How often the number is recalculated.
    /// RU:Периодичность обновления счётчика.
    /// </summary>
	public float updateInterval = 1;

	void Start () { 
		timeleft = updateInterval;    
	}

	void Update () {
        timeleft -= Time.deltaTime;
        // Time.deltaTime is scaled, so dividing timeScale by it gives the real frame rate. Sixty
        // frames of 1/60 s add up to 3600, and 3600 over 60 frames is 60.
        accum    += Time.timeScale/Time.deltaTime;
        ++frames;
        
        // The interval is measured in scaled time.
        if( timeleft <= 0.0 )
        {
            fps = accum/frames;
            timeleft = updateInterval;
            accum = 0f;
            frames = 0;
        }
	}

	void OnGUI () {
		GUI.Label(new Rect(10, 10, 100, 20), "FPS: " + fps.ToString("F0"));
	}
}
