/*
 * Covers the runner canvas, the scene-switching scripts, a 2D raycast button and the tilt ball.
 * Canvas builds a Canvas_and_movie with its three texts, music, a hero with a Rigidbody, and one
 * hud object that pause hides. Runner and RunnerStartsOnceWhenTheTargetIsFound drive its
 * countdown, movement and pause. The other tests build small scenes of their own and check the
 * loaded level name or index, or the log.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>The runner, its menus and the tilt ball; UI button clicks and the AR target found
/// are the host's calls.</summary>
public class RunnerTests : Game
{
    static Canvas_and_movie Canvas()
    {
        var c = Add<Canvas_and_movie>(Obj("canvas"));
        foreach (var text in new[] { "startText", "scoreText", "timerText" }) Add<Text>(Set(c, text, Obj(text)));
        Add<AudioSource>(c.music = Obj("music"));
        (c.HERO, c.HeroMesh, c.ObjectForCamera, c.ComixUI, c.all) = (Obj("hero"), Obj("mesh", 0, 1), Obj("camera"), Obj("comix"), Obj("all"));
        Add<Rigidbody>(c.HERO);
        (c.speed, c.AngleSpeed, c.MassObjectForOFF) = (100, 100, new[] { Obj("hud") });
        return c;
    }

    static string Shown(GameObject text) => text.GetComponent<Text>().text;

    [Fact]
    public void Runner()
    {
        Add<EventSystem>(Obj("events"));
        var c = Canvas();
        Add<click>(Obj("click")).comixUI = c.ComixUI;
        var movie = Add<MovieImageTarger>(Obj("movie"));
        (movie.ImageTarget, movie.HERO) = (Obj("image target", 0, 0, 5), c.HERO);
        Frames(1);
        // Before any click the score reads X, two spaces, 0; after ScorePlusOne it reads X 1 with
        // a single space.
        Assert.Equal("X  0", Shown(c.scoreText));
        // The click closes the comic and starts a countdown from 3 that drops one step per second.
        // At 3 s the text clears and the run starts with music.
        Click();
        Assert.False(c.ComixUI.activeSelf);
        Assert.Equal("3", Shown(c.startText));
        Seconds(1);
        Assert.Equal("2", Shown(c.startText));
        Seconds(2);
        Assert.True(c.Started && !c.PAUSE && c.music.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("", Shown(c.startText));
        // About one second into the run the timer text changes, and the hero moves forward at 2 to
        // 4 on z.
        Seconds(1.02f);
        Assert.Equal("время: 1:0", Shown(c.timerText));
        var v = c.HERO.GetComponent<Rigidbody>().velocity;
        Assert.InRange(v.z, 2, 4);
        // Holding the mouse at screen x 100 for five frames pushes the hero toward -x.
        Host.mousePosition = new Vector3(100, 300);
        Host.Mouse(0, true);
        Frames(5);
        Host.Mouse(0, false);
        Assert.True(c.HERO.GetComponent<Rigidbody>().velocity.x < 0);
        // The image target stays 5 ahead of the hero on z, and the camera object stays on the
        // hero.
        Near(c.HERO.transform.position + new Vector3(0, 0, 5), movie.ImageTarget.transform.position, 0.1f);
        Near(c.HERO.transform.position, c.ObjectForCamera.transform.position, 0.1f);
        // PauseOn hides the hud and zeroes the velocity. PauseOff shows the hud and clears PAUSE
        // at once, without waiting a frame.
        c.PauseOn();
        Frames(1);
        Assert.False(c.MassObjectForOFF[0].activeSelf);
        Assert.Equal(Vector3.zero, c.HERO.GetComponent<Rigidbody>().velocity);
        c.PauseOff();
        Assert.True(c.MassObjectForOFF[0].activeSelf && !c.PAUSE);
        c.ScorePlusOne();
        Assert.Equal("X 1", Shown(c.scoreText));
        c.GoToMenu();
        Assert.Equal("menu", Application.loadedLevelName);
        movie.GoToMenu();
        NoErrors();
    }

    [Fact]
    public void RunnerStartsOnceWhenTheTargetIsFound()
    {
        var c = Canvas();
        Frames(1);
        // Two calls still give one countdown: by 4.02 s the run has started with blank text, and
        // two seconds later nothing has written to it again.
        c.FindTargetAndStart();
        c.FindTargetAndStart();
        Seconds(4.02f);
        Assert.True(c.Started);
        Assert.Equal("", Shown(c.startText));
        Seconds(2);
        Assert.Equal("", Shown(c.startText));
    }

    [Fact]
    public void EndAndSceneButtons()
    {
        // The EndLevel_SCR trigger sits at the origin. Other entering it changes no level; only
        // Hero_Collider loads menu.
        Box(Obj("end"), 1, true).gameObject.AddComponent<EndLevel_SCR>();
        var other = Body("Other", 5);
        var hero = Body("Hero_Collider", 10);
        Frames(1);
        other.transform.position = Vector3.zero;
        Frames(1);
        Assert.Equal("", Application.loadedLevelName);
        hero.transform.position = Vector3.zero;
        Frames(1);
        Assert.Equal("menu", Application.loadedLevelName);
        var load = Add<Image>(Obj("load"));
        load.enabled = false;
        // StartScene enables the disabled load image and loads Scene1.
        Add<menu_SCR>(Obj("menu")).StartScene();
        Assert.True(load.enabled);
        Assert.Equal("Scene1", Application.loadedLevelName);
        var scenes = Add<buttonsScene>(Obj("buttons"));
        // The four buttons load levels 0 to 3 in order.
        var buttons = new System.Action[] { scenes.menu, scenes.scene1, scenes.scene2, scenes.scene3 };
        for (int i = 0; i < 4; i++)
        {
            buttons[i]();
            Assert.Equal(i, Application.loadedLevel);
        }
    }

    [Fact]
    public void Button2D()
    {
        // An orthographic camera at z -10 looks at two 2D colliders. Each click logs нажал and
        // рей, then the name of the collider hit. Only Button adds Попал, and a click on empty
        // space logs just the first two.
        MainCamera("cam", 0, 0, -10).GetComponent<Camera>().orthographic = true;
        Add<castToButton>(Obj("caster"));
        Add<BoxCollider2D>(Obj("Button", 2, 1));
        Add<BoxCollider2D>(Obj("Sign", -2, 1));
        Click(new Vector3(2, 1, 0));
        Assert.Equal(new[] { "нажал", "рей", "Button", "Попал" }, log);
        log.Clear();
        Click(new Vector3(-2, 1, 0));
        Assert.Equal(new[] { "нажал", "рей", "Sign" }, log);
        log.Clear();
        Click(new Vector3(0, -3, 0));
        Assert.Equal(new[] { "нажал", "рей" }, log);
    }

    [Fact]
    public void TiltBall()
    {
        var cam = Obj("Main Camera");
        Obj("Directional Light");
        var head = Obj("head");
        var ball = Obj("ball");
        var body = Add<Rigidbody>(ball);
        Box(ball);
        Add<move>(ball);
        // A tilt of 0.5 on x gives velocity (4, 0, 0) in one frame, which is 8 per unit of tilt.
        // The head follows 1.7 above the ball, and the camera sits at (0, 5, -5) from it, looking
        // along (0, -1, 1).
        Host.acceleration = new Vector3(0.5f, 0, 0);
        Frames(1);
        Near(new Vector3(4, 0, 0), body.velocity);
        Near(ball.transform.position + new Vector3(0, 1.7f, 0), head.transform.position);
        Near(ball.transform.position + new Vector3(0, 5, -5), cam.transform.position);
        Near(new Vector3(0, -1, 1).normalized, cam.transform.forward);
        Host.Key(KeyCode.UpArrow, true);
        // Holding the up arrow for 120 frames turns the head to within 5 degrees of (1, 0, 0.3).
        Frames(120);
        Assert.InRange(Vector3.Angle(head.transform.forward, new Vector3(1, 0, 0.3f)), 0, 5);
        Host.Key(KeyCode.UpArrow, false);
        body.velocity = Vector3.zero;
        // With ground 0.9 below and no tilt, Space gives an upward velocity of 20. Against a wall
        // 0.9 to the side, a click gives 40.
        Box(Obj("ground", ball.transform.position.x, -0.9f, ball.transform.position.z));
        Host.acceleration = Vector3.zero;
        Frames(1);
        Press(KeyCode.Space);
        Assert.InRange(body.velocity.y, 19.9f, 20.1f);
        body.velocity = Vector3.zero;
        ball.transform.position = new Vector3(ball.transform.position.x, 0, ball.transform.position.z);
        Box(Obj("wall", ball.transform.position.x + 0.9f, 0, ball.transform.position.z));
        Frames(1);
        Click();
        Assert.InRange(body.velocity.y, 39.9f, 40.1f);
        Application.loadedLevelName = "ball level";
        // Dropping the ball to y -201 reloads the current level, and the last log line names that
        // level.
        ball.transform.position = new Vector3(0, -201, 0);
        Frames(1);
        Assert.Equal("LoadLevel ball level", log[^1]);
    }
}
