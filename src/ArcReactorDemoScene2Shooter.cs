using UnityEngine;

/// <summary>
/// EN:Script that shoots lightning AT THE ARCS by Arc Reactor.
/// RU:Скрипт, который запускает молнии прямо НА дуги, используя Arc Reactor.
/// </summary>
public class ArcReactorDemoScene2Shooter : MonoBehaviour {

	/// <summary>
	/// EN:Arc initiator link.
	/// RU:Линк на инициатор дуги.
	/// </summary>
	public ArcReactor_Arc aLetter;

	/// <summary>
	/// EN:Lightning emitter link.
	/// RU:Линк на мпускатель молний.
	/// </summary>
	public ArcReactor_Launcher aLauncher;

	/// <summary>
	/// EN:Timer counter.
	/// RU:Временной счётчик.
	/// </summary>
	public float timer=0;
	
	/// <summary>
	/// EN:Timer period.
	/// RU:Периуд срабатывания таймера.
	/// </summary>
	public float period=1f;

	void Start () {
	
	}

	/// <summary>
	/// Aims at the arc end every frame, even when no shot is fired.
	/// </summary>
	void Update () {
		aLauncher.transform.LookAt(aLetter.GetArcEndPosition(0));
		timer-=Time.deltaTime;
		if(timer<=0){
			// Adding the period rather than resetting keeps the average rate: with period 1, a
			// timer at -0.02 becomes 0.98.
			timer=timer+period;
			aLauncher.LaunchRay();
		}
	}
}
