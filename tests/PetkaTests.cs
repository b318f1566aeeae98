/*
 * Exercises the sphere-riding level. Level builds a ground, the rolling sphere with
 * PetkaSphereController and PetkaSphereRampa, and Petka with PetkaController and a following
 * camera, and stores them in fields the tests share. The tests steer through keys, the button
 * components or direct pointer calls, then check startForward, velocity and where the followers
 * sit. Ramp adds a tagged trigger with three path points to the level, while SkidAndCrackers
 * builds its own objects without the level.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

/// <summary>The level where Petka rides a rolling sphere; pointer events are the host's calls.</summary>
public class PetkaTests : Game
{
    GameObject sphere, petka;
    PetkaSphereController roll;
    PetkaController rider;
    Rigidbody body;

    /// <summary>
    /// Rolling keeps the default speed of 100. The other tests pass 0, and SteeringButtons later
    /// raises it to 10 to see motion.
    /// </summary>
    void Level(float speed = 100)
    {
        var ground = Obj("ground", 0, -0.5f, 0);
        // The box is 1 thick and centred at y -0.5, so its top is at y 0 and the sphere at y 0.5
        // starts on it; Rolling reads that as isGround.
        Box(ground).size = new Vector3(1000, 1, 1000);
        ground.isStatic = true;
        sphere = Obj("PetkaSphere", 0, 0.5f, 0);
        Add<SphereCollider>(sphere);
        body = Add<Rigidbody>(sphere);
        petka = Obj("Petka", 0, 0.5f, 0);
        roll = Add<PetkaSphereController>(sphere);
        (roll.petka, roll.speed) = (petka, speed);
        Add<PetkaSphereRampa>(sphere).petka = petka;
        rider = Add<PetkaController>(petka);
        (rider.sphere, rider.cameraObject, rider.targets, rider.bridge) = (sphere, Obj("cam", 0, 5, -5), Obj("targets"), Obj("bridge"));
        rider.textPoints = Add<Text>(Obj("points"));
        Add<Animator>(rider.bridge);
        Add<CameraScr>(rider.cameraObject).petka = petka.transform;
    }

    [Fact]
    public void Rolling()
    {
        Level();
        var look = Add<worldLook>(Obj("look"));
        look.player = petka.transform;
        look.transform.rotation = Quaternion.Euler(20, 0, 0);
        Frames(1);
        Assert.True(roll.isGround);
        // The first frame gives velocity (0, 0, 6), and two seconds later its magnitude is 13 to
        // 15.
        Near(new Vector3(0, 0, 6), body.velocity);
        Seconds(2);
        Assert.InRange(body.velocity.magnitude, 13, 15);
        // Ten frames of the right arrow turn startForward 10 degrees toward +x; after release
        // Petka faces that heading.
        Host.Key(KeyCode.RightArrow, true);
        Frames(10);
        Assert.InRange(Vector3.Angle(Vector3.forward, roll.startForward), 9.9f, 10.1f);
        Assert.True(roll.startForward.x > 0);
        Host.Key(KeyCode.RightArrow, false);
        Frames(1);
        Near(petka.transform.forward, roll.startForward);
        Seconds(2);
        // The camera keeps y 5 over the sphere's x and z. Petka rides at the sphere's centre,
        // within 5 degrees of the velocity. worldLook matches Petka's yaw and keeps its own
        // 20-degree pitch.
        Near(new Vector3(sphere.transform.position.x, 5, sphere.transform.position.z), rider.cameraObject.transform.position);
        Near(sphere.transform.position, petka.transform.position);
        Assert.InRange(Vector3.Angle(body.velocity, petka.transform.forward), 0, 5);
        Assert.InRange(look.transform.eulerAngles.y - petka.transform.eulerAngles.y, -0.1f, 0.1f);
        Assert.InRange(look.transform.eulerAngles.x, 19.9f, 20.1f);
        // Lifting the sphere 5 units clears isGround within one frame.
        sphere.transform.position += Vector3.up * 5;
        Frames(1);
        Assert.False(roll.isGround);
        NoErrors();
    }

    [Fact]
    public void SteeringButtons()
    {
        Level(0);
        var buttons = Add<MoveController>(Obj("left button"));
        (buttons.left, buttons.petkaSphere, buttons.angle) = (true, sphere, 2);
        var ui = Add<UIController>(Obj("ui"));
        ui.petkaSphere = sphere;
        Frames(1);
        // Holding the left button for ten frames turns startForward by 5 to 30 degrees, and
        // release lines Petka up with it.
        buttons.OnPointerDown(null);
        Frames(10);
        Assert.InRange(Vector3.Angle(Vector3.forward, roll.startForward), 5, 30);
        buttons.OnPointerUp(null);
        Assert.Equal(petka.transform.forward, roll.startForward);
        roll.speed = 10;
        var heading = roll.startForward;
        // ui.right turns the heading 10 degrees toward +x over ten frames, and at speed 10 the
        // sphere now moves. ui.up lines Petka up with the heading.
        ui.right();
        Frames(10);
        Assert.InRange(Vector3.Angle(heading, roll.startForward), 9.9f, 10.1f);
        Assert.True(roll.startForward.x > 0 && body.velocity.magnitude > 0);
        ui.up();
        Assert.Equal(petka.transform.forward, roll.startForward);
    }

    /// <summary>
    /// Builds an enemy at x with NavMeshAgent speed 1, an AudioSource and two gun children, one at
    /// z +1 and one at z -1.
    /// </summary>
    static enemyController_s3 Drone(float x, int number, GameObject laser)
    {
        var d = Add<enemyController_s3>(Obj("drone", x, 0.5f, 0));
        Add<NavMeshAgent>(d.gameObject).speed = 1;
        Add<AudioSource>(d.gameObject);
        (d.gunPosition, d.gunPosition2) = (Obj("gun", x, 0.5f, 1, d.gameObject).transform, Obj("gun", x, 0.5f, -1, d.gameObject).transform);
        (d.numberDron, d.prefab) = (number, laser);
        return d;
    }

    [Fact]
    public void PointsDronesAndBridge()
    {
        Level(0);
        var laser = Prefab("laser");
        Add<LineRenderer>(laser);
        Box(laser, 0.2f, true);
        Add<laserScript>(laser);
        var first = Drone(30, 1, laser);
        var second = Drone(-30, 2, laser);
        // At 10 points the text reads 10/10 and the bridge plays move1. Drone 1 at x 30 faces -x,
        // toward the origin where Petka stands.
        rider.countPoints = 10;
        Frames(1);
        Assert.Equal("10/10", rider.textPoints.text);
        Assert.Equal("move1", rider.bridge.GetComponent<Animator>().state);
        Near(Vector3.left, first.transform.forward);
        rider.countPoints = 2;
        Frames(1);
        Assert.Equal("move2", rider.bridge.GetComponent<Animator>().state);
        // By 3.98 s three lasers exist, the first at drone 1's front gun. Two seconds later that
        // laser has width 0.1, and a fourth shot comes from drone 1's rear gun.
        Seconds(3.98f);
        var shots = Host.All("laser(Clone)");
        Assert.Equal(3, shots.Length);
        Near(first.gunPosition.position, shots[0].transform.position);
        Seconds(2);
        Assert.Equal(0.1f, shots[0].GetComponent<LineRenderer>().startWidth);
        Assert.Equal(4, Count("laser(Clone)"));
        Near(first.gunPosition2.position, Host.All("laser(Clone)")[3].transform.position);
        // Points stay at 2 until one more second takes them to 0. At that point one laser is gone
        // and drone 1 has played two clips.
        Assert.Equal(2, rider.countPoints);
        Seconds(1);
        Assert.Equal(0, rider.countPoints);
        Assert.Equal(3, Count("laser(Clone)"));
        Assert.Equal(2, first.GetComponent<AudioSource>().played.Count);
        // bridgeMove2 is called as the animation event; the bridge goes to wait2 and plays a
        // single clip.
        var bridge = Add<BridgeScr>(rider.bridge);
        bridge.audio = Audio();
        bridge.bridgeMove2();
        Assert.Equal("wait2", rider.bridge.GetComponent<Animator>().state);
        Assert.Single(bridge.audio.played);
        NoErrors();
    }

    /// <summary>The level and a ramp trigger along z with three points, the first turned by firstYaw.</summary>
    GameObject Ramp(float firstYaw)
    {
        Level(0);
        var ramp = Obj("ramp", 0, 0.5f, 10, tag: "3_rampa");
        // The trigger is 12 long and centred at z 10, so it spans z 4 to 16. The points sit at z
        // 5, 10 and 15, the ends a ride stops at in Ramps.
        Box(ramp, 1, true).size = new Vector3(1, 1, 12);
        var points = Obj("points", 0, 0.5f, 10, ramp);
        for (int i = 0; i < 3; i++) Obj("point", 0, 0.5f, 5 + i * 5, points);
        points.transform.GetChild(0).rotation = Quaternion.Euler(0, firstYaw, 0);
        return ramp;
    }

    [Fact]
    public void Ramps()
    {
        var ramp = Ramp(180);
        var ride = sphere.GetComponent<PetkaSphereRampa>();
        Frames(1);
        // At z 3.6 the sphere, with radius 0.5, reaches z 4.1 inside the trigger. With the first
        // point turned 180 degrees the ride is taken, and the sphere becomes kinematic and a
        // trigger.
        sphere.transform.position = new Vector3(0, 0.5f, 3.6f);
        Frames(2);
        Assert.True(ride.rampa == ramp && body.isKinematic && sphere.GetComponent<SphereCollider>().isTrigger && !ride.reverse);
        Assert.True(TownScene.RunUntil(() => ride.rampa == null));
        // The forward ride ends near z 15. One frame later physics is back, with a z velocity of
        // 150 to 161.
        Near(new Vector3(0, 0.5f, 15), sphere.transform.position, 0.3f);
        Frames(1);
        Assert.False(body.isKinematic || sphere.GetComponent<SphereCollider>().isTrigger);
        Assert.InRange(body.velocity.z, 150, 161);
        body.velocity = -Vector3.forward;
        // The sphere is sent to z 30 for 3 s, then enters from the far end at 16.4. It rides in
        // reverse and stops near z 5.
        sphere.transform.position = new Vector3(0, 0.5f, 30);
        Seconds(3);
        sphere.transform.position = new Vector3(0, 0.5f, 16.4f);
        Frames(2);
        Assert.True(ride.rampa == ramp && ride.reverse);
        Assert.True(TownScene.RunUntil(() => ride.rampa == null));
        Near(new Vector3(0, 0.5f, 5), sphere.transform.position, 0.3f);
    }

    [Fact]
    public void RampsTakeOnlyAFittingApproach()
    {
        // With the first point at yaw 0, the same entry at z 3.6 is refused, and the sphere keeps
        // normal physics.
        Ramp(0);
        Frames(1);
        sphere.transform.position = new Vector3(0, 0.5f, 3.6f);
        Frames(2);
        var ride = sphere.GetComponent<PetkaSphereRampa>();
        Assert.Null(ride.rampa);
        Assert.False(body.isKinematic || sphere.GetComponent<SphereCollider>().isTrigger);
    }

    [Fact]
    public void SkidAndCrackers()
    {
        var skid = Add<Skid>(Obj("car"));
        (skid.left, skid.right) = (Add<ParticleSystem>(Obj("left")), Add<ParticleSystem>(Obj("right")));
        // Yaw sweeps from 30 to -30 in 2-degree steps, one per frame. Two idle frames after that
        // leave both skid effects stopped.
        for (int yaw = 30; yaw >= -30; yaw -= 2)
        {
            skid.transform.rotation = Quaternion.Euler(0, yaw, 0);
            Frames(1);
        }
        Frames(2);
        Assert.False(skid.left.isPlaying || skid.right.isPlaying);
        // A jump to yaw 20 in one frame starts only the left effect. Once left is stopped, the
        // next frame plays right.
        skid.transform.rotation = Quaternion.Euler(0, 20, 0);
        Frames(1);
        Assert.True(skid.left.isPlaying && !skid.right.isPlaying);
        skid.left.Stop();
        Frames(1);
        Assert.True(skid.right.isPlaying && !skid.left.isPlaying);
        // On its first frame crackerRot picks a speed of 40 to 79 and a vect of 1 to 3. Over one
        // second it turns about speed degrees, within -1.5 to +0.5.
        var cracker = Add<crackerRot>(Obj("cracker"));
        Frames(1);
        Assert.InRange(cracker.speed, 40, 79);
        Assert.InRange(cracker.vect, 1, 3);
        var turn = cracker.transform.forward;
        Seconds(1);
        Assert.InRange(Vector3.Angle(turn, cracker.transform.forward), cracker.speed - 1.5f, cracker.speed + 0.5f);
    }
}
