/*
 * Tests for picking the camera by platform, the VR calibration countdown, the first-level tutorial
 * steps with their OK buttons, and the balloon mini-game. Each test builds its objects with Go
 * under the test host's engine and moves time forward with Run or Frame.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Platform = PlatformManager.PlatformEnum;

public class CameraTutorialTests : EngineTest
{
    /// <summary>
    /// Adds a PlatformManager only when a platform is given. With null there is none, and the first
    /// InlineData row expects the PC camera in that case.
    /// </summary>
    void Level(Platform? platform)
    {
        if (platform != null)
        {
            Go("Platform").AddComponent<PlatformManager>().CurrentPlatform = platform.Value;
        }
        PlayLevel();
    }

    [Theory]
    [InlineData(null, "PCCamera")]
    [InlineData(Platform.PC, "PCCamera")]
    [InlineData(Platform.Fibrum, "FibrumCamera")]
    [InlineData(Platform.GearVR, "GearVRCamera")]
    [InlineData(Platform.FibrumNonVR, "FibrumNonVRCamera")]
    public void OnlyTheCurrentPlatformsCameraIsOn(Platform? platform, string camera)
    {
        Level(platform);
        // The stub's GetComponentsInChildren skips children whose activeSelf is false. Keeping
        // only direct children of the container therefore lists the camera objects still switched
        // on, and exactly one may be.
        Assert.Equal(new[] { camera }, cameras.GetComponentsInChildren<Transform>().Where(t => t.parent == cameras.transform).Select(t => t.name));
        Assert.Equal(camera == "FibrumCamera", Main.Instance.isFibrum);
        Assert.Equal(camera == "FibrumCamera", menus.calibration.activeSelf);
        // A second CameraContainer tests false under the stub's bool operator, meaning it is
        // already null or destroyed.
        Assert.False(Go("OtherCameras").AddComponent<CameraContainer>());
    }

    [Fact]
    public void CalibrationCountsDownAndFoldsTheHeadTurnIntoTheRootYaw()
    {
        cameras = Go("Cameras").AddComponent<CameraContainer>();
        cameras.enabled = false;
        cameras.FibrumCamera = cameras.gameObject;
        GameObject root = Go("Root", cameras.gameObject);
        // The root starts with a yaw of 90 degrees, so the turns below are read relative to that.
        root.transform.localRotation = Quaternion.Euler(0, 90, 0);
        VRCamera tracking = root.AddComponent<VRCamera>();
        Transform head = MainCamera("Eye", Go("vrCamera", root)).transform.parent;
        Calibration calibration = Go("Calibration").AddComponent<Calibration>();
        calibration.gameObject.AddComponent<SpriteRenderer>().enabled = false;
        calibration.timerSP = Go("Timer").AddComponent<SpriteRenderer>();
        Sprite[] sprites = { calibration.sprite3 = new Sprite(), calibration.sprite2 = new Sprite(), calibration.sprite1 = new Sprite() };
        calibration.SendMessage("Calibrate");
        // Calling Calibrate turns the head at once so that its world yaw reads 180.
        Assert.Equal(180, head.rotation.eulerAngles.y, 1);
        // Giving the head a local yaw of 110 is the head turn that calibration must fold into the
        // root.
        head.localRotation = Quaternion.Euler(0, 110, 0);
        Engine.Run(0.5f);
        // After the first 0.5 s and then after each further second, the timer shows sprite3, then
        // sprite2, then sprite1, and tracking stays off.
        foreach (Sprite sprite in sprites)
        {
            Assert.True(calibration.timerSP.enabled && calibration.timerSP.sprite == sprite && !tracking.enabled);
            Engine.Run(1);
        }
        // At the end the timer is hidden and tracking is back on. The calibration's own renderer,
        // switched off earlier, is on again.
        Assert.True(!calibration.timerSP.enabled && tracking.enabled && calibration.GetComponent<SpriteRenderer>().enabled);
        // Starting from 90, the root ends at 70. A head kept at local yaw 110 under it then points
        // at 70 + 110 = 180 again, the heading checked right after Calibrate.
        Assert.Equal(70, root.transform.rotation.eulerAngles.y, 1);
    }

    /// <summary>
    /// Builds a tutorial whose four step objects are its children, each assigned to the matching
    /// field.
    /// </summary>
    static FirstLevelTutorialManager Tutorial()
    {
        FirstLevelTutorialManager tutorial = Go("Tutorial").AddComponent<FirstLevelTutorialManager>();
        GameObject Step(string name) => Go(name, tutorial.gameObject);
        (tutorial.restart, tutorial.home, tutorial.calibration, tutorial.takeBall) = (Step("restart"), Step("home"), Step("calibration"), Step("takeBall"));
        return tutorial;
    }

    /// <summary>
    /// Skip(1) drops the tutorial's own Transform, which comes first. Inactive steps are left out,
    /// so this gives the names of the visible steps, or "" when none is shown.
    /// </summary>
    static string Shown(FirstLevelTutorialManager tutorial) => string.Concat(tutorial.GetComponentsInChildren<Transform>().Skip(1).Select(t => t.name));

    [Theory]
    [InlineData(Platform.Fibrum, "restart,home,calibration,takeBall,")]
    [InlineData(Platform.PC, "restart,home,takeBall,,")]
    public void TutorialStepsAndOkButtonsClearingTheFlags(Platform platform, string steps)
    {
        Level(platform);
        FirstLevelTutorialManager tutorial = Tutorial();
        Go("EndButton").AddComponent<EndFirstTutorial>().tm = tutorial;
        ButtonStopTutorialManager stop = Go("StopTutorial").AddComponent<ButtonStopTutorialManager>();
        Go("OkButton", stop.gameObject).AddComponent<CompleteButtonStopTutorial>().bst = stop;
        Engine.Frame();
        string shown = Shown(tutorial);
        for (int i = 0; i < 3; i++)
        {
            tutorial.SendMessage("ShowNext");
            shown += "," + Shown(tutorial);
        }
        // Both OK buttons' doWindow run last, which gives the empty final entry.
        GameObject.Find("EndButton").SendMessage("doWindow");
        GameObject.Find("OkButton").SendMessage("doWindow");
        Assert.Equal(steps, shown + "," + Shown(tutorial));
        // Made again after the OK buttons, both the tutorial and the stop manager have switched
        // themselves off within one frame.
        tutorial = Tutorial();
        stop = Go("StopTutorial").AddComponent<ButtonStopTutorialManager>();
        Engine.Frame();
        Assert.False(tutorial.gameObject.activeSelf || stop.gameObject.activeSelf);
    }

    [Fact]
    public void MiniGameHidesTheScenesAndSpawnsBalloons()
    {
        GameObject prefab = Engine.Prefab("Baloon");
        prefab.AddComponent<MeshRenderer>();
        // The balloon prefab carries a MeshRenderer and a Baloon whose explosion is a hidden
        // child.
        prefab.AddComponent<Baloon>().explosion = Hidden("Burst", prefab);
        Go("MusicGO");
        Go("Menu");
        Engine.RegisterScene("room1", () =>
        {
            Go("Room");
            GameObject game = Go("Scene");
            game.transform.position = new Vector3(100, 10, -50);
            game.AddComponent<MiniGame>().baloon = prefab;
        });
        // An additive load takes effect at the end of the frame. The 0.54 s run lets the mini-game
        // start and spawn.
        SceneManager.LoadScene("room1", LoadSceneMode.Additive);
        Engine.Run(0.54f);
        // Only MusicGO and the mini-game's own object can still be found. GameObject.Find sees
        // only live objects, so Menu and Room have been hidden.
        Assert.Equal(new[] { "MusicGO", "Scene" }, new[] { "MusicGO", "Menu", "Scene", "Room" }.Where(n => GameObject.Find(n)));
        GameObject[] balloons = SceneManager.GetActiveScene().GetRootGameObjects().Where(o => o.name == "Baloon").ToArray();
        // Five or six balloons are expected after 0.54 s, counted among the root objects of the
        // active scene.
        Assert.InRange(balloons.Length, 5, 6);
        Assert.All(balloons, b =>
        {
            Color c = b.GetComponent<Renderer>().material.color;
            Vector3 p = b.transform.position;
            // Each colour channel is at most 153/255 (0.6). The position lies within 6 of the
            // scene object's x of 100 and z of -50, and within -1 to +2 of its y of 10.
            Assert.True(new[] { c.r, c.g, c.b }.Max() <= 153 / 255f && p.x is >= 94 and <= 106 && p.y is >= 9 and <= 12 && p.z is >= -56 and <= -44);
        });
        GameObject first = balloons[0], hit = balloons[1];
        hit.SendMessage("SelfExplosion");
        Engine.Frame();
        // After SelfExplosion and one frame, the balloon's MeshRenderer tests false and its
        // explosion child is active.
        Assert.True(!hit.GetComponent<MeshRenderer>() && hit.GetComponent<Baloon>().explosion.activeSelf);
        Engine.Run(3);
        // Within 3 s the hit balloon is destroyed while the first survives. Two seconds later, at
        // about 5.54 s in all, the first one is gone as well.
        Assert.True(!hit && first);
        Engine.Run(2);
        Assert.False(first);
    }
}
