// A small working replacement for the Arc Reactor lightning asset, written from its callers in
// the ArcReactorDemo* scripts. Nothing is drawn: launchers cast their ray and tell the object hit,
// arcs count their playback time, and a trail keeps one arc made from its prefab.
using UnityEngine;

public class ArcReactorHitInfo
{
    public RaycastHit raycastHit;
}

public class ArcReactorHitInfo2D
{
    public RaycastHit2D raycastHit;
}

public class ArcReactor_Launcher : MonoBehaviour
{
    /// <summary>Casts a ray along the launcher's facing; the object hit gets ArcReactorTouch.</summary>
    public void LaunchRay()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit))
            hit.collider.gameObject.SendMessage("ArcReactorTouch", new ArcReactorHitInfo { raycastHit = hit });
    }
}

public class ArcReactor_Launcher2D : MonoBehaviour
{
    /// <summary>Casts a 2D ray along the launcher's right (its facing in the xy plane); the object
    /// hit gets ArcReactorHit.</summary>
    public void LaunchRay()
    {
        RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right);
        if (hit.collider != null)
            hit.collider.gameObject.SendMessage("ArcReactorHit", new ArcReactorHitInfo2D { raycastHit = hit });
    }
}

public class ArcReactor_Arc : MonoBehaviour
{
    public enum ArcsPlaybackType { loop, once }

    public ArcsPlaybackType playbackType;
    public float lifetime = 1;
    public float elapsedTime;
    public bool playBackward;
    /// <summary>Where each arc of this object ends.</summary>
    public Transform[] endPoints;

    public Vector3 GetArcEndPosition(int arcIndex) => endPoints[arcIndex].position;

    /// <summary>Counts elapsedTime (backward when playBackward); in once mode the arc ends when it
    /// has played its lifetime through, in loop mode it starts over.</summary>
    void Update()
    {
        elapsedTime += playBackward ? -Time.deltaTime : Time.deltaTime;
        bool through = playBackward ? elapsedTime <= 0 : elapsedTime >= lifetime;
        if (!through) return;
        if (playbackType == ArcsPlaybackType.once) Destroy(gameObject);
        else elapsedTime = playBackward ? lifetime : 0;
    }
}

public class ArcReactor_Trail : MonoBehaviour
{
    public GameObject arcPrefab;
    ArcReactor_Arc arc;

    void Update()
    {
        if (arc == null && arcPrefab != null)
        {
            arc = Instantiate(arcPrefab, transform.position, transform.rotation).GetComponent<ArcReactor_Arc>();
            arc.transform.parent = transform;
        }
    }

    /// <summary>Hands out the arc this trail holds and lets go of it (null when it holds none);
    /// unless keepParented, the arc leaves the trail's transform too.</summary>
    public ArcReactor_Arc DetachRay(bool keepParented)
    {
        ArcReactor_Arc held = arc;
        arc = null;
        if (held != null && !keepParented) held.transform.parent = null;
        return held;
    }
}
