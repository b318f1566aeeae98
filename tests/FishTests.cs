/*
 * Checks the AR fish hunt scripts by layering scenes. Gaze puts the AR camera at the origin
 * looking along +z, with the radial bar and a backdrop; Hilight adds HilightScript and the named
 * objects it works with; BubbleGun adds the shooter, the bubble prefab and a fish in the gaze.
 * Tests then steer the gaze with Look, advance time, and assert on highlights, parents, activity,
 * scores and sprites. The bar reads about half full after 0.5 s, and the dwells here run 1.1 s.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The AR fish hunt: the AR camera gazes through the screen's centre.</summary>
public class FishTests : Game
{
    /// <summary>
    /// Set by Gaze and Hilight; every test that uses them calls one of those first, so they always
    /// refer to that test's scene.
    /// </summary>
    GameObject cam;
    RadialProgressBar_script bar;
    HilightScript hl;

    /// <summary>The AR camera at the origin looking along z, the radial bar, and a backdrop so
    /// that the gaze always rests on something.</summary>
    void Gaze(float backdrop = 30)
    {
        // Tagged MainCamera so that Camera.main, which Look and Click use, resolves to this
        // camera.
        cam = MainCamera("ARCamera", 0, 0, 0);
        var ui = Obj("RadialProgressBarUI");
        Add<Image>(ui);
        bar = Add<RadialProgressBar_script>(ui);
        // The box is 40 wide and centred at backdrop + 20, so its near face sits at z = backdrop:
        // 30 by default and 200 in BubbleWithoutAFish.
        Box(Obj("backdrop", 0, 0, backdrop + 20), 40);
    }

    void Hilight(float backdrop = 30)
    {
        Gaze(backdrop);
        // These objects exist only by name; later asserts reach monsterwithvedro and BubbleGunIco
        // through GameObject.Find. ImageTarget at y = -5 is the height near which the fixed bucket
        // copy is expected.
        Obj("monsterwithvedro");
        Add<Image>(Obj("BubbleGunIco"));
        Obj("ImageTarget", 0, -5, 0);
        hl = Add<HilightScript>(cam);
        hl.BubbleGun = Obj("BUBBLE_GUN");
        hl.Gun1 = Obj("gun 1");
        hl.Gun2 = Obj("gun 2");
        hl.Note_GUN = Obj("GUN_NOTES");
        hl.NoteStan = Obj("NoteStan");
        hl.MenuButton = Obj("menu");
        hl.ArcadeButton = Obj("arcade");
        // Both text holders start inactive.
        Add<Text>(hl.lastSeconds = Off("seconds"));
        Add<Text>(hl.Score = Off("score"));
        hl.BuubleGunImage_left = new Sprite();
        hl.BuubleGunImage_right = new Sprite();
        hl.BuubleGunImage_clear = new Sprite();
    }

    /// <summary>
    /// Builds a gaze target: a unit box, a renderer with materials own and own2, a child renderer
    /// with child, and a controller whose highlight material is glow. The asserts expect glow to be
    /// put first on the object's own renderer and last on the child's.
    /// </summary>
    static InteractableObjectController Pickup(string name, float x, float z = 5, bool active = true)
    {
        var go = Obj(name, x, 0, z, active: active);
        Box(go);
        Add<MeshRenderer>(go).materials = new[] { new Material { name = "own" }, new Material { name = "own2" } };
        Add<MeshRenderer>(Obj("part", x, 0, z, go)).materials = new[] { new Material { name = "child" } };
        var ioc = Add<InteractableObjectController>(go);
        ioc.highlightMaterial = new Material { name = "glow" };
        return ioc;
    }

    static string Mats(GameObject go) => string.Join(",", go.GetComponent<Renderer>().materials.Select(m => m.name));

    [Fact]
    public void GazeAndDwell()
    {
        Hilight();
        // The bucket sits at (0, 0, 5), straight in the gaze; the enemy at (3, 0, 5) is outside
        // it.
        var bucket = Pickup("butsket", 0).gameObject;
        var enemy = Obj("objectEnemy", 3, 0, 5);
        var copy = Prefab("butsket");
        Add<InteractableObjectController>(copy);
        Host.Resource("butsket", copy);
        Frames(1);
        Assert.Equal("glow,own,own2", Mats(bucket));
        Assert.Equal("child,glow", Mats(bucket.transform.GetChild(0).gameObject));
        Seconds(0.5f);
        // Half a second into the dwell the bar is about half full.
        Assert.InRange(bar.GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        bucket.transform.position = new Vector3(10, 0, 5);
        Frames(1);
        // One frame out of the gaze must strip glow from both renderers and empty the bar.
        Assert.Equal("own,own2", Mats(bucket));
        Assert.Equal("child", Mats(bucket.transform.GetChild(0).gameObject));
        Assert.Equal(0, bar.GetComponent<Image>().fillAmount);
        bucket.transform.position = new Vector3(0, 0, 5);
        Seconds(1.1f);
        // A full dwell reparents the bucket under the enemy. monsterwithvedro still exists at that
        // point and is expected to be gone two seconds later.
        Assert.Equal(enemy.transform, bucket.transform.parent);
        Assert.True(GameObject.Find("monsterwithvedro") != null);
        Seconds(2);
        Assert.True(GameObject.Find("monsterwithvedro") == null);
        Look(bucket);
        Seconds(1.1f);
        // A second dwell must leave exactly one object named butsket, with no controller, at
        // ImageTarget's height plus a small offset. Both gun objects must also be turned on.
        var fixedCopy = Assert.Single(Host.All("butsket"));
        Assert.Null(fixedCopy.GetComponent<InteractableObjectController>());
        Near(new Vector3(-0.2175f, -5 + 0.1412f, 0.1962f), fixedCopy.transform.position);
        Assert.True(hl.Gun1.activeSelf && hl.Gun2.activeSelf);

        var half1 = Pickup("BubleGun_1", -3).gameObject;
        var half2 = Pickup("BubleGun_2", 3).gameObject;
        var icon = GameObject.Find("BubbleGunIco").GetComponent<Image>();
        // Picking the right half first shows the left-half sprite. The second half then destroys
        // the icon and turns the bubble gun on.
        Look(half2);
        Seconds(1.1f);
        Assert.True(half2 == null);
        Assert.Equal(hl.BuubleGunImage_left, icon.sprite);
        Look(half1);
        Seconds(1.1f);
        Assert.True(half1 == null && icon == null && hl.BubbleGun.activeSelf);
        // A pickup with a name not used by the steps above must dwell through without any script
        // throwing.
        Look(Pickup("shell", 0).gameObject);
        Seconds(1.1f);
        NoErrors();
    }

    [Fact]
    public void ArcadeRound()
    {
        Hilight();
        var points = Obj("FishWaypoints");
        // Four waypoints, at x = 0, 3, 6 and 9.
        for (int i = 0; i < 4; i++) Obj("point", i * 3, 0, 10, points);
        var old = Obj("old fish", tag: "fish");
        var fish = Prefab("FishController");
        Add<NavMeshAgent>(fish);
        Add<SphereCollider>(fish);
        Add<FishMoveConroller>(fish);
        Host.Resource("FishController", fish);
        Frames(1);
        // Arcade must spawn fish clones at once, one of them at the last waypoint, x = 9. After
        // one frame the old fish and the icon are gone, the menus are hidden and five clones stand
        // at scale 50.
        hl.Arcade();
        Assert.Contains(Host.All("FishController(Clone)"), f => f.transform.position.x == 9);
        // Made after Arcade, so it exists only during the round; the round's end is expected to
        // destroy it.
        var bubble = Obj("bubble", tag: "bubble");
        Frames(1);
        Assert.True(old == null && GameObject.Find("BubbleGunIco") == null && hl.BubbleGun.activeSelf);
        Assert.False(hl.MenuButton.activeSelf || hl.ArcadeButton.activeSelf);
        var spawned = Host.All("FishController(Clone)");
        Assert.Equal(5, spawned.Length);
        Assert.All(spawned, f => Assert.Equal(50, f.transform.localScale.x));
        Seconds(1);
        // The round counts down from 60. It reads 59 after one second and 0 after 59 more seconds
        // at 0.1 s steps, with the gun still on. One second later the count is -1, the gun is off
        // and the menus return; calling Arcade again restarts the count at 59.
        Assert.Equal("59", hl.lastSeconds.GetComponent<Text>().text);
        Host.Run(59, 0.1f);
        Assert.Equal("0", hl.lastSeconds.GetComponent<Text>().text);
        Assert.True(hl.BubbleGun.activeSelf && bubble != null);
        Seconds(1);
        Assert.Equal(-1, hl.lastSecondsCount);
        Assert.True(!hl.BubbleGun.activeSelf && hl.MenuButton.activeSelf && hl.ArcadeButton.activeSelf && bubble == null);
        hl.Arcade();
        Seconds(1);
        Assert.Equal("59", hl.lastSeconds.GetComponent<Text>().text);
        NoErrors();
    }

    /// <summary>The bubble gun on BUBBLE_GUN, the bubble prefab, a fish in the gaze and the bucket.</summary>
    GameObject BubbleGun(float backdrop = 30)
    {
        Hilight(backdrop);
        Add<AudioSource>(hl.BubbleGun);
        Add<ShootBubbles>(hl.BubbleGun);
        Add<Animator>(Obj("b_gun_anigun_animation"));
        Obj("BubbleStartPos", 0, -1, 2);
        var bubble = Prefab("BubbleSphere");
        bubble.tag = "bubble";
        // A scale of 0.05 with a trigger radius of 10 gives the bubble a world radius of 0.5.
        bubble.transform.localScale = Vector3.one * 0.05f;
        var c = Add<SphereCollider>(bubble);
        c.isTrigger = true;
        c.radius = 10;
        Add<Rigidbody>(bubble);
        Add<flyBubbles>(bubble);
        Host.Resource("BubbleSphere", bubble);
        var fish = Obj("FishController", 0, 0, 8);
        Box(fish);
        Add<NavMeshAgent>(fish);
        Add<Rigidbody>(fish).isKinematic = true;
        Add<FightFishScript>(fish);
        var fishy = Obj("FishAnimator", 0, 0, 8, fish);
        Add<Animator>(fishy);
        // The fish's shooting script starts disabled; a catch is expected to enable it.
        Add<jumpAndFireFish>(fishy).enabled = false;
        Obj("Root fish");
        Obj("FishPosition", 5, 0, 5);
        // A caught fish is expected to end up parented under bucket 3.
        Add<InteractableObjectController>(Obj("bucket 3", 5, 0, 5.3f));
        Frames(1);
        // The gun is switched on only after one frame has run with the rest of the scene in place.
        hl.BubbleGun.SetActive(true);
        return fish;
    }

    [Fact]
    public void BubbleGunCatchesAFish()
    {
        var fish = BubbleGun();
        Frames(1);
        var bubble = GameObject.Find("BubbleSphere(Clone)");
        var gun = GameObject.Find("b_gun_anigun_animation").GetComponent<Animator>();
        // The gun plays gun_animation while the bubble loads. At 4.9 s the bubble's scale is near
        // its full 0.05, and by 5.1 s the gun reports BubbleGunAnimStop; the click comes after
        // that.
        Assert.Equal("gun_animation", gun.state);
        Seconds(4.9f);
        Assert.InRange(bubble.transform.localScale.x, 0.048f, 0.05f);
        Seconds(0.2f);
        Assert.Equal("BubbleGunAnimStop", gun.state);
        Click();
        Assert.True(TownScene.RunUntil(() => bubble == null));
        // A catch moves the fish under bucket 3, removes its agent and rigidbody, and starts the
        // fight. The note gun and NoteStan then appear, while the bubble gun, its animator and
        // bucket 3's controller go away.
        Assert.Equal(GameObject.Find("bucket 3").transform, fish.transform.parent);
        Assert.Null(fish.GetComponent<NavMeshAgent>());
        Assert.Null(fish.GetComponent<Rigidbody>());
        Assert.True(GameObject.Find("FishAnimator").GetComponent<jumpAndFireFish>().enabled);
        Assert.True(fish.GetComponent<FightFishScript>().StartFight);
        Assert.True(hl.Note_GUN.activeSelf && hl.NoteStan.activeSelf && !hl.BubbleGun.activeSelf);
        Assert.Null(GameObject.Find("bucket 3").GetComponent<InteractableObjectController>());
        Assert.True(gun == null);
    }

    [Fact]
    public void BubbleWithoutAFish()
    {
        // With the backdrop at z = 200, a missed bubble has nothing nearby to hit.
        BubbleGun(200);
        // Unlike the previous test, a count is set here. A hit is then expected to raise hl.score
        // and remove the fish rather than catch it.
        hl.lastSecondsCount = 30;
        Seconds(5.2f);
        var fish = GameObject.Find("FishController");
        // Moved out of the bubble's line. The unused bubble must survive 5.9 s and be gone by 6.1
        // s.
        fish.transform.position = new Vector3(10, 0, 20);
        Click();
        var bubble = GameObject.Find("BubbleSphere(Clone)");
        Seconds(5.9f);
        Assert.True(bubble != null);
        Seconds(0.2f);
        Assert.True(bubble == null);

        // Placed at the height of BubbleStartPos, 3 units ahead of it.
        fish.transform.position = new Vector3(0, -1, 5);
        Seconds(5.2f);
        Click();
        Assert.True(TownScene.RunUntil(() => hl.score == 1));
        Assert.True(fish == null && Host.All("FishController").Length == 0);
    }

    [Fact]
    public void FishWander()
    {
        var points = Obj("points");
        for (int i = 0; i < 4; i++) Obj("point", i * 10, 0, 10, points);
        var wanderers = new MonoBehaviour[] { Add<FishMoveConroller>(Obj("fish")), Add<MoveEnemy>(Obj("enemy")) };
        foreach (var w in wanderers)
        {
            Add<NavMeshAgent>(w.gameObject).speed = 20;
            // Set writes the public field wayPoints by reflection.
            Set(w, "wayPoints", points);
        }
        var seen = wanderers.Select(_ => new System.Collections.Generic.HashSet<float>()).ToArray();
        for (int i = 0; i < 1000; i++)
        {
            Host.Step();
            // _target is read by reflection on each step. Over 1000 steps at speed 20, each
            // wanderer must target all four waypoint x values, 0, 10, 20 and 30, and no others.
            for (int k = 0; k < wanderers.Length; k++) seen[k].Add(((Vector3)wanderers[k].GetType().GetField("_target").GetValue(wanderers[k])).x);
        }
        Assert.All(seen, s => Assert.Equal(new float[] { 0, 10, 20, 30 }, s.OrderBy(x => x)));

        // Three waypoints tagged waypoints, at x = -10, 0 and 10.
        for (int i = 0; i < 3; i++) Obj("wp", i * 10 - 10, 0, 20, tag: "waypoints");
        var fm = Add<fishMove>(Obj("fish 2"));
        Add<NavMeshAgent>(fm.gameObject);
        fm.anim = Add<Animator>(fm.gameObject);
        var speeds = new[] { Add<NavMeshAgent>(Obj("fast")), Add<NavMeshAgent>(Obj("movie")) };
        Add<CHANGE_MOVE_FISH>(speeds[0].gameObject);
        Add<Change_Speed_movie>(speeds[1].gameObject);
        Seconds(2.9f);
        Assert.Empty(fm.anim.triggers);
        // At 2.9 s nothing has changed yet. By 5.1 s fishMove has fired fly once, and both speed
        // scripts have raised speed to 8 and angular speed to 200.
        Assert.All(speeds, a => Assert.Equal(3.5f, a.speed));
        Seconds(2.2f);
        Assert.Equal(new[] { "fly" }, fm.anim.triggers);
        Assert.All(speeds, a => Assert.True(a.speed == 8 && a.angularSpeed == 200));
        // Disabled, so Unity runs none of its updates; only the clone name and getFish = true are
        // present.
        var caught = Add<flyBubbles>(Obj("BubbleSphere(Clone)"));
        caught.enabled = false;
        caught.getFish = true;
        var slowAt = new float[2];
        var visited = new System.Collections.Generic.HashSet<GameObject>();
        for (int i = 1; i <= 750; i++)
        {
            Host.Step();
            visited.Add(fm.currentwayPoint);
            // i starts at 1, so a recorded time is never 0, the value that means not yet slowed; a
            // time is the step count times 0.02 s. An agent that never slows keeps 0 and fails the
            // 4.9 to 14.1 s range.
            for (int k = 0; k < 2; k++) if (slowAt[k] == 0 && speeds[k].speed == 2 && speeds[k].angularSpeed == 120) slowAt[k] = i * 0.02f;
        }
        Assert.All(slowAt, t => Assert.InRange(t, 4.9f, 14.1f));
        Assert.True(visited.Count > 1);
        Assert.Single(fm.anim.triggers);
    }

    static NoteStanScript Stan()
    {
        var stan = Add<NoteStanScript>(Obj("NoteStan"));
        Add<Image>(stan.gameObject);
        // Eleven sprites named -5 to 5. Shown returns the sprite name, so it matches the score
        // displayed.
        stan.mass = Enumerable.Range(-5, 11).Select(i => new Sprite { name = i.ToString() }).ToArray();
        stan.restartButton = Off("restart");
        stan.loseUI = Off("loseUI");
        stan.winUI = Off("winUI");
        return stan;
    }

    static string Shown(NoteStanScript stan) => stan.GetComponent<Image>().sprite.name;

    [Fact]
    public void FishFight()
    {
        Gaze();
        var stan = Stan();
        var root = Obj("Root fish", 0, 0, 10);
        var fish = Obj("FishController", 0, 0, 10, root);
        var fight = Add<FightFishScript>(fish);
        fight.StartFight = true;
        var fishy = Obj("FishAnimator", 0, 0, 10, fish);
        Box(fishy);
        Add<Rigidbody>(fishy).isKinematic = true;
        var anim = Add<Animator>(fishy);
        var shooter = Add<jumpAndFireFish>(fishy);
        shooter.stan = stan.gameObject;
        shooter.audio = Audio();
        var kluch = Prefab("kluch");
        kluch.tag = "kluchAmmo";
        Add<MeshRenderer>(kluch);
        Add<bullet>(kluch);
        Box(kluch, 0.2f, true);
        Add<Rigidbody>(kluch).isKinematic = true;
        shooter.bullet = kluch;
        // The Camera box at z = 1 carries CameraHit, which receives the fish's shots.
        var face = Obj("Camera", 0, 0, 1);
        Box(face, 1, true);
        Add<CameraHit>(face).stan = stan.gameObject;
        Frames(2);
        // Two frames give two flybool triggers, and both root and fish turn to face the camera
        // along -z.
        Assert.Equal(new[] { "flybool", "flybool" }, anim.triggers);
        Near(-Vector3.forward, root.transform.forward);
        Near(-Vector3.forward, fish.transform.forward);
        var note = Body("nota", 0, 0, 5);
        note.tag = "notaAmmo";
        note.GetComponent<BoxCollider>().isTrigger = true;
        // Created away from the fish, then moved onto its box at z = 10; the overlap is expected
        // to score 1.
        note.transform.position = new Vector3(0, 0, 10);
        Frames(1);
        Assert.Equal(1, stan.Score);
        Assert.Equal("1", Shown(stan));
        // The first shot appears by 6 s, with one sound. Half a second later it lies between z = 4
        // and 6, on its way from the fish toward the Camera box, and the score then drops to 0.
        Seconds(6);
        var shot = Assert.Single(Host.All("kluch(Clone)"));
        Assert.Single(shooter.audio.played);
        Seconds(0.5f);
        Assert.InRange(shot.transform.position.z, 4, 6);
        Assert.True(TownScene.RunUntil(() => stan.Score == 0));
        var fishNote = Body("fish note", 0, 0, 10);
        // nota_fish_fly on a body at the fish costs another point, and the body is then destroyed.
        Add<nota_fish_fly>(fishNote);
        Assert.True(TownScene.RunUntil(() => stan.Score == -1));
        Assert.True(TownScene.RunUntil(() => fishNote == null));
        Assert.Equal("-1", Shown(stan));

        var up = Add<AudioSource>(Obj("sound_splash_fish_up"));
        var down = Add<AudioSource>(Obj("sound_splash_fish_down"));
        var sound = Add<fish_sound>(Obj("sounds", parent: fish));
        // The two splash sources exist only by name, and one frame passes before the calls.
        Frames(1);
        sound.Sound_Fish_Up();
        sound.Sound_Fish_Down();
        sound.SetShoot();
        Assert.True(up.isPlaying && down.isPlaying && fight.Shoot);
        NoErrors();
    }

    [Fact]
    public void ScoreLimits()
    {
        // There is no Gaze call here; the score display needs no camera.
        var stan = Stan();
        var grey = Add<CameraFilterPack_Color_GrayScale>(Obj("camera"));
        var again = Add<restart>(Obj("restarter"));
        again.stan = stan.gameObject;
        again.camera = grey.gameObject;
        again.restButton = stan.restartButton;
        // At -5 the lose UI and restart button show and time stops. Restart shows 0, turns the
        // grey filter off and sets the time scale back to 1. At 5 the win UI shows and time stops
        // again.
        stan.Score = -5;
        stan.SetImageOnScore();
        Assert.Equal("-5", Shown(stan));
        Assert.True(stan.loseUI.activeSelf && stan.restartButton.activeSelf && !stan.winUI.activeSelf && Time.timeScale == 0);
        again.Restart();
        Assert.Equal("0", Shown(stan));
        Assert.True(!grey.enabled && !stan.restartButton.activeSelf && Time.timeScale == 1);
        stan.Score = 5;
        stan.SetImageOnScore();
        Assert.Equal("5", Shown(stan));
        Assert.True(stan.winUI.activeSelf && Time.timeScale == 0);
    }

    [Fact]
    public void NoteGun()
    {
        Gaze();
        var stan = Stan();
        Box(Obj("FishAnimator", 0, 0, 8));
        var gun = Add<GUN_notes_Shoot_script>(Obj("GUN_NOTES"));
        Add<AudioSource>(gun.gameObject);
        var note = Prefab("note");
        Add<MeshRenderer>(note);
        Add<SphereCollider>(note);
        Add<Rigidbody>(note).isKinematic = true;
        Add<note_shoot>(note);
        gun.nota = note;
        gun.start_pos = Obj("start", 0, -1, 1);
        var move = Add<Animator>(Obj("m_gunmove"));
        Frames(1);
        // The first click fires a note and plays move. A second click without reloading fires
        // nothing, and after AmmoLoaded a third click fires again while the first note is still in
        // flight.
        Click();
        Assert.Equal("move", move.state);
        Assert.Single(Host.All("note(Clone)"));
        Click();
        Assert.Single(Host.All("note(Clone)"));
        Add<ammo_script_notes>(Obj("loader")).AmmoLoaded();
        Click();
        Assert.Equal(2, Count("note(Clone)"));
        Assert.True(TownScene.RunUntil(() => Count("note(Clone)") == 0));
        // Both notes must hit the FishAnimator box at z = 8, scoring 2 with one sound each.
        // AmmoFlag stays false until about 3 s later.
        Assert.Equal(2, stan.Score);
        Assert.Equal(2, gun.GetComponent<AudioSource>().played.Count);
        Assert.False(gun.AmmoFlag);
        Seconds(3);
        Assert.True(gun.AmmoFlag);

        // Turned off so the note gun takes no part in the click below.
        gun.gameObject.SetActive(false);
        Host.Resource("nota_prefab", Prefab("nota_prefab"));
        Box(Add<NewBehaviourScript>(Obj("clicker", 0, 0, 3)).gameObject);
        Add<shoot_script_mass>(Obj("mass"));
        // The click is projected from (0, 0, 2.5), the near face of the clicker's unit box at z =
        // 3.
        Click(new Vector3(0, 0, 2.5f));
        Assert.Contains("Down", log);
        Assert.All(Host.All("nota_prefab(Clone)"), n => Assert.Equal(Vector3.zero, n.transform.position));
        Assert.Equal(2, Count("nota_prefab(Clone)"));
        NoErrors();
    }

    [Fact]
    public void ScriptedPickups()
    {
        Gaze();
        var sounds = Add<AudioSource>(cam);
        var ray = Add<raycasting>(cam);
        ray.RadialProgressBarUI = bar.gameObject;
        var bucket = Pickup("bucket", 0).gameObject;
        var head = Pickup("bucketOnHead", 3, active: false).gameObject;
        var gun1 = Pickup("gun 1", -3, active: false).gameObject;
        var gun2 = Pickup("gun 2", 0, 10, false).gameObject;
        (ray.bucket, ray.bucketOnHead, ray.Gun1, ray.Gun2) = (bucket, head, gun1, gun2);
        var take = Add<AudioSource>(bucket);
        var bucketGo = Add<bucketGo>(bucket);
        (bucketGo.RadialProgressBarUI, bucketGo.monsterUI, bucketGo.bucketonhead) = (bar.gameObject, Off("monsterUI"), head);
        var headGo = Add<bucketHeadGo>(head);
        (headGo.RadialProgressBarUI, headGo.Gun1, headGo.Gun2, headGo.cam) = (bar.gameObject, gun1, gun2, cam);
        headGo.bucket3 = Off("bucket 3");
        headGo.bubleGunGreyUI = Off("grey gun");
        var b3 = Add<bucket3Go>(headGo.bucket3);
        (b3.RadialProgressBarUI, b3.Gun1, b3.Gun2, b3.cam) = (bar.gameObject, gun1, gun2, sounds);
        var icon = Add<Image>(b3.gunico = Obj("icon"));
        (b3.BuubleGunImage_left, b3.BuubleGunImage_right, b3.BuubleGunImage_clear) = (new Sprite(), new Sprite(), new Sprite());
        b3.BubbleGun = Off("BubbleGun");
        Frames(1);
        // raycasting highlights the bucket and starts the bar on the first frame.
        Assert.True(bucket.GetComponent<InteractableObjectController>()._hl && bar.Work);
        Seconds(1.1f);
        // A dwell turns on bucketOnHead and monsterUI and hides the bucket's renderer. 3.5 s later
        // the take sound has played once, and the bucket and monsterUI are destroyed.
        Assert.True(head.activeSelf && bucketGo.monsterUI.activeSelf && !bucket.GetComponent<MeshRenderer>().enabled);
        Seconds(3.5f);
        Assert.Single(take.played);
        Assert.True(bucket == null && bucketGo.monsterUI == null);
        Look(head);
        Seconds(1.1f);
        Assert.True(head == null && gun1.activeSelf && gun2.activeSelf && headGo.bucket3.activeSelf && headGo.bubleGunGreyUI.activeSelf);
        Look(gun1);
        Seconds(0.5f);
        // Half a dwell on gun1, then a 20-degree yaw moves the gaze off it, which must drop its
        // highlight.
        cam.transform.rotation = Quaternion.Euler(0, 20, 0);
        Frames(1);
        Assert.False(gun1.GetComponent<InteractableObjectController>()._hl);
        Look(gun2);
        Seconds(1.1f);
        // Picking gun2 first shows the left sprite. gun1 then clears the icon and turns the bubble
        // gun on; 3 s later the icon and both guns are destroyed, and the camera's source has
        // played three sounds.
        Assert.True(gun1.activeSelf && !gun2.activeSelf && icon.sprite == b3.BuubleGunImage_left);
        Look(gun1);
        Seconds(1.1f);
        Assert.True(!gun1.activeSelf && icon.sprite == b3.BuubleGunImage_clear && b3.BubbleGun.activeSelf);
        Seconds(3);
        Assert.True(icon == null && gun1 == null && gun2 == null);
        Assert.Equal(3, sounds.played.Count);

        // bucket 2 at x = 20 is outside the gaze. getbucket alone must turn its highlight on, and
        // clearing getbucket must turn it off.
        var finder = Add<findBucket>(Obj("finder"));
        (finder.RadialProgressBarUI, finder.bucket, finder.getbucket) = (bar.gameObject, Pickup("bucket 2", 20).gameObject, true);
        Frames(1);
        Assert.True(finder.bucket.GetComponent<InteractableObjectController>()._hl);
        finder.getbucket = false;
        Frames(1);
        Assert.False(finder.bucket.GetComponent<InteractableObjectController>()._hl);
        Host.Resource("podarok_sound", Prefab("podarok_sound"));
        var gift = Add<ParticlePodarok_scr>(Obj("gift", 1, 2, 3));
        Frames(1);
        // The gift spawns podarok_sound at its own position and is destroyed within two seconds.
        Near(new Vector3(1, 2, 3), Assert.Single(Host.All("podarok_sound(Clone)")).transform.position);
        Seconds(2);
        Assert.True(gift == null);
        NoErrors();
    }
}
