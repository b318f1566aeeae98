using UnityEngine;

/// <summary>
/// Keeps the mirror demo's points: a target hit earns mirrorGen.mirrorCount points, and each shot
/// costs a third of that (ArcReactorDemo4_GunController).
/// </summary>
public class ArcReactorDemo4_Manager : MonoBehaviour {

	public int points;
	public ArcReactorDemo4_MirrorGen mirrorGen;

	public void TargetHit(){
		points+=mirrorGen.mirrorCount;
	}
}
