// The start: plays the engine's part for one short session. It says what each visited scene holds
// (scenes are not files here), runs the frames and acts as the player: clicks, the physics
// messages, and the gaze buttons' calls by name. Everything printed is computed by the game's scripts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static GameObject Go(string name, GameObject parent = null) => Engine.Make(name, parent);

    /// <summary>
    /// Tagged MainCamera and given a Camera, so Camera.main can return it while it is active and
    /// enabled.
    /// </summary>
    static GameObject MainCamera(string name, GameObject parent = null)
    {
        GameObject camera = Go(name, parent);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static Text Label(string name, GameObject parent = null) => Go(name, parent).AddComponent<Text>();

    /// <summary>
    /// Starts the object inactive, so Shown leaves it out until one of the game's scripts activates
    /// it.
    /// </summary>
    static GameObject Hidden(string name, GameObject parent)
    {
        GameObject go = Go(name, parent);
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Names of the given objects that are active in the hierarchy, in argument order and joined by
    /// spaces; gives an empty string if none is.
    /// </summary>
    static string Shown(params GameObject[] objects) => string.Join(" ", objects.Where(o => o.activeInHierarchy).Select(o => o.name));

    /// <summary>
    /// Direct children only, in transform order; for a level button these are its six star objects,
    /// the lock and the fill bar.
    /// </summary>
    static GameObject[] Children(GameObject go) => Enumerable.Range(0, go.transform.childCount).Select(i => go.transform.GetChild(i).gameObject).ToArray();

    static void Main()
    {
        // Subscribed before the first load so that every load, the splash included, prints a line;
        // the engine raises the event after the scene's Awake calls.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine("== scene " + scene.name + " loaded (" + mode + ")");

        Engine.RegisterScene("splash", () =>
        {
            MainCamera("Camera");
            // The platform is set here; in the gamePlay scene only PCCamera carries a ShootBall.
            Go("Platform").AddComponent<PlatformManager>().CurrentPlatform = PlatformManager.PlatformEnum.PC;
            LocalizationManager localization = Go("Localization").AddComponent<LocalizationManager>();
            localization.englishFont = new Font { name = "EnglishFont" };
            localization.russianFont = new Font { name = "RussianFont" };
            // Three seconds on the splash; the 3.1-second run below covers them.
            Go("Splash").AddComponent<InitFinal>().timeInSecondForLoadMainMenu = 3;
        });
        // Filled in by the main_menu builder so the label can be read once that scene has loaded;
        // it stays null until then.
        Text credits = null;
        Engine.RegisterScene("main_menu", () =>
        {
            MainCamera("Camera");
            Go("Menu").AddComponent<MenuManager>();
            GameObject music = Go("MusicGO");
            // A 180-second clip keeps isPlaying true for the rest of this short session once it
            // starts.
            music.AddComponent<AudioSource>().clip = new AudioClip("theme", 180);
            music.AddComponent<NotDestroyObject>();
            credits = Label("CreditsLabel");
            Go("Localizer").AddComponent<MainMenuLocalization>().credits = credits;
        });
        // Three shelves, Shelf1 to Shelf3, matched to cans Can1 to Can3 by the last character of
        // the can's name, which works only up to nine.
        Engine.RegisterScene("room1", () =>
        {
            Go("Room");
            for (int i = 1; i <= 3; i++)
            {
                Go("Shelf" + i).AddComponent<CanCount>();
            }
        });
        GameObject[] levels = null;
        Engine.RegisterScene("level1_menu", () =>
        {
            MainCamera("Camera");
            GameObject menu = Go("Pack1Menu");
            menu.AddComponent<Pack1>();
            levels = Enumerable.Range(1, 10).Select(n => Go("Level" + n, menu)).ToArray();
            foreach (GameObject level in levels)
            {
                foreach (string star in new[] { "Star1", "Star2", "Star3" })
                {
                    // Each level starts with its yellow stars and lock hidden and its white stars
                    // and fill bar shown, so the final printout shows what the game's scripts
                    // switched.
                    Hidden(star + "_y", level);
                    Go(star + "_w", level);
                }
                Hidden("locked", level);
                Go("FillBar", level);
            }
            // Level_Score gets pack 1 and the ten buttons inside the builder, before Awake runs
            // once the builder returns.
            Level_Score score = menu.AddComponent<Level_Score>();
            score.packID = 1;
            score.levelArray = levels;
            LevelMenuLocalization localizer = menu.AddComponent<LevelMenuLocalization>();
            localizer.levelsTitle = new[] { Label("LevelTitle", menu) };
            localizer.menusTitle = new Text[0];
        });
        GameObject[] cans = null;
        Engine.RegisterScene("level1_1", () =>
        {
            LevelManager setup = Go("LevelSetup").AddComponent<LevelManager>();
            // Three balls to throw; extraBallsCount is how many balls ShootBall.AddBall creates
            // each time it is called.
            setup.ballsCount = 3;
            setup.extraBallsCount = 1;
            cans = Enumerable.Range(1, 3).Select(n => Go("Can" + n)).ToArray();
            foreach (GameObject can in cans)
            {
                // Tagged Can and given a Collider, since each shelf is sent that collider in the
                // trigger messages below.
                can.tag = "Can";
                can.AddComponent<Collider>();
            }
        });
        GameMenuManager menus = null;
        Text winTitle = null;
        Engine.RegisterScene("gamePlay", () =>
        {
            // A prefab is outside every scene and gets no calls; it is kinematic, so a clone stays
            // put until ShootBall's Update clears isKinematic and sets its velocity.
            GameObject ball = Engine.Prefab("Ball");
            ball.tag = "Ball";
            ball.AddComponent<Rigidbody>().isKinematic = true;
            ball.AddComponent<Collider>();

            CameraContainer cameras = Go("Cameras").AddComponent<CameraContainer>();
            cameras.PCCamera = MainCamera("PCCamera", cameras.gameObject);
            cameras.PCCamera.AddComponent<ShootBall>().ballPrefab = ball;
            cameras.FibrumCamera = MainCamera("FibrumCamera", cameras.gameObject);
            cameras.GearVRCamera = MainCamera("GearVRCamera", cameras.gameObject);
            cameras.FibrumNonVRCamera = MainCamera("FibrumNonVRCamera", cameras.gameObject);

            GameObject ui = Go("GameMenu");
            menus = ui.AddComponent<GameMenuManager>();
            // The win and lose menus, and the second and third stars of each colour under the win
            // menu, start hidden.
            menus.winMenu = Hidden("WinMenu", ui);
            menus.winMenu.AddComponent<MenuButtons>();
            menus.loseMenu = Hidden("LoseMenu", ui);
            menus.yellow_star2 = Hidden("YellowStar2", menus.winMenu);
            menus.yellow_star3 = Hidden("YellowStar3", menus.winMenu);
            menus.white_star2 = Hidden("WhiteStar2", menus.winMenu);
            menus.white_star3 = Hidden("WhiteStar3", menus.winMenu);
            menus.calibration = Go("CalibrationButton", ui);
            GamePlayLocalization localizer = ui.AddComponent<GamePlayLocalization>();
            winTitle = localizer.winTitle = Label("WinTitle", menus.winMenu);
            localizer.loseTitle = Label("LoseTitle", menus.loseMenu);
            localizer.next = Label("Next", menus.winMenu);
            localizer.menusTitle = new[] { Label("Menu", menus.winMenu) };
            localizer.restartsTitle = new[] { Label("Restart", menus.winMenu) };

            Main main = Go("Main").AddComponent<Main>();
            main.gameMenuManager = menus;
            Go("Wind").AddComponent<WindManager>();
            GameObject analytics = Go("GoogleAnalytics");
            analytics.AddComponent<GoogleAnalytic>().GAV4 = analytics.AddComponent<GoogleAnalyticsV4>();
        });

        // Scene loads wait for the end of a frame, so this single frame builds the splash scene.
        SceneManager.LoadScene("splash");
        Engine.Frame();
        // 3.1 seconds of 0.02-second frames: the splash's 3 seconds plus a few frames for the menu
        // load to finish.
        Engine.Run(3.1f);
        Console.WriteLine("Main menu label: " + credits.text + " (" + credits.font.name + "), music playing: "
            + GameObject.Find("MusicGO").GetComponent<AudioSource>().isPlaying + ", active scene: " + SceneManager.GetActiveScene().name);

        Console.WriteLine("Player picks pack 1");
        MySceneManager.LoadSceneWithLoadingSplash(MySceneManager.LEVEL1_MENU);
        Engine.Run(0.1f);
        Console.WriteLine("Player picks level 1");
        // SendMessage calls LoadLevel1 on the pack menu's components, as its gaze button would.
        GameObject.Find("Pack1Menu").SendMessage("LoadLevel1");
        Engine.Run(0.2f);
        Console.WriteLine("Balls: " + ShootBall.Instance.balls.Count + ", active scene: " + SceneManager.GetActiveScene().name);
        foreach (GameObject can in cans)
        {
            // Puts each can on its shelf through the shelf's trigger message, since the stub
            // physics has no contacts.
            GameObject.Find("Shelf" + can.name.Last()).SendMessage("OnTriggerEnter", can.GetComponent<Collider>());
        }

        // Only two of the three balls are thrown: the first knocks Can1 and Can2 off, the second
        // knocks off Can3.
        for (int thrown = 0; thrown < 2; thrown++)
        {
            // One click; ShootBall's Update throws the next ball on a left button press, and the
            // 0.5-second run lets it fly.
            Input.Click();
            Engine.Run(0.5f);
            // index counts throws, so this prints 1 and then 2; the ball has moved from the camera
            // by its velocity for each frame since.
            Console.WriteLine("Throw " + ShootBall.Instance.index + ": ball at " + ShootBall.Instance.balls[thrown].transform.position);
            foreach (GameObject can in thrown == 0 ? cans.Take(2) : cans.Skip(2))
            {
                Console.WriteLine(can.name + " falls off its shelf");
                GameObject.Find("Shelf" + can.name.Last()).SendMessage("OnTriggerExit", can.GetComponent<Collider>());
            }
        }
        // A further 0.6 seconds before checking which end menu and stars the scripts showed.
        Engine.Run(0.6f);
        Console.WriteLine("Win menu: " + winTitle.text + " | shown: " + Shown(menus.winMenu, menus.loseMenu, menus.yellow_star2,
            menus.yellow_star3, menus.white_star2, menus.white_star3));

        Console.WriteLine("Player goes back to the pack menu");
        // LevelMenu goes to the win menu's MenuButtons, as its gaze button would call it.
        menus.winMenu.SendMessage("LevelMenu");
        Engine.Run(0.1f);
        Console.WriteLine("Level 1 shows: " + Shown(Children(levels[0])));
        Console.WriteLine("Level 2 shows: " + Shown(Children(levels[1])));
        Console.WriteLine("Player quits");
        // Only broadcasts OnApplicationQuit to live components; nothing is unloaded.
        Engine.Quit();
    }
}
