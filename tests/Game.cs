/*
 * Base class for the tests. Its constructor resets Host and collects every logged message. Static
 * helpers build objects, colliders and cameras, advance time in frames or seconds, and feed keys
 * and the mouse through Host. All helpers act on Host's one scene, so parallel test runs are
 * turned off for the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on an empty scene, with the game's log collected ("!" marks an
/// exception that a script threw).</summary>
public abstract class Game
{
    /// <summary>
    /// Filled by the log handler; Touches, the Contains checks and NoErrors read it.
    /// </summary>
    protected readonly List<string> log = new List<string>();

    protected Game()
    {
        Host.Reset();
        // Exception messages get a leading "!" for NoErrors. Other messages are kept as written,
        // such as the hit points the touch targets log.
        Application.logMessageReceived += (m, s, t) => log.Add(t == LogType.Exception ? "!" + m : m);
    }

    protected static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true, string tag = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        // transform.position is world space, so a child still lands at the given world
        // coordinates.
        go.transform.position = new Vector3(x, y, z);
        if (tag != null) go.tag = tag;
        // The active flag is applied last. Components added to an inactive object stay idle until
        // it is set active.
        go.SetActive(active);
        return go;
    }

    protected static GameObject Off(string name) => Obj(name, active: false);
    protected static GameObject Prefab(string name) => Host.Prefab(new GameObject(name));
    protected static T Add<T>(GameObject go) where T : Component, new() => go.AddComponent<T>();
    protected static AudioSource Audio(string name = "audio") => Add<AudioSource>(Obj(name));

    protected static BoxCollider Box(GameObject go, float size = 1, bool trigger = false)
    {
        var b = Add<BoxCollider>(go);
        b.size = Vector3.one * size;
        b.isTrigger = trigger;
        return b;
    }

    /// <summary>A body that touches without being pushed.</summary>
    protected static GameObject Body(string name, float x = 0, float y = 0, float z = 0, float size = 1)
    {
        var go = Obj(name, x, y, z);
        Box(go, size);
        Add<Rigidbody>(go).isKinematic = true;
        return go;
    }

    protected static GameObject MainCamera(string name, float x, float y, float z, float pitch = 0, float yaw = 0)
    {
        var go = Obj(name, x, y, z, tag: "MainCamera");
        // Pitch turns about x and yaw about y; with both at zero the camera looks along +z.
        go.transform.rotation = Quaternion.Euler(pitch, yaw, 0);
        Add<Camera>(go);
        return go;
    }

    protected static T Set<T>(object script, string field, T value)
    {
        // Type.GetField(string) finds only public fields. A wrong name returns null, and the call
        // then throws a NullReferenceException.
        script.GetType().GetField(field).SetValue(script, value);
        return value;
    }

    protected static void Frames(int n) { for (int i = 0; i < n; i++) Host.Step(); }
    /// <summary>
    /// Runs s seconds at Host's default step; the FPS check in ArcTests expects 50 steps per
    /// second.
    /// </summary>
    protected static void Seconds(float s) => Host.Run(s);

    /// <summary>A click: one frame with the button down, then one with it up.</summary>
    protected static void Click(Vector3? world = null)
    {
        // The point is projected through the main camera; without one, mousePosition is left
        // unchanged here.
        if (world != null) Host.mousePosition = Camera.main.WorldToScreenPoint(world.Value);
        Host.Mouse(0, true);
        Host.Step();
        Host.Mouse(0, false);
        Host.Step();
    }

    /// <summary>Turns the main camera, and with it the gaze, toward the object.</summary>
    protected static void Look(GameObject at) { Camera.main.transform.LookAt(at.transform); Frames(1); }

    /// <summary>
    /// Uses the same two-frame pattern as Click, so a script sees the key go down and come up on
    /// separate frames.
    /// </summary>
    protected static void Press(KeyCode key) { Host.Key(key, true); Host.Step(); Host.Key(key, false); Host.Step(); }

    protected static int Count(string name) => Host.All(name).Length;

    /// <summary>
    /// Compares by distance, within 0.001 by default, and names both vectors on failure.
    /// </summary>
    protected static void Near(Vector3 expected, Vector3 actual, float within = 1e-3f) =>
        Assert.True(Vector3.Distance(expected, actual) < within, $"expected {expected}, got {actual}");

    protected void NoErrors() => Assert.DoesNotContain(log, l => l.StartsWith("!"));
}
