// The start: the host's part for one level of the town adventure. It builds the objects that
// the level's scene holds for its first delivery, clicks on the floor by the part and then by
// home, runs frames until the part is home, and prints the log and what changed.
using System;
using UnityEngine;
using UnityEngine.AI;

public class TownScene
{
    public GameObject player, camera, part, partUI, homeTrigger, homePart, nextStreetPart, nextPartTrigger, sound;
    public MoveToClickPoint mover;
    /// <summary>Clicks land on the floor beside these, on the camera's side, so that the ray
    /// misses the trigger boxes and the player's body still reaches into them.</summary>
    public readonly Vector3 partPlace = new Vector3(5, 0, 0), homePlace = new Vector3(5, 0, 8);

    static GameObject Thing(string name, Vector3 at, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.position = at;
        go.SetActive(active);
        return go;
    }

    static T Trigger<T>(GameObject go) where T : MonoBehaviour, new()
    {
        var box = go.AddComponent<BoxCollider>();
        box.isTrigger = true;
        box.size = new Vector3(1, 2, 1);
        box.center = new Vector3(0, 1, 0);
        return go.AddComponent<T>();
    }

    public TownScene()
    {
        camera = Thing("Main Camera", new Vector3(5, 20, 4));
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(90, 0, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFilterPack_Color_BrightContrastSaturation>();

        var floor = Thing("floor", new Vector3(0, -0.5f, 0));
        floor.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);
        floor.isStatic = true;

        player = Thing("player", Vector3.zero);
        player.tag = "Player";
        player.AddComponent<NavMeshAgent>();
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>().isKinematic = true;
        player.AddComponent<CapsuleCollider>().center = new Vector3(0, 1, 0);
        mover = player.AddComponent<MoveToClickPoint>();
        mover.Camera = camera.GetComponent<Camera>();
        mover.flag = Host.Prefab(new GameObject("flag_pref"));
        mover.loseUI = Thing("loseUI", Vector3.zero, false);

        sound = Thing("sound", Vector3.zero);
        sound.AddComponent<AudioSource>();
        var stars = Host.Prefab(new GameObject("starsfx"));
        partUI = Thing("partUI", Vector3.zero, false);
        part = Thing("part", partPlace);
        homePart = Thing("homepart", homePlace + Vector3.up, false);
        nextStreetPart = Thing("streetpart 2", new Vector3(-5, 0, 0), false);
        nextPartTrigger = Thing("part trigger 2", new Vector3(-5, 0, 0), false);
        homeTrigger = Thing("home trigger", homePlace, false);

        var pick = Trigger<PartTrigger>(Thing("part trigger", partPlace));
        pick.part = part;
        pick.homeTrigger = homeTrigger;
        pick.starsfx = stars;
        pick.partUI = partUI;
        pick.take = new AudioClip { name = "take" };
        pick.audio = sound.GetComponent<AudioSource>();

        var home = Trigger<HomeTrigger>(homeTrigger);
        home.streetpart = nextStreetPart;
        home.homepart = homePart;
        home.PartTrigger = nextPartTrigger;
        home.heart = Host.Prefab(new GameObject("heart"));
        home.starsfx = stars;
        home.partUI = partUI;
        home.put = new AudioClip { name = "put" };
        home.audio = sound.GetComponent<AudioSource>();
    }

    /// <summary>Clicks on the world point (a frame with the button down, then one with it up).</summary>
    public static void Click(Vector3 world)
    {
        Host.mousePosition = Camera.main.WorldToScreenPoint(world);
        Host.Mouse(0, true);
        Host.Step();
        Host.Mouse(0, false);
        Host.Step();
    }

    /// <summary>Runs frames until the condition holds, ten seconds at most.</summary>
    public static bool RunUntil(Func<bool> done)
    {
        for (int i = 0; i < 500 && !done(); i++) Host.Step();
        return done();
    }
}

public static class Program
{
    public static int Main()
    {
        Host.Reset();
        var scene = new TownScene();
        Host.Step();

        Console.WriteLine("-- click on the floor by the part");
        TownScene.Click(scene.partPlace + new Vector3(0, 0, 0.9f));
        bool picked = TownScene.RunUntil(() => scene.partUI.activeSelf);
        Console.WriteLine($"part picked up: {picked}; part shown: {scene.part.activeSelf}; part UI shown: {scene.partUI.activeSelf}; home trigger armed: {scene.homeTrigger.activeSelf}");

        Console.WriteLine("-- click on the floor by home");
        TownScene.Click(scene.homePlace - new Vector3(0, 0, 0.9f));
        bool home = TownScene.RunUntil(() => scene.homePart.activeSelf);
        Console.WriteLine($"part home: {home}; part UI shown: {scene.partUI.activeSelf}; next street part shown: {scene.nextStreetPart.activeSelf}; next part trigger shown: {scene.nextPartTrigger.activeSelf}");
        Console.WriteLine($"player at {scene.player.transform.position}, running: {scene.player.GetComponent<Animator>().GetBool("run")}; sounds played: {scene.sound.GetComponent<AudioSource>().played.Count}");
        return picked && home ? 0 : 1;
    }
}
