/*
 * Runs the lab scene through its gaze-driven stages. Lab builds one shared scene: the camera with
 * HilightScriptS2, two catapults, the creature tik with its form children and scripts, two
 * platforms, the lever, the bulb, a catapult and a projectile prefab. It stores the pieces in
 * fields that the tests then read. Every test except Glow calls Lab first, because those fields
 * are only filled there. Each test then looks, clicks, waits or calls animation-event methods
 * directly, and asserts on fields and components.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The lab level: HilightScriptS2 on the AR camera steers by gaze; animation events are
/// the host's calls.</summary>
public class LabTests : Game
{
    HilightScriptS2 hl;
    RadialProgressBar_script bar;
    GameObject tik, item, board, platform1, platform2, richag, bulb, start;
    tik_Script creature;
    smeshivanie mix;
    moveCatapult left, right;

    /// <summary>
    /// Builds a gaze target with an optional tag: an object with a box collider and an
    /// InteractableObjectController. The lever, the bulb, the tubes and the ingredients are all
    /// made this way.
    /// </summary>
    static GameObject Target(string name, float x, float y, float z, string tag = null)
    {
        var go = Obj(name, x, y, z, tag: tag);
        Box(go);
        Add<InteractableObjectController>(go);
        return go;
    }

    /// <summary>
    /// Builds one catapult button at (x, 0, 5) and its arm. The arm gets two materials, and
    /// materialIndex 1 names the second slot. right follows the sign of x, so -3 builds the left
    /// catapult and 3 the right one.
    /// </summary>
    moveCatapult Catapult(string button, float x)
    {
        Box(Obj(button, x, 0, 5));
        var c = Add<moveCatapult>(Obj("arm " + button));
        Add<MeshRenderer>(c.gameObject).materials = new[] { new Material(), new Material() };
        (c.catapult, c.MechD, c.MechU, c.materialIndex, c.right) = (Obj("catapult " + button), Obj("down gear"), Obj("up gear"), 1, x > 0);
        c.glowingMaterial = new Material();
        return c;
    }

    void Lab()
    {
        // HilightScriptS2 is added to this camera at the end of Lab, so gaze and clicks start from
        // the origin.
        var cam = MainCamera("ARCamera", 0, 0, 0);
        var sound = Add<AudioSource>(cam);
        var ui = Obj("RadialProgressBarUI");
        Add<Image>(ui);
        bar = Add<RadialProgressBar_script>(ui);
        Box(Obj("backdrop", 0, 0, 60), 40);
        var imageTarget = Obj("ImageTarget", 0, -10, 0);
        // start marks the mixing position; Forms moves tik back here before each projectile.
        start = Obj("tik_smeshivaniePosition", 0, 0, 10);
        (left, right) = (Catapult("buttonLeft", -3), Catapult("buttonRight", 3));

        tik = Obj("tik_object", 20);
        Box(tik, 0.5f);
        Add<Rigidbody>(tik);
        // These are the five form children. Form() reports which of them are active, and mix later
        // finds four of them by these exact names.
        foreach (var form in new[] { "tik_test_1", "flyTik", "halkTik", "invisibleTik", "madTik" }) Obj(form, 20, parent: tik);
        creature = Add<tik_Script>(tik);
        (creature.createPosition, creature.loshka) = (Obj("spoon", 20).transform, Obj("loshka", 20).transform);
        (creature.tpTik, creature.tpLoshka, creature.tpSmeshivanie) = (Obj("tp tik"), Obj("tp loshka"), Obj("tp mix"));
        foreach (var tp in new[] { creature.tpTik, creature.tpLoshka, creature.tpSmeshivanie }) Add<ParticleSystem>(tp);
        creature.wayPoints = Obj("way");
        // Twelve waypoints run along y 5 at x 20 to 31; TheCreaturesWay checks tik against child 4
        // and child 11.
        for (int i = 0; i < 12; i++) Obj("point", 20 + i, 5, 0, creature.wayPoints);
        creature.StopStart = 0.5f;
        var fly = Add<tik_flyPoints>(tik);
        fly.flyPoints = Obj("fly points");
        var hide = Add<tik_invisibleScript>(tik);
        hide.movePoints = Obj("hide points");
        for (int i = 0; i < 3; i++) { Obj("fly", 30 + i * 5, 0, 10, fly.flyPoints); Obj("hide", -30, i * 5, 10, hide.movePoints); }
        // The chained assignment runs right to left. It adds tik_halkScript and tik_rotateScript
        // and disables them along with the fly and hide scripts, so all four start off; Forms
        // checks which one a projectile turns on.
        Add<tik_halkScript>(tik).enabled = Add<tik_rotateScript>(tik).enabled = fly.enabled = hide.enabled = false;
        board = Obj("board", 20, 5);
        Box(board, 2, true);

        platform1 = Obj("platform1", 22, 5);
        Box(platform1, 0.6f, true);
        Add<Animator>(platform1);
        var p1 = Add<platform1_move>(platform1);
        (p1.tik, p1.imageTarget) = (tik, imageTarget.transform);
        platform2 = Obj("platform2");
        Add<Animator>(platform2);
        Add<platform2_move>(platform2).tik = tik;
        richag = Target("richag", -3, -3, 5);
        var lever = Add<richag_Script>(richag);
        (lever.platform2, lever.tik, lever.animRichag, lever.cam) = (platform2, tik, Obj("lever"), sound);
        Add<Animator>(lever.animRichag);

        bulb = Target("Bulbometer", 4, 3, 5);
        Add<MeshRenderer>(bulb).materials = new[] { new Material() };
        Add<ParticleSystem>(Obj("bubbles", 4, 3, 5, bulb));
        // The bulb carries the mixing state that the Mixing and Forms tests read and set directly.
        mix = Add<smeshivanie>(bulb);
        (mix.cam, mix.tik, mix.startPosition, mix.winUI) = (sound, tik, start.transform, Off("winUI"));
        (mix.flyTik, mix.tik_halkObj, mix.tik_invisibleObj, mix.tik_standartObj) =
            (tik.transform.Find("flyTik").gameObject, tik.transform.Find("halkTik").gameObject, tik.transform.Find("invisibleTik").gameObject, tik.transform.Find("tik_test_1").gameObject);

        var catapult = Obj("catapult");
        Add<Animator>(catapult);
        var shoot = Add<shoot>(catapult);
        (shoot.imageTarget, shoot.cam) = (imageTarget.transform, sound);
        Box(Obj("button", 0, -3, 8), 1, true);
        // The item is a child of the image target at y -10; LoadAndShoot checks that it returns to
        // world (0, 3, 5) after a shot.
        item = Obj("item", 0, 3, 5, imageTarget, tag: "catapultItem");
        Box(item);
        Add<Rigidbody>(item);
        var rocket = Add<rocketPar>(item);
        (rocket.catapult, rocket.robot, rocket.speed) = (catapult, tik, 250);

        var projectile = Prefab("projectile");
        Box(projectile, 0.5f, true);
        Add<Rigidbody>(projectile).isKinematic = true;
        Add<projectileScript>(projectile);
        // The gaze script gets both catapults, the lever, the progress UI, the gun holder and the
        // projectile prefab. It is the piece that ties the stages together.
        hl = Add<HilightScriptS2>(cam);
        (hl.moveCatapultLeft, hl.moveCatapultRight, hl.richag, hl.RadialProgressBarUI) = (left, right, richag, ui);
        (hl.himGun, hl.gun_itemPosition, hl.ImageTarget, hl.prefabProjectile) = (Off("himGun"), Obj("gun", 0, -1.5f, 1), imageTarget, projectile);
        // One frame lets the components start before any test acts. Time.timeScale is static and
        // Forms leaves it at 0, so Lab sets it back to 1.
        Frames(1);
        Time.timeScale = 1;
    }

    [Fact]
    public void Catapults()
    {
        Lab();
        Assert.False(left.Glowing || right.Glowing);
        // One second of gaze at buttonLeft moves and lights only the left catapult. The arm
        // reaches 350 degrees (a turn of -10) and the up gear reaches 40.
        Look(GameObject.Find("buttonLeft"));
        Seconds(1);
        Assert.True(left.move && left.Glowing && !right.move && !right.Glowing);
        Assert.InRange(left.catapult.transform.eulerAngles.y, 349, 351);
        Assert.InRange(left.MechU.transform.eulerAngles.y, 39, 41);
        // Looking at the board ends the gaze, and both catapults stop and go dark without any
        // waiting.
        Look(board);
        Assert.False(left.move || right.move || left.Glowing || right.Glowing);
        Look(GameObject.Find("buttonRight"));
        Seconds(1);
        Assert.True(right.move && right.Glowing && !left.move && !left.Glowing);
        // The right catapult turns the other way, to about 10 degrees.
        Assert.InRange(right.catapult.transform.eulerAngles.y, 9, 11);
        NoErrors();
    }

    [Fact]
    public void LoadAndShoot()
    {
        Lab();
        var rocket = Prefab("rocket");
        // TestFire gets a rocket prefab and a respawn point at (7, 7, 7), which the rocket count
        // and position checks at the end depend on.
        var fire = Add<TestFire>(Obj("test fire"));
        (fire.rocket, fire.respPosition) = (rocket, Obj("resp", 7, 7, 7));
        Look(item);
        Assert.Equal(item, hl.lastSelectedItem);
        // After gaze selects the item, the click makes it kinematic and parents it to the gun
        // holder.
        Click();
        Assert.True(item.GetComponent<Rigidbody>().isKinematic && item.transform.parent == hl.gun_itemPosition.transform);
        Near(hl.gun_itemPosition.transform.position, item.transform.position);
        Look(GameObject.Find("button"));
        // Clicking the launch button clears the selection, makes the item dynamic again and sets
        // shoot.
        Click();
        Assert.Null(hl.lastSelectedItem);
        Assert.True(!item.GetComponent<Rigidbody>().isKinematic && item.GetComponent<rocketPar>().shoot);
        var catapult = GameObject.Find("catapult");
        // Once the catapult animator reaches fire+reload, 0.3 s later tik is released. It is no
        // longer prepared, it is dynamic and it is parented to the image target, and exactly one
        // sound has played on the camera.
        Assert.True(TownScene.RunUntil(() => catapult.GetComponent<Animator>().state == "fire+reload"));
        Seconds(0.3f);
        Assert.False(creature.prepare || tik.GetComponent<Rigidbody>().isKinematic);
        Assert.Equal(hl.ImageTarget.transform, tik.transform.parent);
        Assert.Single(GameObject.Find("ARCamera").GetComponent<AudioSource>().played);
        Assert.True(TownScene.RunUntil(() => creature.successFire));
        // A second Fire call plays no further sound.
        catapult.GetComponent<shoot>().Fire();
        Assert.Single(GameObject.Find("ARCamera").GetComponent<AudioSource>().played);
        // Local (0, -2, 0) under the image target at y -10 is world (0, -12, 0). One frame later
        // the item is back at (0, 3, 5).
        item.transform.localPosition = new Vector3(0, -2, 0);
        Frames(1);
        Near(new Vector3(0, 3, 5), item.transform.position);
        // By now two rocket clones exist, and the first one sits at the respawn point.
        Assert.Equal(2, Count("rocket(Clone)"));
        Near(new Vector3(7, 7, 7), Host.All("rocket(Clone)")[0].transform.position);
        NoErrors();
    }

    [Fact]
    public void TheCreaturesWay()
    {
        Lab();
        ParticleSystem tp = creature.tpTik.GetComponent<ParticleSystem>(), tpSpoon = creature.tpLoshka.GetComponent<ParticleSystem>();
        // tik starts at (25, -5, 0). Within 2 s both teleport effects play, and 1.5 s later tik is
        // at (20, 0, 0), prepared and kinematic.
        tik.transform.position = new Vector3(25, -5, 0);
        Seconds(2);
        Assert.True(tp.isPlaying && tpSpoon.isPlaying);
        Seconds(1.5f);
        Near(new Vector3(20, 0, 0), tik.transform.position);
        Assert.True(creature.prepare && tik.GetComponent<Rigidbody>().isKinematic);
        var shoot = GameObject.Find("catapult").GetComponent<shoot>();
        (shoot.rocket, shoot.speed) = (tik, 250);
        shoot.Fire();
        Seconds(3.6f);
        Assert.True(creature.successFire && tik.transform.position.y > 3);
        // Landing parents tik to platform1 and starts platform_move1. Calling moveEnd here plays
        // the part of that animation's event.
        Assert.True(TownScene.RunUntil(() => tik.transform.parent == platform1.transform));
        Assert.False(creature.moveBool);
        Assert.Equal("platform_move1", platform1.GetComponent<Animator>().state);
        platform1.GetComponent<platform1_move>().moveEnd();
        // After moveEnd the gaze script reaches operation 1. tik waits at waypoint 4, within 0.4,
        // and is still there a second later.
        Assert.True(TownScene.RunUntil(() => hl.operation == 1));
        Near(creature.wayPoints.transform.GetChild(4).position, tik.transform.position, 0.4f);
        Seconds(1);
        Near(creature.wayPoints.transform.GetChild(4).position, tik.transform.position, 0.4f);
        // Gazing at the lever for 1.1 s moves to operation 2, holds the lever animator in wait1
        // and starts platform2_move.
        Look(richag);
        Seconds(1.1f);
        Assert.Equal(2, hl.operation);
        Assert.Equal("wait1", GameObject.Find("lever").GetComponent<Animator>().state);
        var p2 = platform2.GetComponent<Animator>();
        Assert.Equal("platform2_move", p2.state);
        // move1Complete leads to platform2_move2. By then tik targets waypoint 8 but is not
        // walking.
        platform2.GetComponent<platform2_move>().move1Complete();
        Assert.True(TownScene.RunUntil(() => p2.state == "platform2_move2"));
        Assert.Equal(8, creature.child);
        Assert.False(creature.moveBool);
        // After move2Complete the stage becomes operation 3, and tik walks until it stops at
        // waypoint 11, the last one.
        platform2.GetComponent<platform2_move>().move2Complete();
        Assert.True(TownScene.RunUntil(() => hl.operation == 3));
        Assert.True(TownScene.RunUntil(() => !creature.moveBool));
        Assert.Equal(11, creature.child);
        Near(creature.wayPoints.transform.GetChild(11).position, tik.transform.position, 0.4f);
        NoErrors();
    }

    [Fact]
    public void Mixing()
    {
        Lab();
        (creature.child, hl.operation, mix.countOperation) = (11, 3, 2);
        // Three tubes tagged mixture are placed at x -4, -2 and 0, each wired to the bulb and tik.
        var tubes = Enumerable.Range(0, 3).Select(i => Target("tube", -4 + i * 2, -7, 8, "mixture")).ToList();
        foreach (var t in tubes) (Add<probirki_Script>(t).bulbometer, t.GetComponent<probirki_Script>().tik) = (bulb, tik);
        var boletus = Target("boletus", 4, -3, 5, "egridi");
        Add<egridi_Script>(boletus).bulbometer = bulb;
        // Each new tube raises countT by one, and looking back at tube 0 never counts it again, so
        // countT goes 1, 2, 3.
        for (int i = 0; i < 3; i++)
        {
            Look(tubes[i]);
            Seconds(1.1f);
            Assert.Equal(i + 1, mix.countT);
            Look(tubes[0]);
            Seconds(1.1f);
            Assert.Equal(i + 1, mix.countT);
        }
        Assert.Equal(Color.magenta, bulb.GetComponent<MeshRenderer>().material.color);
        Assert.Equal(4, hl.operation);
        (mix.countT, mix.countOperation) = (0, 100);
        var drawn = Enumerable.Range(0, 50).Select(_ => { mix.GetZhidkost(); return bulb.GetComponent<MeshRenderer>().material.color; }).ToList();
        Assert.True(!drawn.Contains(new Color()) && drawn.Contains(Color.yellow));
        mix.countOperation = 2;
        // Gazing at the boletus stores it in mix.component, starts the bubbles under the bulb and
        // moves to operation 5.
        Look(boletus);
        Seconds(1.1f);
        Assert.Equal("boletus", mix.component);
        Assert.True(bulb.transform.GetChild(0).GetComponent<ParticleSystem>().isPlaying);
        Assert.Equal(5, hl.operation);
        // Gazing at the bulb loads the ingredient into the gun. The click then hides the gun,
        // clears engridi and spawns exactly one projectile that carries boletus.
        Look(bulb);
        Seconds(1.1f);
        Assert.True(hl.himGun.activeSelf);
        Assert.Equal("boletus", hl.engridi);
        Click();
        Assert.False(hl.himGun.activeSelf);
        Assert.Equal("", hl.engridi);
        Assert.Equal("boletus", Assert.Single(Host.All("projectile(Clone)")).GetComponent<projectileScript>().engridi);
        NoErrors();
    }

    /// <summary>
    /// Joins the names of tik's active children in child order with commas; with a single active
    /// form this is one name, such as madTik.
    /// </summary>
    string Form() => string.Join(",", Enumerable.Range(0, tik.transform.childCount).Select(i => tik.transform.GetChild(i)).Where(c => c.gameObject.activeSelf).Select(c => c.name));

    [Fact]
    public void Forms()
    {
        Lab();
        // successFire is set by hand so that projectiles act on tik without the catapult stage.
        creature.successFire = true;
        // Each ingredient maps to the form it should produce and to the one behaviour that should
        // be on; null means all four stay off. tik is put back at start, and the loop waits for
        // the projectile to vanish.
        foreach (var (ingredient, form, script) in new (string, string, System.Type)[] {
            ("boletus", "madTik", null), ("ветка", "halkTik", typeof(tik_halkScript)), ("crystal", "tik_test_1", null), ("dust", "invisibleTik", typeof(tik_invisibleScript)) })
        {
            tik.transform.position = start.transform.position;
            hl.engridi = ingredient;
            hl.createProjectile();
            Assert.True(TownScene.RunUntil(() => Count("projectile(Clone)") == 0));
            Assert.Equal(form, Form());
            Assert.All(new[] { typeof(tik_flyPoints), typeof(tik_halkScript), typeof(tik_invisibleScript), typeof(tik_rotateScript) },
                t => Assert.Equal(t == script, ((Behaviour)typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(t).Invoke(tik, null)).enabled));
            // Only crystal shows winUI and pauses time. The loop undoes both so the next
            // ingredient starts unpaused.
            Assert.Equal(ingredient == "crystal", mix.winUI.activeSelf && Time.timeScale == 0);
            Time.timeScale = 1;
            mix.winUI.SetActive(false);
        }
        // After the last shot, dust, tik stays between y 0.1 and 5 for a second.
        Seconds(1);
        Assert.InRange(tik.transform.position.y, 0.1f, 5);
        // testBut2 applies mix.component on the next frame. Here it switches tik to flyTik, and
        // tik heads along the fly points at x 30 to 40: it is between x 5 and 35 after a second
        // and later passes 39.
        mix.component = "перо";
        mix.testBut2 = true;
        Frames(1);
        Assert.Equal("flyTik", Form());
        Seconds(1);
        Assert.InRange(tik.transform.position.x, 5, 35);
        Assert.True(TownScene.RunUntil(() => tik.transform.position.x > 39));
        Assert.InRange(tik.GetComponent<tik_halkScript>().arroundPosition.x, 0.14f, 0.16f);
        // winner restores tik_test_1, shows winUI and sets timeScale to 0.
        mix.component = "winner";
        mix.testBut2 = true;
        Frames(1);
        Assert.True(Form() == "tik_test_1" && mix.winUI.activeSelf && Time.timeScale == 0);
        var turn = tik.transform.eulerAngles.y;
        Frames(1);
        // tik still turns about 10 degrees in the next frame at timeScale 0. Adding 360 before the
        // modulus handles wraparound: from 355 to 5 gives (5 - 355 + 360) % 360 = 10.
        Assert.InRange((tik.transform.eulerAngles.y - turn + 360) % 360, 9.9f, 10.1f);
        NoErrors();
    }

    [Fact]
    public void Glow()
    {
        // This test stands alone without Lab. Holding mouse button 0 puts glowingMaterial into
        // slot 1, and releasing it restores the plain material.
        var glow = Add<Glow>(Obj("glow"));
        var plain = new Material();
        Add<MeshRenderer>(glow.gameObject).materials = new[] { new Material(), plain };
        (glow.materialIndex, glow.glowingMaterial) = (1, new Material());
        Frames(1);
        Assert.Equal(plain, glow.GetComponent<Renderer>().materials[1]);
        Host.Mouse(0, true);
        Frames(1);
        Assert.Equal(glow.glowingMaterial, glow.GetComponent<Renderer>().materials[1]);
        Host.Mouse(0, false);
        Frames(1);
        Assert.Equal(plain, glow.GetComponent<Renderer>().materials[1]);
    }

    [Fact]
    public void IngredientAndLeverRules()
    {
        Lab();
        // move on a freshly built lab leaves platform2's move1 off.
        richag.GetComponent<richag_Script>().move();
        Assert.False(platform2.GetComponent<platform2_move>().move1);
        (mix.countT, mix.countOperation, mix.oneOperationComplete, hl.operation) = (2, 2, true, 5);
        GameObject Ingredient(string name, float x)
        {
            var go = Target(name, x, -3, 5, "egridi");
            Add<egridi_Script>(go).bulbometer = bulb;
            return go;
        }
        var boletus = Ingredient("boletus", 4);
        var dust = Ingredient("dust", 6);
        // Each step looks for 1.1 s, then checks the component and the loaded ingredient. dust is
        // ignored while boletus waits, and gazing at the bulb loads boletus. Only after that can
        // dust be picked, and a later bulb gaze keeps boletus loaded.
        foreach (var (at, component, loaded) in new[] { (boletus, "boletus", ""), (dust, "boletus", ""), (bulb, "boletus", "boletus"), (dust, "dust", "boletus"), (bulb, "dust", "boletus") })
        {
            Look(at);
            Seconds(1.1f);
            Assert.Equal(component, mix.component);
            Assert.Equal(loaded, hl.engridi);
        }
        NoErrors();
    }
}
