using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The six-level town adventure and its menus.</summary>
public class TownTests : Game
{
    static GameObject[] Numbered(object script, string field, int n, bool active = false) =>
        Enumerable.Range(1, n).Select(i => Set(script, field + i, Obj(field + i, active: active))).ToArray();

    [Fact]
    public void LevelSelect()
    {
        MainCamera("cam", 0, 0, -10);
        var p = Add<pointToLocation>(Obj("menu"));
        p.CamToClose = Obj("CamToClose");
        p.all = Obj("all");
        var ads = Numbered(p, "ad", 15);
        var conts = Numbered(p, "cont", 6);
        for (int i = 1; i <= 6; i++) Box(Obj("level " + i, i * 2 - 7, 0, 0));
        Frames(1);
        Click(new Vector3(1, 0, -0.5f));
        Assert.Equal(new[] { false, false, false, true, false, false }, conts.Select(c => c.activeSelf));
        Assert.False(p.CamToClose.activeSelf || p.all.activeSelf);
        Assert.Single(ads, a => a.activeSelf);
        Click(new Vector3(-3, 0, -0.5f));
        Assert.True(conts[1].activeSelf);
        Assert.Single(ads, a => a.activeSelf);
    }

    [Fact]
    public void MenuButtons()
    {
        var menu = Add<loadlevel>(Obj("menu"));
        menu.loading = Off("loading");
        menu.startMenu = Obj("start");
        var first = Obj("first", parent: menu.startMenu);
        menu.StartGame();
        Assert.False(first.activeSelf);
        for (int i = 1; i <= 6; i++)
        {
            menu.loading.SetActive(false);
            typeof(loadlevel).GetMethod("load" + i).Invoke(menu, null);
            Assert.True(menu.loading.activeSelf);
            Assert.Equal("level " + i, Application.loadedLevelName);
        }
        menu.TargetDownload();
        var pre = Add<PreMenuScr>(Obj("pre"));
        pre.StartGame();
        Assert.Equal(1, Application.loadedLevel);
        pre.TargetDownload();
        Assert.Equal(2, log.Count(l => l == "OpenURL https://games.vendor.example/targets/"));
    }

    static (startTest, GameObject[]) Lamps()
    {
        var s = Add<startTest>(Obj("lamps"));
        s.GameEndUI = Off("GameEndUI");
        return (s, Numbered(s, "lampOn", 6));
    }

    [Fact]
    public void ProgressLamps()
    {
        PlayerPrefs.SetInt("level2win", 1);
        PlayerPrefs.SetInt("level5win", 1);
        var (some, lamps) = Lamps();
        Frames(1);
        Assert.Equal(new[] { false, true, false, false, true, false }, lamps.Select(l => l.activeSelf));
        Assert.False(some.GameEndUI.activeSelf);
        foreach (int i in new[] { 1, 3, 4, 6 }) PlayerPrefs.SetInt("level" + i + "win", 1);
        var (all, allLamps) = Lamps();
        Frames(1);
        Assert.All(allLamps, l => Assert.True(l.activeSelf));
        Assert.True(all.GameEndUI.activeSelf);
        Assert.Contains("CustomEvent We have a winner We have a winner=1", log);
        Assert.Equal(1, PlayerPrefs.GetInt("End"));
        var (again, _) = Lamps();
        Frames(1);
        Assert.False(again.GameEndUI.activeSelf);
        again.RestartMenu();
        Assert.Equal("menu", Application.loadedLevelName);
    }

    [Fact]
    public void ClickToMove()
    {
        var s = new TownScene();
        Box(Obj("wall", -3, 0.5f, 4));
        Frames(1);
        TownScene.Click(new Vector3(2, 0, 4));
        var run = s.player.GetComponent<Animator>();
        Assert.True(run.GetBool("run") && s.mover.running);
        TownScene.Click(new Vector3(-1, 0, 6));
        var flag = Assert.Single(Host.All("flag_pref(Clone)"));
        Near(new Vector3(-1, 0, 6), flag.transform.position);
        Assert.True(TownScene.RunUntil(() => !run.GetBool("run")));
        Near(new Vector3(-1, 0, 6), s.player.transform.position);
        TownScene.Click(new Vector3(-3, 1, 4));
        Assert.False(run.GetBool("run"));
        Assert.Equal(flag, Assert.Single(Host.All("flag_pref(Clone)")));
        NoErrors();
    }

    [Fact]
    public void Health()
    {
        var s = new TownScene();
        var hp = Add<HpSystem>(Obj("hp"));
        hp.player = s.player;
        var hearts = Numbered(hp, "heart", 5, true);
        Add<AudioSource>(Obj("heartSoundObj"));
        var heart = Add<Heart>(Obj("heart", 3, 0, 3));
        Box(heart.gameObject, 1, true);
        heart.starsfx = Prefab("stars");
        Frames(1);
        heart.transform.position = Vector3.zero;
        Frames(1);
        Assert.True(heart != null);
        s.mover.Health = 3;
        Frames(2);
        Assert.Equal(new[] { true, true, true, false, false }, hearts.Select(h => h.activeSelf));
        heart.transform.position = new Vector3(0, 0, 3);
        Frames(1);
        heart.transform.position = Vector3.zero;
        Frames(2);
        Assert.True(heart == null && s.mover.Health == 4 && Count("stars(Clone)") == 1);
        Assert.True(GameObject.Find("heartSoundObj").GetComponent<AudioSource>().isPlaying);
        s.mover.Health = 0;
        Seconds(1);
        Assert.False(s.mover.loseUI.activeSelf || hearts.Any(h => h.activeSelf));
        Assert.True(TownScene.RunUntil(() => s.mover.loseUI.activeSelf));
        Assert.True(s.camera.GetComponent<CameraFilterPack_Color_BrightContrastSaturation>().Saturation <= 0.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void DeliverTheParts()
    {
        var s = new TownScene();
        Frames(1);
        TownScene.Click(s.partPlace + new Vector3(0, 0, 0.9f));
        Assert.True(TownScene.RunUntil(() => s.partUI.activeSelf));
        Assert.False(s.part.activeSelf);
        Assert.True(s.homeTrigger.activeSelf);
        s.mover.Health = 4;
        TownScene.Click(s.homePlace - new Vector3(0, 0, 0.9f));
        Assert.True(TownScene.RunUntil(() => s.homePart.activeSelf));
        Assert.True(s.nextStreetPart.activeSelf && s.nextPartTrigger.activeSelf && !s.partUI.activeSelf);
        Assert.Equal(2, Count("starsfx(Clone)"));
        Assert.Single(Host.All("heart(Clone)"));
        Assert.Equal(new[] { "take", "put" }, s.sound.GetComponent<AudioSource>().played.Select(c => c.name));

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
        Frames(1);
        s.player.transform.position = new Vector3(20, 0, 0);
        Frames(1);
        Assert.True(last.laser.activeSelf && last.partAllUI.activeSelf && last.homepart.activeSelf);
        Assert.False(last.winUI.activeSelf);
        Seconds(2);
        Assert.True(last.winUI.activeSelf && !last.pauseUI.activeSelf && Time.timeScale == 0);
        NoErrors();
    }
}
