using UnityEngine;

/// <summary>
/// The mirror demo's mirrors: how many there are sets the points a hit earns and a shot costs.
/// </summary>
public class ArcReactorDemo4_MirrorGen : MonoBehaviour {

	public int mirrorCount;
}
