using UnityEngine;

/// <summary>
/// EN:Simple demo to shoot by ArcReactor.
/// RU:Простой демо-скрипт, поражающий мишени молниями.
/// </summary>
public class ArcReactorDemoGunController : MonoBehaviour {

	/// <summary>
	/// EN:Array of the launchers(for selection).
	/// RU:Массив запускателей(для выбора).
	/// </summary>
	public ArcReactor_Launcher[] launchers;

	/// <summary>
	/// EN:Selected launcher index.
	/// RU:Индекс выбранного запускателя.
	/// </summary>
	public int selectedLauncher;

	/// <summary>
	/// EN:Timer counter.
	/// RU:Временной счётчик.
	/// </summary>
	private float recharge=0;
	
	/// <summary>
	/// EN:Timer period.
	/// RU:Периуд срабатывания таймера.
	/// </summary>
	public float rechargeRate=1;

	void Update () {
		// The clamp lets the countdown land exactly on 0, so the equality check can fire.
		recharge=Mathf.Clamp(recharge-Time.deltaTime,0,1000);
		if(recharge==0){
			launchers[selectedLauncher].LaunchRay();
			// With rechargeRate 1 there is one shot per second; selectedLauncher must index into
			// launchers.
			recharge=rechargeRate;
		}
	}
}
