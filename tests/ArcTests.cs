/*
 * Exercises the lightning demo scripts by building each scene from bare objects, driving keys and
 * time through Host, and reading results from transforms, component fields, GUI labels and the
 * shared log. Each target made by Touchable writes its hit point into the log as a vector string,
 * so Touches and the Contains checks read hits straight from there. Checks such as target == null
 * rely on Unity reporting destroyed objects as null.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The lightning demos on the Arc Reactor replacement.</summary>
public class ArcTests : Game
{
    static ArcReactor_Launcher Launcher(float x = 0) => Add<ArcReactor_Launcher>(Obj("launcher", x));

    /// <summary>
    /// A unit box centred at (x, 0, z): a ray along +z meets its near face at z - 0.5, so a target
    /// at z = 5 logs its hits at 4.50.
    /// </summary>
    static GameObject Touchable(float x, float z)
    {
        var go = Obj("target", x, 0, z);
        Box(go);
        Add<ArcReactorDemo_touchTest>(go);
        return go;
    }

    int Touches => log.Count(l => l.StartsWith("("));

    [Fact]
    public void MirrorDemo()
    {
        var gun = Add<ArcReactorDemo4_GunController>(Obj("gun"));
        gun.speed = 90;
        gun.launcher = Add<ArcReactor_Launcher2D>(gun.gameObject);
        gun.manager = Add<ArcReactorDemo4_Manager>(Obj("manager"));
        gun.manager.mirrorGen = Add<ArcReactorDemo4_MirrorGen>(Obj("mirrors"));
        gun.manager.mirrorGen.mirrorCount = 6;
        var target = Add<ArcReactorDemo4_Target>(Obj("target", 5));
        Add<BoxCollider2D>(target.gameObject);
        target.manager = gun.manager;
        // At speed 90, holding A for one second is expected to turn the gun a quarter turn, so its
        // right vector points up, away from the target at x = 5.
        Host.Key(KeyCode.A, true);
        Seconds(1);
        Host.Key(KeyCode.A, false);
        Near(Vector3.up, gun.transform.right);
        Press(KeyCode.Space);
        // The miss leaves the score at -2 and the target alive. The right arrow then turns the gun
        // back so that the next shot destroys the target and the score reads 2.
        Assert.True(gun.manager.points == -2 && target != null);
        Host.Key(KeyCode.RightArrow, true);
        Seconds(1);
        Host.Key(KeyCode.RightArrow, false);
        Near(Vector3.right, gun.transform.right);
        Press(KeyCode.Space);
        Assert.True(gun.manager.points == 2 && target == null);
    }

    [Fact]
    public void EffectChanger()
    {
        var trail = Add<ArcReactor_Trail>(Obj("trail"));
        var changer = Add<ArcReactorDemo5_EffectChanger>(Obj("changer"));
        changer.trail = trail;
        changer.rayPrefabs = Enumerable.Range(0, 5).Select(i => Add<ArcReactor_Arc>(Prefab("arc " + i)).gameObject).ToArray();
        Frames(1);
        Press(KeyCode.Alpha3);
        var arc = Assert.Single(Host.All("arc 2(Clone)"));
        Assert.Equal(trail.transform, arc.transform.parent);
        Seconds(2);
        Assert.True(arc != null);
        Press(KeyCode.Alpha1);
        Assert.True(arc == null);
        Assert.Single(Host.All("arc 0(Clone)"));
        NoErrors();
    }

    [Fact]
    public void AutoShooter()
    {
        var shooter = Add<ArcReactorDemoAutoShooter>(Obj("shooter"));
        shooter.launchers = new[] { Launcher(-5), Launcher(5) };
        Touchable(-5, 5);
        Touchable(5, 5);
        Seconds(20);
        Assert.InRange(Touches, 12, 30);
        Assert.Contains("(-5.00, 0.00, 4.50)", log);
        Assert.Contains("(5.00, 0.00, 4.50)", log);
    }

    [Fact]
    public void GunController()
    {
        var gun = Add<ArcReactorDemoGunController>(Obj("gun"));
        (gun.launchers, gun.selectedLauncher, gun.rechargeRate) = (new[] { Launcher(-5), Launcher(5) }, 1, 0.5f);
        Touchable(-5, 5);
        Touchable(5, 5);
        Seconds(1.6f);
        // selectedLauncher 1 is the launcher at x = 5. With a 0.5 s recharge, 1.6 s must log
        // exactly four hits, all on the near face of that launcher's target and none on the target
        // at x = -5.
        Assert.Equal(Enumerable.Repeat("(5.00, 0.00, 4.50)", 4), log);
    }

    [Fact]
    public void Scene2Shooter()
    {
        var arc = Add<ArcReactor_Arc>(Obj("arc"));
        arc.endPoints = new[] { Obj("end", 10, 0, 3).transform };
        var shooter = Add<ArcReactorDemoScene2Shooter>(Obj("shooter"));
        (shooter.aLetter, shooter.aLauncher) = (arc, Launcher());
        Touchable(10, 3);
        Seconds(1.1f);
        Assert.Equal(2, Touches);
        arc.endPoints[0].position = new Vector3(-10, 0, 3);
        Frames(1);
        Near(new Vector3(-10, 0, 3).normalized, shooter.aLauncher.transform.forward);
    }

    [Fact]
    public void TouchTest()
    {
        Touchable(0, 5);
        Launcher().LaunchRay();
        Assert.Equal(new[] { "(0.00, 0.00, 4.50)" }, log);
    }

    [Fact]
    public void FpsCounter()
    {
        var fps = Add<ArcReactorDemoGUI3>(Obj("fps"));
        Frames(1);
        // On the first frame no second has passed, so the counter shows 0. One second at the
        // default step is expected to read 50, and two seconds at 0.05 s steps read 1 / 0.05 = 20.
        Assert.Equal(new[] { "FPS: 0" }, GUI.labels);
        Seconds(1);
        Assert.Equal(new[] { "FPS: 50" }, GUI.labels);
        Host.Run(2, 0.05f);
        Assert.Equal(new[] { "FPS: 20" }, GUI.labels);
    }

    [Fact]
    public void Motion()
    {
        var orbit = Add<ArcReactorDemoOrbitSphere>(Obj("sphere", 0, 2, 0));
        (orbit.radius, orbit.angularSpeed) = (5, 90);
        var zone = Add<ArcReactorDemoTeleportZone>(Obj("zone", 20));
        Box(zone.gameObject, 1, true);
        zone.teleportTo = new Vector3(0, 50, 0);
        var visitor = Body("visitor", 30);
        var follow = Add<ArcReactorDemo_FollowCamera>(Obj("camera", 0, 10, -10));
        var lens = Add<Camera>(follow.gameObject);
        follow.followTransform = visitor.transform;
        Seconds(1);
        // The sphere starts at (0, 2, 0). A radius of 5 at 90 per second should bring it to (5, 2,
        // 0) after one second, keeping its height and facing the origin along (-5, -2, 0).
        Near(new Vector3(5, 2, 0), orbit.transform.position, 0.05f);
        Near(new Vector3(-5, -2, 0).normalized, orbit.transform.forward, 0.05f);
        Assert.Equal(0.4f, lens.rect.width);
        visitor.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        // Entering the trigger zone at x = 20 is expected to move the visitor to teleportTo within
        // one frame, while the follow camera keeps facing it.
        Near(new Vector3(0, 50, 0), visitor.transform.position);
        Near((visitor.transform.position - follow.transform.position).normalized, follow.transform.forward);
    }
}
