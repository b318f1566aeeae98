using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The AR fish hunt: the AR camera gazes through the screen's centre.</summary>
public class FishTests : Game
{
    GameObject cam;
    RadialProgressBar_script bar;
    HilightScript hl;

    /// <summary>The AR camera at the origin looking along z, the radial bar, and a backdrop so
    /// that the gaze always rests on something.</summary>
    void Gaze(float backdrop = 30)
    {
        cam = MainCamera("ARCamera", 0, 0, 0);
        var ui = Obj("RadialProgressBarUI");
        Add<Image>(ui);
        bar = Add<RadialProgressBar_script>(ui);
        Box(Obj("backdrop", 0, 0, backdrop + 20), 40);
    }

    void Hilight(float backdrop = 30)
    {
        Gaze(backdrop);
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
        Add<Text>(hl.lastSeconds = Off("seconds"));
        Add<Text>(hl.Score = Off("score"));
        hl.BuubleGunImage_left = new Sprite();
        hl.BuubleGunImage_right = new Sprite();
        hl.BuubleGunImage_clear = new Sprite();
    }

    static InteractableObjectController Pickup(string name, float x, float z = 5, bool active = true)
    {
        var go = Obj(name, x, 0, z, active: active);
        Box(go);
        Add<MeshRenderer>(go).materials = new[] { new Material { name = "own" } };
        Add<MeshRenderer>(Obj("part", x, 0, z, go)).materials = new[] { new Material { name = "child" } };
        var ioc = Add<InteractableObjectController>(go);
        ioc.highlightMaterial = new Material { name = "glow" };
        return ioc;
    }

    static string Mats(GameObject go) => string.Join(",", go.GetComponent<Renderer>().materials.Select(m => m.name));

    void Look(GameObject at) { cam.transform.LookAt(at.transform); Frames(1); }

    [Fact]
    public void GazeAndDwell()
    {
        Hilight();
        var bucket = Pickup("butsket", 0).gameObject;
        var enemy = Obj("objectEnemy", 3, 0, 5);
        var copy = Prefab("butsket");
        Add<InteractableObjectController>(copy);
        Host.Resource("butsket", copy);
        Frames(1);
        Assert.Equal("glow,own", Mats(bucket));
        Assert.Equal("child,glow", Mats(bucket.transform.GetChild(0).gameObject));
        Seconds(0.5f);
        Assert.InRange(bar.GetComponent<Image>().fillAmount, 0.45f, 0.55f);
        bucket.transform.position = new Vector3(10, 0, 5);
        Frames(1);
        Assert.Equal("own", Mats(bucket));
        Assert.Equal("child", Mats(bucket.transform.GetChild(0).gameObject));
        Assert.Equal(0, bar.GetComponent<Image>().fillAmount);
        bucket.transform.position = new Vector3(0, 0, 5);
        Seconds(1.1f);
        Assert.Equal(enemy.transform, bucket.transform.parent);
        Assert.True(GameObject.Find("monsterwithvedro") != null);
        Seconds(2);
        Assert.True(GameObject.Find("monsterwithvedro") == null);
        Look(bucket);
        Seconds(1.1f);
        var fixedCopy = Assert.Single(Host.All("butsket"));
        Assert.Null(fixedCopy.GetComponent<InteractableObjectController>());
        Near(new Vector3(-0.2175f, -5 + 0.1412f, 0.1962f), fixedCopy.transform.position);
        Assert.True(hl.Gun1.activeSelf && hl.Gun2.activeSelf);

        var half1 = Pickup("BubleGun_1", -3).gameObject;
        var half2 = Pickup("BubleGun_2", 3).gameObject;
        var icon = GameObject.Find("BubbleGunIco").GetComponent<Image>();
        Look(half2);
        Seconds(1.1f);
        Assert.True(half2 == null);
        Assert.Equal(hl.BuubleGunImage_left, icon.sprite);
        Look(half1);
        Seconds(1.1f);
        Assert.True(half1 == null && icon == null && hl.BubbleGun.activeSelf);
        NoErrors();
    }

    [Fact]
    public void ArcadeRound()
    {
        Hilight();
        var points = Obj("FishWaypoints");
        for (int i = 0; i < 4; i++) Obj("point", i * 3, 0, 10, points);
        var old = Obj("old fish", tag: "fish");
        var fish = Prefab("FishController");
        Add<NavMeshAgent>(fish);
        Add<SphereCollider>(fish);
        Add<FishMoveConroller>(fish);
        Host.Resource("FishController", fish);
        Frames(1);
        hl.Arcade();
        var bubble = Obj("bubble", tag: "bubble");
        Frames(1);
        Assert.True(old == null && GameObject.Find("BubbleGunIco") == null && hl.BubbleGun.activeSelf);
        Assert.False(hl.MenuButton.activeSelf || hl.ArcadeButton.activeSelf);
        var spawned = Host.All("FishController(Clone)");
        Assert.Equal(5, spawned.Length);
        Assert.All(spawned, f => Assert.Equal(50, f.transform.localScale.x));
        Seconds(1);
        Assert.Equal("59", hl.lastSeconds.GetComponent<Text>().text);
        Host.Run(59, 0.1f);
        Assert.Equal("0", hl.lastSeconds.GetComponent<Text>().text);
        Assert.True(hl.BubbleGun.activeSelf && bubble != null);
        Seconds(1);
        Assert.Equal(-1, hl.lastSecondsCount);
        Assert.True(!hl.BubbleGun.activeSelf && hl.MenuButton.activeSelf && hl.ArcadeButton.activeSelf && bubble == null);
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
        Add<jumpAndFireFish>(fishy).enabled = false;
        Obj("Root fish");
        Obj("FishPosition", 5, 0, 5);
        Add<InteractableObjectController>(Obj("bucket 3", 5, 0, 5.3f));
        Frames(1);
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
        Assert.Equal("gun_animation", gun.state);
        Seconds(4.9f);
        Assert.InRange(bubble.transform.localScale.x, 0.048f, 0.05f);
        Seconds(0.2f);
        Assert.Equal("BubbleGunAnimStop", gun.state);
        Click();
        Assert.True(TownScene.RunUntil(() => bubble == null));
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
        BubbleGun(200);
        hl.lastSecondsCount = 30;
        Seconds(5.2f);
        var fish = GameObject.Find("FishController");
        fish.transform.position = new Vector3(10, 0, 20);
        Click();
        var bubble = GameObject.Find("BubbleSphere(Clone)");
        Seconds(5.9f);
        Assert.True(bubble != null);
        Seconds(0.2f);
        Assert.True(bubble == null);

        fish.transform.position = new Vector3(0, -1, 5);
        Seconds(5.2f);
        Click();
        Assert.True(TownScene.RunUntil(() => hl.score == 1));
        Assert.True(fish == null && Host.All("FishController").Length == 0);
    }
}
