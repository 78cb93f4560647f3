using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts on a fresh engine, with the console captured in output.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly StringWriter output = new StringWriter();
    protected GameObject[] cans;
    protected GameMenuManager menus;
    protected CameraContainer cameras;

    protected EngineTest()
    {
        Engine.Reset();
        MySceneManager.levelNum = 0;
        Console.SetOut(output);
    }

    public void Dispose() => Console.SetOut(new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true });

    protected static GameObject Go(string name, GameObject parent = null) => Engine.Make(name, parent);

    protected static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    protected static GameObject MainCamera(string name, GameObject parent = null)
    {
        GameObject camera = Go(name, parent);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    protected static Text Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<Text>();

    protected static GameObject Tagged(string name, string tag)
    {
        GameObject go = Go(name);
        go.tag = tag;
        go.AddComponent<Collider>();
        return go;
    }

    protected static void Trigger(GameObject target, string message, GameObject other) => target.SendMessage(message, other.GetComponent<Collider>());

    /// <summary>Loads a level as the game does (level scene, then room1 and gamePlay additively) with
    /// three cans standing one on each shelf, and runs until the level is set up.</summary>
    protected void PlayLevel(string level = "level1_1", int balls = 3, int extraBalls = 1, bool wind = false, bool activeCameras = false)
    {
        Engine.RegisterScene("room1", () =>
        {
            for (int i = 1; i <= 3; i++)
            {
                Go("Shelf" + i).AddComponent<CanCount>();
            }
        });
        Engine.RegisterScene("gamePlay", () =>
        {
            // Main starts first: GameMenuManager.Start reads its isFibrum, and ShootBall.Instance
            // must not depend on CameraContainer having started.
            Main main = Go("Main").AddComponent<Main>();
            GameObject ball = Engine.Prefab("Ball");
            ball.tag = "Ball";
            ball.AddComponent<Rigidbody>().isKinematic = true;
            ball.AddComponent<Collider>();
            cameras = Go("Cameras").AddComponent<CameraContainer>();
            // Each platform's camera throws; CameraContainer turns on the current one (PC by default).
            // The Fibrum camera is a rig, as Calibration reads it: child 0 holds the VRCamera, then the
            // head, then the eye camera that throws.
            GameObject[] rigs = new[] { "PCCamera", "FibrumCamera", "GearVRCamera", "FibrumNonVRCamera" }.Select(n => n == "FibrumCamera" ? Go(n, cameras.gameObject) : MainCamera(n, cameras.gameObject)).ToArray();
            GameObject tracking = Go("VRCamera", rigs[1]);
            tracking.AddComponent<VRCamera>();
            foreach (GameObject thrower in new[] { rigs[0], MainCamera("Eye", Go("Head", tracking)), rigs[2], rigs[3] })
            {
                thrower.AddComponent<ShootBall>().ballPrefab = ball;
            }
            foreach (GameObject rig in rigs)
            {
                rig.SetActive(activeCameras);
            }
            (cameras.PCCamera, cameras.FibrumCamera, cameras.GearVRCamera, cameras.FibrumNonVRCamera) = (rigs[0], rigs[1], rigs[2], rigs[3]);
            GameObject ui = Go("GameMenu");
            menus = ui.AddComponent<GameMenuManager>();
            menus.winMenu = Hidden("WinMenu", ui);
            menus.winMenu.AddComponent<MenuButtons>();
            menus.loseMenu = Hidden("LoseMenu", ui);
            menus.yellow_star2 = Hidden("YellowStar2", ui);
            menus.yellow_star3 = Hidden("YellowStar3", ui);
            menus.white_star2 = Hidden("WhiteStar2", ui);
            menus.white_star3 = Hidden("WhiteStar3", ui);
            menus.calibration = Go("Calibration", ui);
            main.gameMenuManager = menus;
            Go("Wind").AddComponent<WindManager>().windForce = new Vector3(1, 0, 0);
            GameObject analytics = Go("GoogleAnalytics");
            analytics.AddComponent<GoogleAnalytic>().GAV4 = analytics.AddComponent<GoogleAnalyticsV4>();
        });
        Engine.Open(level, () =>
        {
            LevelManager setup = Go("LevelSetup").AddComponent<LevelManager>();
            setup.ballsCount = balls;
            setup.extraBallsCount = extraBalls;
            setup.enableWind = wind;
            cans = Enumerable.Range(1, 3).Select(n => Tagged("Can" + n, "Can")).ToArray();
        });
        Engine.Run(0.1f);
        for (int i = 0; i < 3; i++)
        {
            Trigger(GameObject.Find("Shelf" + (i + 1)), "OnTriggerEnter", cans[i]);
        }
    }

    /// <summary>Throws one ball and lets the given cans fall off their shelves.</summary>
    protected void Throw(params int[] fallingCans)
    {
        Input.Click();
        Engine.Frame();
        foreach (int i in fallingCans)
        {
            Trigger(GameObject.Find("Shelf" + (i + 1)), "OnTriggerExit", cans[i]);
        }
    }
}
