/*
 * Checks the game's scripts against the engine's frame loop, with one freshly built scene per
 * test. Load runs Engine.Reset before building, so objects, routines and held axes left by an
 * earlier test don't leak in. Level and Rig wrap Load with a standard level layout and keep the
 * built objects in fields. Each test then sets Input.axes, runs frames with Engine.Run and asserts
 * on positions, angles, active flags or the active scene name. Seeded rolls the game's Random
 * ahead with seed 0 and then reseeds it, so a test knows the values the scripts will draw.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

// Each test builds the objects a scene would hold and runs the stand-in's frames over them.
public class JobsTest
{
    GameObject player;
    UIController ui;

    /// <summary>
    /// Returns the object's existing T when it has one. So At&lt;Transform&gt; gives the object's
    /// own transform, and At&lt;CircleCollider2D&gt; with trigger gives that trigger circle rather
    /// than a second component.
    /// </summary>
    static T At<T>(float x, float y, bool trigger = false) where T : Component, new()
    {
        GameObject o = new GameObject(typeof(T).Name);
        o.transform.position = new Vector3(x, y, 0);
        if (trigger) o.AddComponent<CircleCollider2D>().isTrigger = true;
        return o.GetComponent<T>() ?? o.AddComponent<T>();
    }

    static T Hidden<T>() where T : Component, new()
    {
        T c = At<T>(0, 0);
        c.gameObject.SetActive(false);
        return c;
    }

    static bool Shows(Component c) => c.gameObject.activeInHierarchy;

    /// <summary>
    /// Engine is static, so Reset first destroys whatever an earlier test left. "Suite" is an empty
    /// scene for tests that load onward.
    /// </summary>
    static void Load(Action scene)
    {
        Engine.Reset();
        Engine.scenes["Scene"] = scene;
        Engine.scenes["Suite"] = () => { };
        SceneManager.LoadScene("Scene");
        // One frame loads the scene, the next starts its scripts.
        Engine.Run(.04f);
    }

    // A level: a gameManager, a UIController with its hidden fader and texts, the player, and more.
    void Level(Action more) => Load(() =>
    {
        At<gameManager>(0, 0);
        ui = At<UIController>(0, 0);
        ui.monFader = Hidden<Image>();
        ui.monTexteGagne = Hidden<Text>();
        ui.monTextePerdu = Hidden<Text>();
        playerController joueur = At<playerController>(0, 0);
        player = joueur.gameObject;
        player.tag = "Player";
        joueur.myRB = player.AddComponent<Rigidbody2D>();
        // The speed is 500 here against 50 in the example, and the position ranges asserted below
        // are for this value.
        joueur.vitesseDeplacement = 500;
        player.AddComponent<CircleCollider2D>();
        more();
    });

    /// <summary>
    /// The builder runs inside Level's frames, so rig is set by the time it is returned, and set
    /// adjusts the controller before its Start.
    /// </summary>
    CameraController Rig(Action<CameraController> set)
    {
        CameraController rig = null;
        Level(() =>
        {
            rig = At<CameraController>(0, 0);
            rig.monPlayer = player;
            rig.maCamera = At<Camera>(0, 0).gameObject;
            set(rig);
        });
        return rig;
    }

    // What the game's Random will roll first, from a seed set again for the game.
    static T Seeded<T>(Func<T> roll)
    {
        Random.InitState(0);
        T rolled = roll();
        // Reseeding makes the game's first draws repeat the ones just rolled, provided the scripts
        // draw in the same order as roll.
        Random.InitState(0);
        return rolled;
    }

    static float Angle(CameraController rig) => rig.maCamera.transform.rotation.eulerAngles.z;

    [Fact]
    public void ArrowKeysPushTheBallWhichStopsOnRelease()
    {
        Level(() => { });
        Input.axes["Horizontal"] = 1;
        Engine.Run(1);
        // Pushed every third frame while held, the ball gathers speed.
        Assert.InRange(player.transform.position.x, 60, 100);
        Input.axes["Horizontal"] = 0;
        Engine.Run(.1f);
        float x = player.transform.position.x;
        Engine.Run(1);
        // Once the key is released, the ball has stopped 0.1 s later: x stays unchanged over a
        // further second.
        Assert.Equal(x, player.transform.position.x);
    }

    [Fact]
    public void CameraFollowsThePlayerKeepingItsZ()
    {
        CameraController rig = Rig(r => r.transform.position = new Vector3(0, 0, -10));
        player.transform.position = new Vector3(2, 3, 0);
        Engine.Frame();
        Assert.Equal(new Vector3(2, 3, -10), rig.transform.position);
    }

    [Fact]
    public void CameraZoomsSpinsAndRotatesByTheRolls()
    {
        (float attente, float taille) = Seeded(() => (Random.Range(2f, 6f), Random.Range(1.5f, 7f)));
        CameraController rig = Rig(r => r.doitZoom = true);
        Engine.Run(attente + .6f);
        Assert.Equal(taille, rig.maCamera.GetComponent<Camera>().orthographicSize, 4);

        int tour = Seeded(() => Random.Range(180, 540));
        rig = Rig(r => r.doitSpin = true);
        Engine.Run(3 + tour * .02f + 1);
        Assert.Equal(tour - 1, Angle(rig));

        // One degree each 0.04 s one way until the first flip, then the other way.
        float sens = Seeded(() => Random.Range(5f, 10f));
        rig = Rig(r => r.doitRotate = true);
        Engine.Run(1 + sens);
        // For a roll of 6, the angle must lie between -127 and -123 after 7 s.
        Assert.InRange(Angle(rig), 25 * (1 - sens) - 2, 25 * (1 - sens) + 2);
    }

    [Fact]
    public void SpinAndRotateHoldStillOnceTheGoalIsReached()
    {
        CameraController rig = Rig(r => r.doitSpin = r.doitRotate = true);
        // instance was set by the gameManager's Start during Load's second frame.
        gameManager.instance.aAtteintLeGoal = true;
        Engine.Run(4);
        Assert.Equal(0, Angle(rig));
    }

    [Fact]
    public void BackgroundTurnsClockwise()
    {
        BackgroundManager fond = null;
        Load(() => (fond = At<BackgroundManager>(0, 0)).doitTourner = true);
        Engine.Run(1.4f);
        Assert.InRange(fond.transform.rotation.eulerAngles.z, -20, -15);
    }

    [Fact]
    public void TrapKillsThePlayerAndTheLevelReloadsAlive()
    {
        // Circles of radius 0.5 touch once their centres are less than 1 apart. So the player
        // moving down sets off the trap at (0,-2) once it passes y -1.
        Level(() => At<TrapController>(0, -2, true));
        GameObject avant = player;
        Input.axes["Vertical"] = -1;
        Engine.Run(1);
        Input.axes["Vertical"] = 0;
        Assert.True(gameManager.instance.isDead && Shows(ui.monFader) && Shows(ui.monTextePerdu));
        // By then the level has been rebuilt: player is the new object. The new gameManager took
        // over instance because the destroyed one compares equal to null.
        Engine.Run(2.5f);
        Assert.NotSame(avant, player);
        Assert.False(gameManager.instance.isDead || Shows(ui.monTextePerdu));
    }

    [Fact]
    public void OnlyTheLivePlayerSetsOffTrapsAndGoals()
    {
        Level(() =>
        {
            At<TrapController>(0, -2, true);
            At<GoalManager>(0, -3, true).maSceneSuivante = "Suite";
            // A bare circle at (0,-2.5) overlaps both the trap and the goal from the first frame.
            // The check after 0.1 s shows that neither reacts to it.
            At<CircleCollider2D>(0, -2.5f);
        });
        Engine.Run(.1f);
        Assert.False(gameManager.instance.isDead || gameManager.instance.aAtteintLeGoal || Shows(ui.monFader));
        Input.axes["Vertical"] = -1;
        Engine.Run(1);
        // The player meets the trap at (0,-2) before it can reach the goal at (0,-3).
        Assert.True(gameManager.instance.isDead);
        Assert.False(gameManager.instance.aAtteintLeGoal || Shows(ui.monTexteGagne));
    }

    [Fact]
    public void MovingTrapGoesToEachPointAndWaits()
    {
        TrapQuiBougeManager bouge = null;
        Level(() =>
        {
            bouge = At<TrapQuiBougeManager>(10, 0);
            bouge.myRB = bouge.gameObject.AddComponent<Rigidbody2D>();
            bouge.point1 = At<Transform>(14, 0);
            bouge.point2 = At<Transform>(10, 0);
        });
        Engine.Run(1.5f);
        // After 1.5 s the trap is near point1 at x 14, and after 1.5 s more it is back near point2
        // at x 10.
        Assert.InRange(bouge.transform.position.x, 13.5f, 14);
        Engine.Run(1.5f);
        Assert.InRange(bouge.transform.position.x, 10, 10.5f);
    }

    [Fact]
    public void GoalWinsAndLoadsTheNextScene()
    {
        // The goal at (2,0) is touched once the player's x passes 1.
        Level(() => At<GoalManager>(2, 0, true).maSceneSuivante = "Suite");
        Input.axes["Horizontal"] = 1;
        Engine.Run(1);
        Assert.True(gameManager.instance.aAtteintLeGoal && Shows(ui.monTexteGagne) && Shows(ui.monFader));
        Engine.Run(3);
        Assert.Equal("Suite", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TitleCardsFadeInCrossFadeThenLoadTheNextScene()
    {
        SplitController split = null;
        Load(() =>
        {
            split = At<SplitController>(0, 0);
            split.monTexte1 = At<Text>(0, 0);
            split.monTexte2 = At<Text>(0, 0);
            split.maSceneSuivante = "Suite";
        });
        Engine.Run(.5f);
        Assert.InRange(split.monTexte1.color.a, .3f, .7f);
        Engine.Run(5);
        Assert.Equal((0f, 1f), (split.monTexte1.color.a, split.monTexte2.color.a));
        Engine.Run(2);
        // The scene is still Scene 7.5 s after loading, but it is Suite by 8.5 s.
        Assert.Equal("Scene", SceneManager.GetActiveScene().name);
        Engine.Run(1);
        Assert.Equal("Suite", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MusicCarriesOverSceneLoadsUntilAManagerDestroyer()
    {
        AudioManager musique = null, copie = null;
        Load(() => musique = At<AudioManager>(0, 0));
        // Encore builds a second AudioManager. copie == null below holds because that copy has
        // been destroyed, and destroyed objects compare equal to null.
        Engine.scenes["Encore"] = () => copie = At<AudioManager>(0, 0);
        Engine.scenes["Fin"] = () => At<managerDestroyer>(0, 0);
        SceneManager.LoadScene("Encore");
        Engine.Run(.1f);
        Assert.True(musique != null && musique == AudioManager.instance && copie == null);
        SceneManager.LoadScene("Fin");
        Engine.Run(.1f);
        // The managerDestroyer built by Fin leaves the kept music object destroyed.
        Assert.True(musique == null);
    }

    [Fact]
    public void NeDetruisPasCaKeepsItsObjectOverALoad()
    {
        NeDetruisPasCaManager garde = null;
        Load(() => garde = At<NeDetruisPasCaManager>(0, 0));
        SceneManager.LoadScene("Suite");
        Engine.Run(.1f);
        Assert.True(garde != null);
    }
}
