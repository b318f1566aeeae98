/*
 * Exercises the town levels' scripts through xUnit tests on the Game harness. Each test builds
 * only the objects a script reads, wires its public fields, advances frames or seconds, and then
 * asserts active flags, PlayerPrefs, Time.timeScale, the loaded level and logged calls. TownTests
 * cover the menus, progress lamps, walking, health and part delivery. TownTripTests cover falling
 * ice, the enemy, the map, the pause menu and the keys. TownGarageTests cover the garage trip, the
 * glove and save, the runaway book, the level countdown and the on-screen controls. Steps inside a
 * test run in order and share state such as time scale and PlayerPrefs, so reordering them changes
 * what later assertions see.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The six-level town adventure and its menus.</summary>
public class TownTests : Game
{
    /// <summary>
    /// Builds n objects named field1 to fieldn and stores each in the script's field of the same
    /// name through Set. The array is returned in order, so index 0 holds field1. active is passed
    /// straight to Obj for every object.
    /// </summary>
    static GameObject[] Numbered(object script, string field, int n, bool active = false) =>
        Enumerable.Range(1, n).Select(i => Set(script, field + i, Obj(field + i, active: active))).ToArray();

    /// <summary>
    /// Six level boxes lie along x, and clicks through the main camera choose which content panel
    /// is shown alongside one ad.
    /// </summary>
    [Fact]
    public void LevelSelect()
    {
        MainCamera("cam", 0, 0, -10);
        var p = Add<pointToLocation>(Obj("menu"));
        p.CamToClose = Obj("CamToClose");
        p.all = Obj("all");
        var ads = Numbered(p, "ad", 15);
        var conts = Numbered(p, "cont", 6);
        // Level i sits at x = 2i - 7, giving boxes at -5, -3, -1, 1, 3 and 5.
        for (int i = 1; i <= 6; i++) Box(Obj("level " + i, i * 2 - 7, 0, 0));
        Frames(1);
        // x = 1 is level 4's box (2·4 - 7 = 1), so only cont4, at index 3, should appear.
        Click(new Vector3(1, 0, -0.5f));
        Assert.Equal(new[] { false, false, false, true, false, false }, conts.Select(c => c.activeSelf));
        // Choosing a level hides both the close-camera object and the all-levels object.
        Assert.False(p.CamToClose.activeSelf || p.all.activeSelf);
        // Exactly one of the fifteen ads is visible after a pick.
        Assert.Single(ads, a => a.activeSelf);
        // x = -3 is level 2 (2·2 - 7 = -3), so cont2 at index 1 turns on, and the ad count stays
        // at one.
        Click(new Vector3(-3, 0, -0.5f));
        Assert.True(conts[1].activeSelf);
        Assert.Single(ads, a => a.activeSelf);
    }

    [Fact]
    public void MenuButtons()
    {
        // Checks that each menu button loads its scene, shows the loading screen, or opens the
        // download page.
        var menu = Add<loadlevel>(Obj("menu"));
        menu.loading = Off("loading");
        menu.startMenu = Obj("start");
        // StartGame is expected to hide this child of the start menu.
        var first = Obj("first", parent: menu.startMenu);
        menu.StartGame();
        Assert.False(first.activeSelf);
        for (int i = 1; i <= 6; i++)
        {
            // Loading is switched off before each call, so the next assertion proves that this
            // particular loadN switched it on.
            menu.loading.SetActive(false);
            // Type.GetMethod(string) finds only public methods, so load1 to load6 must stay public
            // for this call to resolve.
            typeof(loadlevel).GetMethod("load" + i).Invoke(menu, null);
            Assert.True(menu.loading.activeSelf);
            // loadN loads the scene named "level N".
            Assert.Equal("level " + i, Application.loadedLevelName);
        }
        menu.TargetDownload();
        var pre = Add<PreMenuScr>(Obj("pre"));
        pre.StartGame();
        // PreMenuScr.StartGame loads build index 1.
        Assert.Equal(1, Application.loadedLevel);
        pre.TargetDownload();
        // Both TargetDownload calls, one from each menu script, must open the same page, which
        // gives exactly two matching log entries.
        Assert.Equal(2, log.Count(l => l == "OpenURL https://games.vendor.example/targets/"));
    }

    /// <summary>
    /// Builds a fresh startTest with its end screen and lampOn1 to lampOn6. It is called three
    /// times below so that each instance reads PlayerPrefs anew on its first frame.
    /// </summary>
    static (startTest, GameObject[]) Lamps()
    {
        var s = Add<startTest>(Obj("lamps"));
        s.GameEndUI = Off("GameEndUI");
        return (s, Numbered(s, "lampOn", 6));
    }

    [Fact]
    public void ProgressLamps()
    {
        // Only levels 2 and 5 are marked won, so lamps at index 1 and 4 should light.
        PlayerPrefs.SetInt("level2win", 1);
        PlayerPrefs.SetInt("level5win", 1);
        var (some, lamps) = Lamps();
        Frames(1);
        Assert.Equal(new[] { false, true, false, false, true, false }, lamps.Select(l => l.activeSelf));
        Assert.False(some.GameEndUI.activeSelf);
        // Marking the remaining four levels makes all six won for the next instance.
        foreach (int i in new[] { 1, 3, 4, 6 }) PlayerPrefs.SetInt("level" + i + "win", 1);
        var (all, allLamps) = Lamps();
        Frames(1);
        Assert.All(allLamps, l => Assert.True(l.activeSelf));
        Assert.True(all.GameEndUI.activeSelf);
        // The win is reported once as an analytics event, which the harness logs.
        Assert.Contains("CustomEvent We have a winner We have a winner=1", log);
        // Finishing every level stores End = 1.
        Assert.Equal(1, PlayerPrefs.GetInt("End"));
        // With End already set, a third instance keeps the end screen hidden, so the win screen
        // appears only once.
        var (again, _) = Lamps();
        Frames(1);
        Assert.False(again.GameEndUI.activeSelf);
        // RestartMenu loads the scene named "menu" in lower case.
        again.RestartMenu();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void ClickToMove()
    {
        // Checks click-to-move: the run flag, the spawned destination flag, arrival, and ignoring
        // clicks on a wall.
        var s = new TownScene();
        // The wall at x = -3, z = 4 is clicked later on its top, at y = 1.
        Box(Obj("wall", -3, 0.5f, 4));
        Frames(1);
        // A ground click turns on both the Animator's run bool and the mover's running field.
        TownScene.Click(new Vector3(2, 0, 4));
        var run = s.player.GetComponent<Animator>();
        Assert.True(run.GetBool("run") && s.mover.running);
        // A second click leaves one flag clone at the clicked point.
        TownScene.Click(new Vector3(-1, 0, 6));
        var flag = Assert.Single(Host.All("flag_pref(Clone)"));
        Near(new Vector3(-1, 0, 6), flag.transform.position);
        // RunUntil returns true once its condition holds, and here that condition is the run bool
        // clearing on arrival.
        Assert.True(TownScene.RunUntil(() => !run.GetBool("run")));
        Near(new Vector3(-1, 0, 6), s.player.transform.position);
        // A click on the wall's top must not start running or spawn a second flag.
        TownScene.Click(new Vector3(-3, 1, 4));
        Assert.False(run.GetBool("run"));
        // The earlier flag is still the only one.
        Assert.Equal(flag, Assert.Single(Host.All("flag_pref(Clone)")));
        NoErrors();
    }

    [Fact]
    public void Health()
    {
        // Checks heart pickups, the heart row display, and the slow lose sequence at zero health.
        var s = new TownScene();
        var hp = Add<HpSystem>(Obj("hp"));
        hp.player = s.player;
        // All five hearts start visible, so any that are hidden later were hidden by HpSystem.
        var hearts = Numbered(hp, "heart", 5, true);
        Add<AudioSource>(Obj("heartSoundObj"));
        var heart = Add<Heart>(Obj("heart", 3, 0, 3));
        // The pickup gets a size-1 trigger box that sits away from the player until it is moved.
        Box(heart.gameObject, 1, true);
        heart.starsfx = Prefab("stars");
        Frames(1);
        // Touching the player at starting health leaves the pickup in place.
        heart.transform.position = Vector3.zero;
        Frames(1);
        // Unity-style equality makes a destroyed object compare equal to null, so != null means it
        // has not been collected.
        Assert.True(heart != null);
        // At Health 3 the row shows exactly the first three hearts.
        s.mover.Health = 3;
        Frames(2);
        Assert.Equal(new[] { true, true, true, false, false }, hearts.Select(h => h.activeSelf));
        // An ice body placed at the pickup's spot is touched next, and it must not collect the
        // heart.
        Body("ice", 0, 0, 3);
        heart.transform.position = new Vector3(0, 0, 3);
        Frames(1);
        Assert.True(heart != null);
        // Back on the player at Health 3, the pickup is consumed. Health rises to 4, one stars
        // effect spawns and the heart sound plays.
        heart.transform.position = Vector3.zero;
        Frames(2);
        Assert.True(heart == null && s.mover.Health == 4 && Count("stars(Clone)") == 1);
        Assert.True(GameObject.Find("heartSoundObj").GetComponent<AudioSource>().isPlaying);
        // At zero health the hearts vanish within a second, but the lose screen comes later.
        s.mover.Health = 0;
        Seconds(1);
        Assert.False(s.mover.loseUI.activeSelf || hearts.Any(h => h.activeSelf));
        // The lose screen finally appears with saturation at 0.1 or lower and time frozen.
        Assert.True(TownScene.RunUntil(() => s.mover.loseUI.activeSelf));
        Assert.True(s.camera.GetComponent<CameraFilterPack_Color_BrightContrastSaturation>().Saturation <= 0.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DeliverTheParts()
    {
        // Carries the street part from its place to home, and then runs the last-home trigger's
        // win sequence.
        var s = new TownScene();
        // The ice body at x = 5 is moved later to show that ice cannot deliver a part.
        var ice = Body("ice", 5, 0, 0);
        Frames(1);
        Assert.True(s.part.activeSelf);
        // The click lands 0.9 units past the part's place on z, so the walk ends inside its
        // trigger.
        TownScene.Click(s.partPlace + new Vector3(0, 0, 0.9f));
        // Picking up the part shows the part UI, hides the street part and reveals the home
        // trigger.
        Assert.True(TownScene.RunUntil(() => s.partUI.activeSelf));
        Assert.False(s.part.activeSelf);
        Assert.True(s.homeTrigger.activeSelf);
        // Ice entering the home trigger must not deliver the part.
        ice.transform.position = s.homePlace;
        Frames(1);
        Assert.False(s.homePart.activeSelf);
        // Health is set below full before the player delivers.
        s.mover.Health = 4;
        TownScene.Click(s.homePlace - new Vector3(0, 0, 0.9f));
        // Delivery shows the home part, reveals the next street part and its trigger, and hides
        // the part UI.
        Assert.True(TownScene.RunUntil(() => s.homePart.activeSelf));
        Assert.True(s.nextStreetPart.activeSelf && s.nextPartTrigger.activeSelf && !s.partUI.activeSelf);
        // One stars effect comes from pickup and one from delivery.
        Assert.Equal(2, Count("starsfx(Clone)"));
        Assert.Single(Host.All("heart(Clone)"));
        // The shared audio source played the take clip first and the put clip second.
        Assert.Equal(new[] { "take", "put" }, s.sound.GetComponent<AudioSource>().played.Select(c => c.name));

        // The final home trigger at x = 20 finishes the level once the part is delivered.
        var last = Add<LastHomeTrigger>(Obj("last home", 20, 0, 0));
        Box(last.gameObject, 1, true);
        last.homepart = Off("homepart 3");
        last.starsfx = Prefab("stars");
        last.laser = Off("laser");
        last.partUI = s.partUI;
        last.partAllUI = Off("partAllUI");
        last.winUI = Off("winUI");
        last.pauseUI = Obj("pauseUI");
        last.audio = s.sound.GetComponent<AudioSource>();
        // Ice in the last trigger leaves the laser off, so only the player counts.
        ice.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.False(last.laser.activeSelf);
        s.player.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.True(last.laser.activeSelf && last.partAllUI.activeSelf && last.homepart.activeSelf);
        Assert.False(last.winUI.activeSelf);
        Seconds(2);
        // Two seconds after the player arrives, the win screen shows, the pause button hides and
        // time stops.
        Assert.True(last.winUI.activeSelf && !last.pauseUI.activeSelf && Time.timeScale == 0);
        NoErrors();
    }

    [Fact]
    public void DeliverThePartsOnOtherStreets()
    {
        // The player starts at z = -10, outside every trigger box.
        var player = Body("player", 0, 0, -10);
        var stars = Prefab("stars");
        var partUI = Off("partUI");
        // Builds a trigger of type T at x with a size-1 box, the shared stars prefab, the shared
        // part UI and its own audio source, all set by field name. Only the trigger at x = 0
        // starts active.
        T Trigger<T>(float x) where T : MonoBehaviour, new()
        {
            var t = Add<T>(Obj(typeof(T).Name, x, active: x == 0));
            Box(t.gameObject, 1, true);
            Set(t, "starsfx", stars);
            Set(t, "partUI", partUI);
            Set(t, "audio", Audio());
            return t;
        }
        var part = Trigger<mPartTrigger>(0);
        var home = Trigger<mHomeTrigger>(10);
        var last = Trigger<mHomeTriggerLast>(20);
        // The home trigger starts inactive, so its later destruction depends on the part trigger
        // switching homeTrigger on.
        part.homeTrigger = home.gameObject;
        home.homepart = Off("homepart");
        home.streetpart = Off("streetpart");
        last.homepart = Off("homepart 2");
        last.partAllUI = Off("partAllUI");
        last.lasergun = Off("lasergun");
        last.winUI = Off("winUI");
        last.pauseUI = Obj("pauseUI");
        Frames(1);
        // The last trigger is activated by hand before the player reaches it.
        last.gameObject.SetActive(true);
        // The player visits the part at x = 0 and then home at x = 10, with two frames at each
        // stop.
        foreach (var x in new[] { 0, 10 })
        {
            player.transform.position = new Vector3(x, 0, 0);
            Frames(2);
        }
        // Fields of destroyed components stay readable, so home.homepart can still be checked
        // after home is gone.
        Assert.True(part == null && home == null && home.homepart.activeSelf && home.streetpart.activeSelf && !partUI.activeSelf);
        // The part UI is shown again so that the next assertion proves the last trigger hides it.
        partUI.SetActive(true);
        player.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.True(last.homepart.activeSelf && last.partAllUI.activeSelf && last.lasergun.activeSelf && !partUI.activeSelf && !last.winUI.activeSelf);
        // Three stars effects, one from each of the three triggers.
        Assert.Equal(3, Count("stars(Clone)"));
        Seconds(2);
        Assert.True(last.winUI.activeSelf && !last.pauseUI.activeSelf && Time.timeScale == 0);
    }
}

/// <summary>The town's hazards, triggers and garage trip.</summary>
public class TownTripTests : Game
{
    /// <summary>
    /// Makes a falling-ice prefab with a 2.5 trigger box, a kinematic Rigidbody and an IceRay that
    /// places the given shadow.
    /// </summary>
    static GameObject Ice(string name, GameObject shadow)
    {
        var ice = Prefab(name);
        Box(ice, 2.5f, true);
        Add<Rigidbody>(ice).isKinematic = true;
        Add<IceRay>(ice).shadow1 = shadow;
        return ice;
    }

    [Fact]
    public void IceStorm()
    {
        // Checks that falling ice spawns, casts shadows, melts, and lands one hit on the player.
        var s = new TownScene();
        var fall = Add<IceFall>(Obj("ice fall"));
        var shadow = Prefab("shadow");
        fall.ice1 = Ice("ice1", shadow);
        fall.ice2 = Ice("ice2", shadow);
        fall.ice3 = Ice("ice3", shadow);
        // Ten ice clones exist after just over three seconds.
        Seconds(3.02f);
        var ice = new[] { "ice1(Clone)", "ice2(Clone)", "ice3(Clone)" }.SelectMany(Host.All).ToList();
        Assert.Equal(10, ice.Count);
        // One clone must start at height 20 straight above the origin.
        Assert.Contains(ice, i => i.transform.position == new Vector3(0, 20, 0));
        // Spawning is stopped so the count stays at ten. A frame later, each clone has its own
        // shadow.
        fall.enabled = false;
        Frames(1);
        Assert.Equal(10, Count("shadow(Clone)"));
        // Five seconds later all ice and shadows are gone, and health has dropped by one from the
        // starting 5.
        Seconds(5);
        Assert.All(ice, i => Assert.True(i == null));
        Assert.Equal(0, Count("shadow(Clone)"));
        Assert.Equal(4, s.mover.Health);
        NoErrors();
    }

    [Fact]
    public void IceThatDoesNotLandMeltsAfterTenSeconds()
    {
        // The player is moved to y = -300 so that nothing the ice touches is the player.
        new TownScene().player.transform.position = new Vector3(0, -300, 0);
        var ice = Obj("ice", 80, 20, 80);
        Add<IceRay>(ice).shadow1 = Prefab("shadow");
        // The only floor lies 420 units below the ice, so the ice cannot land within the time
        // window.
        Box(Obj("deep floor", 80, -400, 80), 10);
        // Unlanded ice survives 9.9 seconds and is gone, with its shadow, by 10.1 seconds.
        Seconds(9.9f);
        Assert.True(ice != null);
        Seconds(0.2f);
        Assert.True(ice == null && Count("shadow(Clone)") == 0);
    }

    [Fact]
    public void Enemy()
    {
        // Checks that the enemy chases, hits once, hits again after about three seconds, and
        // returns home when the player leaves.
        var s = new TownScene();
        var e = Obj("enemy", 10, 0, 0);
        var agent = Add<NavMeshAgent>(e);
        var walk = Add<Animator>(e);
        var body = Add<CapsuleCollider>(e);
        var en = Add<enemy>(e);
        en.player = s.player;
        // The start point is the enemy's own spawn position.
        en.startpoint = Obj("start", 10, 0, 0);
        en.hitfx = Prefab("hitfx");
        // Two frames in, the enemy walks with its destination on the player at the origin.
        Frames(2);
        Assert.True(walk.GetBool("walk"));
        Near(Vector3.zero, agent.destination);
        // The first hit spawns one hit effect and disables the enemy's capsule collider.
        Assert.True(TownScene.RunUntil(() => s.mover.Health < 5));
        Assert.Equal(1, Count("hitfx(Clone)"));
        Assert.False(body.enabled);
        // Health stays 4 at 2.9 seconds and drops to 3 by 3.1 seconds after the first hit.
        Seconds(2.9f);
        Assert.Equal(4, s.mover.Health);
        Seconds(0.2f);
        Assert.Equal(3, s.mover.Health);
        // With the player 40 units away, the enemy heads back to its start point at x = 10.
        s.player.transform.position = new Vector3(40, 0, 0);
        Frames(2);
        Near(new Vector3(10, 0, 0), agent.destination);
    }

    [Fact]
    public void Map()
    {
        // The player starts at x = 10, outside the size-2 trigger at the origin.
        var player = Body("player", 10, 0, 0);
        var trigger = Obj("map trigger");
        Box(trigger, 2, true);
        var map = Add<MapTrigger>(trigger);
        map.map = Off("map");
        map.paper = new AudioClip();
        map.audio = Audio();
        Frames(1);
        // Entering the trigger opens the map, freezes time and plays the paper clip once.
        player.transform.position = Vector3.zero;
        Frames(1);
        Assert.True(map.map.activeSelf && Time.timeScale == 0);
        Assert.Equal(map.paper, Assert.Single(map.audio.played));
        // OnTriggerExit is sent by hand with the player's collider, and it closes the map and
        // restores time.
        trigger.SendMessage("OnTriggerExit", player.GetComponent<BoxCollider>());
        Assert.False(map.map.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The map is reopened and frozen again so that closemap.Offmap is checked on its own.
        map.map.SetActive(true);
        Time.timeScale = 0;
        Add<closemap>(map.map).Offmap();
        Assert.False(map.map.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PauseMenu()
    {
        var p = Add<pause>(Obj("pause"));
        p.pauseOnButton = Obj("on");
        p.pauseOffButton = Off("off");
        p.pauseUI = Off("pauseUI");
        p.restartUI = Off("restartUI");
        p.homeUI = Off("homeUI");
        p.camoff = Obj("cam");
        // Order used by Shown: on button, off button, pause panel, restart panel, home panel.
        GameObject[] all = { p.pauseOnButton, p.pauseOffButton, p.pauseUI, p.restartUI, p.homeUI };
        bool[] Shown() => all.Select(g => g.activeSelf).ToArray();
        // Pausing swaps the on button for the off button, opens the pause panel and stops time.
        p.StopGame();
        Assert.Equal(new[] { false, true, true, false, false }, Shown());
        Assert.Equal(0, Time.timeScale);
        // RestIco and HomeIco each replace the visible panel with their own.
        p.RestIco();
        Assert.Equal(new[] { false, true, false, true, false }, Shown());
        p.HomeIco();
        Assert.Equal(new[] { false, true, false, false, true }, Shown());
        // ContGame restores the starting buttons and normal time.
        p.ContGame();
        Assert.Equal(new[] { true, false, false, false, false }, Shown());
        Assert.Equal(1, Time.timeScale);
        p.StopGame();
        // Qiut loads "Menu" with a capital M, hides the camera object and resets time to 1.
        p.Qiut();
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.False(p.camoff.activeSelf);
        Assert.Equal(1, Time.timeScale);
        // The level index is set so that Restart can be seen reloading index 4 through the log.
        Application.loadedLevel = 4;
        p.StopGame();
        p.Restart();
        Assert.Equal("LoadLevel 4", log.Last());
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void KeysOpenTheTeleport()
    {
        // The player starts off at z = -10, away from the key triggers at x = 0, 5, 10 and 15.
        var player = Body("player", 0, 0, -10);
        var counter = Add<keyCounter>(Obj("counter"));
        counter.keysUI = Obj("keysUI");
        counter.keysallUI = Off("keysallUI");
        counter.teleportTrigger = Off("teleport");
        var cover = Obj("telecover");
        var keys = Enumerable.Range(0, 4).Select(i =>
        {
            var k = Add<keyTrigger>(Obj("key trigger", i * 5));
            Box(k.gameObject, 1, true);
            k.streetkey = Obj("key", i * 5, 1);
            k.counter = counter.gameObject;
            k.starsfx = Prefab("stars");
            k.KeyUI = Off("keyUI");
            k.audio = Audio();
            return k;
        }).ToList();
        Frames(1);
        // Each visit adds one to keys and shows that key's UI, and the teleport stays off until
        // the last key.
        for (int i = 0; i < 4; i++)
        {
            Assert.False(counter.teleportTrigger.activeSelf);
            player.transform.position = new Vector3(i * 5, 0, 0);
            Frames(1);
            Assert.Equal(i + 1, counter.keys);
            Assert.True(keys[i].KeyUI.activeSelf);
        }
        // One more frame clears every key trigger and every "key" object.
        Frames(1);
        Assert.True(keys.All(k => k == null) && Host.All("key").Length == 0);
        Assert.Equal(4, Count("stars(Clone)"));
        // With four keys, the all-keys UI replaces the key counter UI and the teleport turns on.
        Assert.True(counter.keysallUI.activeSelf && !counter.keysUI.activeSelf && counter.teleportTrigger.activeSelf);
        // Within 30 frames the teleport cover shrinks to zero height or below.
        Frames(30);
        Assert.True(cover.transform.localScale.y <= 0);
    }
}

/// <summary>The garage trip, the glove, the book and the level's controls.</summary>
public class TownGarageTests : Game
{
    [Fact]
    public void ToTheGarageAndBack()
    {
        // Follows the player through the teleport into the garage, opens the door with the yellow
        // box, and takes the out trigger home.
        var s = new TownScene();
        var agent = s.player.GetComponent<NavMeshAgent>();
        var tp = Obj("teleport", 0, 0, 10);
        Box(tp, 1, true);
        var t = Add<teleportTrigger>(tp);
        t.player = s.player;
        t.home = Obj("home");
        t.garage = Off("garage");
        t.cyclone = Off("cyclone");
        t.garcyclone = Off("garcyclone");
        t.teleporttrigger = tp;
        t.teleSound = new AudioClip();
        t.audio = Audio();
        Frames(1);
        // The click stops 0.8 short of the teleport at z = 10, and arrival inside its box starts
        // the cyclone.
        TownScene.Click(new Vector3(0, 0, 9.2f));
        TownScene.RunUntil(() => t.cyclone.activeSelf);
        // During the trip the agent, the mover and the run animation are all off.
        Assert.Equal(new[] { false, false, false }, new[] { agent.enabled, s.mover.enabled, s.player.GetComponent<Animator>().GetBool("run") });
        // The teleport sound plays once after about three seconds.
        Seconds(3.02f);
        Assert.Single(t.audio.played);
        // Near six seconds the garage and its cyclone appear, while the player, home, teleport and
        // first cyclone hide.
        Seconds(3);
        Assert.True(t.garage.activeSelf && t.garcyclone.activeSelf);
        Assert.Equal(new[] { false, false, false, false }, new[] { t.cyclone.activeSelf, s.player.activeSelf, tp.activeSelf, t.home.activeSelf });
        // After four more seconds the player reappears at the garage spawn with walking turned
        // back on.
        Seconds(4);
        Assert.True(s.player.activeSelf && agent.enabled && s.mover.enabled);
        Near(new Vector3(3.51f, -7.36f, 9.79f), s.player.transform.position);
        Seconds(3);
        Assert.False(t.garcyclone.activeSelf);

        var doorClosed = Obj("closed");
        var doorOpened = Off("opened");
        // The out trigger at x = 30 starts inactive and is opened by the yellow box.
        var outTrigger = Obj("out", 30, 0, 0, active: false);
        Box(outTrigger, 1, true);
        var o = Add<garageOutTrigger>(outTrigger);
        o.garage = t.garage;
        o.player = s.player;
        o.home = t.home;
        o.cyclone = Off("out cyclone");
        o.homecyclone = Off("home cyclone");
        o.audio = Audio();
        var yellow = Add<garageYellowBoxTrigger>(Obj("yellow box", 10, 0, 0));
        Box(yellow.gameObject, 1, true);
        yellow.closedDoor = doorClosed;
        yellow.openedDoor = doorOpened;
        yellow.garageouttrigger = outTrigger;
        yellow.firework = Off("firework");
        yellow.garagefirework = Obj("garage firework");
        yellow.keysallUI = Obj("keysallUI");
        yellow.audio = Audio();
        Frames(1);
        // The yellow box is consumed, swaps the doors, enables the out trigger and shows the
        // firework.
        s.player.transform.position = new Vector3(10, 0, 0);
        Frames(1);
        Assert.True(yellow == null && doorOpened.activeSelf && !doorClosed.activeSelf && outTrigger.activeSelf);
        // GameObject.Find sees only active objects, so null here means those objects were hidden.
        Assert.True(GameObject.Find("firework") != null && GameObject.Find("garage firework") == null && GameObject.Find("keysallUI") == null);
        // Entering the out trigger starts its cyclone and turns off walking.
        s.player.transform.position = new Vector3(30, 0, 0);
        Frames(1);
        Assert.True(o.cyclone.activeSelf && !agent.enabled && !s.mover.enabled);
        // Five seconds later home is back, the garage and out trigger are hidden, and the player
        // is away.
        Seconds(5);
        Assert.True(o.homecyclone.activeSelf && t.home.activeSelf && !t.garage.activeSelf && !outTrigger.activeSelf && !s.player.activeSelf);
        // After three more seconds the player returns at the home spawn, the same point the save
        // script uses.
        Seconds(3);
        Assert.True(s.player.activeSelf && agent.enabled && s.mover.enabled);
        Near(new Vector3(18.5f, -13.12f, 21.2f), s.player.transform.position);
        // The out trigger played three sounds over the trip home.
        Assert.Equal(3, o.audio.played.Count);
    }

    [Fact]
    public void GarageDoorsAndEffects()
    {
        // Walking is disabled up front so the test can see the garage scripts switch it back on.
        var player = Body("player", 0, 0, -10);
        Add<NavMeshAgent>(player).enabled = false;
        Add<MoveToClickPoint>(player).enabled = false;
        var g = Add<garage_trigger1>(Obj("garage trigger"));
        Box(g.gameObject, 1, true);
        g.closedDoor = Obj("closed");
        g.openedDoor = Off("opened");
        g.garageouttrigger = Off("out");
        var garage = Obj("garage");
        Add<house>(Obj("house")).garage = garage;
        var sound = Add<garageSound>(Obj("garage sound"));
        Add<AudioSource>(sound.gameObject);
        var fx = Add<destroyfx>(Obj("fx"));
        var cyclone = Add<homeCyclone>(Obj("cyclone"));
        var position = Add<setPlayerPosition>(Obj("set position"));
        position.player = player;
        position.cyclone = Obj("cyclone 1");
        position.home = Obj("home");
        position.teleporttrigger = Obj("teleport");
        var position2 = Add<setplayerposition2>(Off("set position 2"));
        position2.player = player;
        position2.cyclone = Obj("cyclone 2");
        position2.home = Obj("home 2");
        Frames(1);
        // After one frame the house hides the garage, and setPlayerPosition hides the player, home
        // and teleport.
        Assert.False(garage.activeSelf || player.activeSelf || position.home.activeSelf || position.teleporttrigger.activeSelf);
        // The second positioning script starts inactive and runs only once switched on here.
        position2.gameObject.SetActive(true);
        // By three seconds the fx object has destroyed itself, the cyclone remains, and home 2 is
        // hidden.
        Seconds(3);
        Assert.True(fx == null && cyclone != null && !position2.home.activeSelf);
        // A second later the player returns at the garage spawn with walking on, and the garage
        // sound has played once.
        Seconds(1.02f);
        Assert.True(player.activeSelf && player.GetComponent<NavMeshAgent>().enabled && player.GetComponent<MoveToClickPoint>().enabled);
        Near(new Vector3(3.51f, -7.36f, 9.79f), player.transform.position);
        Assert.Single(sound.GetComponent<AudioSource>().played);
        // The home cyclone is gone after another second, and both positioning cyclones hide by two
        // more.
        Seconds(1);
        Assert.True(cyclone == null);
        Seconds(2);
        Assert.False(position.cyclone.activeSelf || position2.cyclone.activeSelf);
        // With the garage scripts done, the player walks into the garage trigger, which swaps the
        // doors and opens the out trigger.
        player.transform.position = Vector3.zero;
        Frames(2);
        Assert.True(g == null && g.openedDoor.activeSelf && !g.closedDoor.activeSelf && g.garageouttrigger.activeSelf);
    }

    [Fact]
    public void GloveAndSave()
    {
        // The player starts outside the glove box trigger at the origin.
        var player = Body("player", 0, 0, -10);
        var glove = Add<gloveBoxTrigger>(Obj("glove box"));
        Box(glove.gameObject, 1, true);
        glove.box = Add<Animation>(Obj("box"));
        glove.glove = Obj("glove");
        glove.book = Off("book");
        glove.firework = Obj("firework");
        glove.gloveUI = Off("gloveUI");
        glove.audio = Audio();
        Frames(1);
        // Entering plays the box's take animation at once, but the save key is only written two
        // seconds later.
        player.transform.position = Vector3.zero;
        Frames(1);
        Assert.Equal("C4D Animation Take", glove.box.played);
        Assert.False(PlayerPrefs.HasKey("glovesave"));
        Seconds(2);
        Assert.Equal(1, PlayerPrefs.GetInt("glovesave"));
        // After the delay the trigger is gone, the book and glove UI show, and the glove and
        // firework hide.
        Assert.True(glove == null && glove.book.activeSelf && glove.gloveUI.activeSelf && !glove.glove.activeSelf && !glove.firework.activeSelf);

        // save reads the player's NavMeshAgent, so one is added before save is activated.
        Add<NavMeshAgent>(player);
        var save = Add<save>(Off("save"));
        save.player = player;
        // save must turn on the first list of fields and turn off the second.
        var shown = new[] { "dooropen", "firework" }.Select(f => Set(save, f, Off(f))).ToList();
        var hidden = new[] { "roof", "telecover", "keyandtriggers", "garagetrigger", "doorclosed", "garagefirework", "teleportTrigger" }
            .Select(f => Set(save, f, Obj(f))).ToList();
        // save runs only once activated, and on its first frame it places the player at the home
        // spawn.
        save.gameObject.SetActive(true);
        Frames(1);
        Near(new Vector3(18.5f, -13.12f, 21.2f), player.transform.position);
        Assert.True(shown.All(o => o.activeSelf) && hidden.All(o => !o.activeSelf));
        // resetGloveSave sets glovesave back to 0 on its first frame.
        Add<resetGloveSave>(Obj("reset"));
        Frames(1);
        Assert.Equal(0, PlayerPrefs.GetInt("glovesave"));
    }

    /// <summary>
    /// Builds the runaway book at z = 20 with a speed-10 agent, three waypoints along z = 20 and a
    /// last point at z = 40. Its time limit is given as timeleft.
    /// </summary>
    static book Book(TownScene s, float timeleft)
    {
        var b = Add<book>(Obj("book", 0, 0, 20));
        var agent = Add<NavMeshAgent>(b.gameObject);
        agent.speed = 10;
        // The trigger box is raised 1.5 units so it rises above the ground at the book's position.
        Box(b.gameObject, 1, true).center = new Vector3(0, 1.5f, 0);
        b.wapoints = new[] { Obj("w0", 0, 0, 20), Obj("w1", 20, 0, 20), Obj("w2", -20, 0, 20) };
        b.lastpoint = Obj("last", 0, 0, 40);
        b.teleportTrigger = Off("teleport");
        b.lasttrigger = Off("last trigger");
        b.startsfx = Prefab("stars");
        b.audio = Audio();
        b.camera = s.camera;
        // The grayscale filter starts disabled, so the game-over check can see the book enable it.
        Add<CameraFilterPack_Color_GrayScale>(s.camera).enabled = false;
        b.gameOverUI = Off("gameOverUI");
        b.pauseButtonUI = Obj("pause button");
        b.timeleft = timeleft;
        return b;
    }

    [Fact]
    public void RunawayBook()
    {
        var s = new TownScene();
        // A five-second limit makes the book give up and run for the last point.
        var b = Book(s, 5);
        var agent = b.GetComponent<NavMeshAgent>();
        Frames(1);
        // The first target is w1 or w2, never w0 where the book already stands.
        Assert.Contains(b.currentPoint, b.wapoints.Skip(1));
        var first = b.currentPoint;
        // The book moves on to another waypoint during the chase.
        Assert.True(TownScene.RunUntil(() => b.currentPoint != first || b.index != 1 && b.index != 2));
        Seconds(4);
        // Once time runs out, the agent's destination is the last point.
        Near(b.lastpoint.transform.position, agent.destination);
        Assert.False(b.gameOverUI.activeSelf);
        Seconds(3);
        // Three seconds later the game-over screen shows, the pause button hides and grayscale
        // turns on.
        Assert.True(b.gameOverUI.activeSelf && !b.pauseButtonUI.activeSelf && s.camera.GetComponent<CameraFilterPack_Color_GrayScale>().enabled);
        // A book entering the last-waypoint trigger at x = 50 drops the player's health to 0.
        var last = Add<lastWayPointTrigger>(Obj("last waypoint", 50));
        Box(last.gameObject, 1, true);
        last.player = s.player;
        var book = Body("book", 50, 0, 5);
        Frames(1);
        book.transform.position = new Vector3(50, 0, 0);
        Frames(1);
        Assert.Equal(0, s.mover.Health);
    }

    [Fact]
    public void CatchingTheBook()
    {
        var s = new TownScene();
        // A 60-second limit leaves time for the player to catch the book.
        var b = Book(s, 60);
        Frames(1);
        // The click lands one unit in front of the book, which starts at z = 20.
        TownScene.Click(new Vector3(0, 0, 19));
        Assert.True(TownScene.RunUntil(() => b == null));
        // The caught book opens the teleport and the last trigger, spawns one stars effect and
        // plays one clip.
        Assert.True(b.teleportTrigger.activeSelf && b.lasttrigger.activeSelf);
        Assert.Equal(1, Count("stars(Clone)"));
        Assert.Single(b.audio.played);
    }

    [Fact]
    public void StopsAndFootprints()
    {
        var s = new TownScene();
        // The block at z = 6 sits between the player and the click at z = 10.
        var block = Add<blockTrigger>(Obj("block", 0, 0, 6));
        Box(block.gameObject, 1, true);
        block.player = s.player;
        var steps = Add<footsteps>(Obj("feet", 10, 0.5f, 10));
        steps.footptep = Prefab("print");
        Frames(1);
        TownScene.Click(new Vector3(0, 0, 10));
        // The harness logs "stop" when the agent is halted, which clears its path and leaves the
        // player between z 4 and 6.
        Assert.True(TownScene.RunUntil(() => log.Contains("stop")));
        Assert.False(s.player.GetComponent<NavMeshAgent>().hasPath);
        Assert.InRange(s.player.transform.position.z, 4, 6);
        var before = Count("print(Clone)");
        // Over just over one second, six or seven new prints appear, the first one at the feet's x
        // and z with y = 0.1.
        Seconds(1.02f);
        var prints = Host.All("print(Clone)");
        Assert.InRange(prints.Length - before, 6, 7);
        Near(new Vector3(10, 0.1f, 10), prints[0].transform.position);
    }

    [Fact]
    public void LevelStart()
    {
        var count = Add<startCountDown>(Obj("count"));
        count.counterUI = Obj("counter");
        var text = Add<Text>(count.counterUI);
        count.UIpause = Off("pause button");
        var arrows = Add<removeCursor>(Obj("arrows"));
        arrows.UIpausebutton = count.UIpause;
        var shown = new[] { "up", "down", "left", "right" }.Select(f => Set(arrows, f, Obj(f))).ToList();
        // Time is frozen before the countdown so the timescale script can be seen restoring it.
        Time.timeScale = 0;
        var scale = Add<timescale>(Obj("timescale"));
        var seen = new System.Collections.Generic.List<string>();
        // The loop records each new counter text while the countdown object exists, which yields
        // only distinct values in order.
        for (int i = 0; i < 200; i++) { Host.Step(); if (count != null && seen.LastOrDefault() != text.text) seen.Add(text.text); }
        // The counter shows 3, 2, 1 and 0, then time returns to 1 and the timescale object hides
        // itself.
        Assert.Equal(new[] { "3", "2", "1", "0" }, seen);
        Assert.Equal(1, Time.timeScale);
        Assert.False(scale.gameObject.activeSelf);
        // The pause button and arrow controls stay hidden at zero until the countdown object is
        // gone.
        Assert.False(count.UIpause.activeSelf || shown.Any(a => a.activeSelf));
        Seconds(0.2f);
        // About 0.2 seconds later the countdown is destroyed, the pause button and arrows show,
        // and the counter hides.
        Assert.True(count == null && count.UIpause.activeSelf && !count.counterUI.activeSelf);
        Assert.True(shown.All(a => a.activeSelf));
    }

    [Fact]
    public void OnScreenControls()
    {
        var player = Obj("player");
        var body = Add<Rigidbody>(player);
        var ramp = Add<launchRampTrigger>(Obj("controller"));
        ramp.player = player;
        // With moveSpeed 500, ten held frames bring the body to about 2 units per second.
        ramp.moveSpeed = 500;
        var buttons = new MonoBehaviour[] { Add<up>(Obj("up")), Add<down>(Obj("down")), Add<left>(Obj("left")), Add<right>(Obj("right")) };
        // Expected push per button: up pushes left, down pushes right, left pushes back, right
        // pushes forward.
        Vector3[] pushes = { Vector3.left, Vector3.right, -Vector3.forward, Vector3.forward };
        foreach (var b in buttons) Set(b, "controller", ramp.gameObject);
        Frames(1);
        for (int i = 0; i < 4; i++)
        {
            // Each button is measured from rest.
            body.velocity = Vector3.zero;
            ((UnityEngine.EventSystems.IPointerDownHandler)buttons[i]).OnPointerDown(null);
            // After 11 held frames the velocity is within 0.05 of twice the expected push.
            Frames(11);
            Near(pushes[i] * 2, body.velocity, 0.05f);
            ((UnityEngine.EventSystems.IPointerUpHandler)buttons[i]).OnPointerUp(null);
            // After release the velocity stops changing, so the push only applies while the button
            // is held.
            Frames(1);
            var v = body.velocity;
            Frames(5);
            Assert.Equal(v, body.velocity);
        }
        var forward = Add<goForward>(Obj("forward"));
        // goForward with up set drives axisV to 1 while pressed and back to 0 on release.
        forward.up = true;
        forward.OnPointerDown(null);
        Assert.Equal(1, forward.axisV);
        forward.OnPointerUp(null);
        Assert.Equal(0, forward.axisV);
        var wasd = Add<UICont>(Obj("wasd"));
        // Holding the mouse 30 pixels from the top at x = 70 sets only axisV to 1.
        Host.mousePosition = new Vector3(70, Screen.height - 30);
        Host.Mouse(0, true);
        Frames(1);
        Assert.Equal(1, wasd.axisV);
        // At (110, height - 70) the same control reports axisH 1 and axisV 0.
        Host.mousePosition = new Vector3(110, Screen.height - 70);
        Frames(1);
        Assert.True(wasd.axisH == 1 && wasd.axisV == 0);
        // Releasing the mouse returns axisH to 0.
        Host.Mouse(0, false);
        Frames(1);
        Assert.Equal(0, wasd.axisH);
    }
}
