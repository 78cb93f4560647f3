/*
 * Tests scene flow around the menus: splash to main menu, pack menus with stars and locks, buttons
 * after a level, escape, cheats, objects kept across scenes, and pack level numbering. Each test
 * opens scenes through Engine.Open or SceneManager and checks the active scene name after
 * advancing frames or time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : EngineTest
{
    static string Active => SceneManager.GetActiveScene().name;

    [Theory, InlineData(false), InlineData(true)]
    public void SplashGoesToMainMenuAfterDelayOrOnClickAndMenuRoomBecomesActive(bool click)
    {
        GameObject camera = null;
        // The main_menu scene only adds a MenuManager, and that makes room1 the active scene, as
        // asserted below.
        Engine.RegisterScene("main_menu", () => Go("Menu").AddComponent<MenuManager>());
        Engine.Open("splash", () =>
        {
            camera = MainCamera("Camera");
            Object.DontDestroyOnLoad(camera);
            Go("Splash").AddComponent<InitFinal>().timeInSecondForLoadMainMenu = 2;
        });
        // With a 2 s delay, 1.9 s still shows the splash and 2.1 s has left it. A click after only
        // 0.1 s leaves within the next 0.2 s.
        Engine.Run(click ? 0.1f : 1.9f);
        Assert.Equal("splash", Active);
        if (click)
        {
            Input.Click();
        }
        Engine.Run(0.2f);
        Assert.Equal("room1", Active);
        // The camera kept across loads gets a child named BlackSprite as its first child.
        Assert.Equal("BlackSprite", camera.transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void PackMenuShowsSavedStarsAndLocksLevelsAfterAnUnpassedOne()
    {
        // Stars are saved for levels 4 to 6, the first three of pack 1. The last two entries stand
        // for unset levels, which read as -1.
        int[] scores = { 2, 0, 1, -1, -1 };
        for (int i = 0; i < 3; i++)
        {
            SaveManager.SaveLevelStars(4 + i, scores[i]);
        }
        GameObject[] levels = null;
        Engine.Open("level1_menu", () =>
        {
            levels = Enumerable.Range(1, 10).Select(n => Go("Level" + n)).ToArray();
            foreach (GameObject level in levels)
            {
                for (int s = 1; s <= 3; s++)
                {
                    Hidden("Star" + s + "_y", level);
                    Go("Star" + s + "_w", level);
                }
                Hidden("locked", level);
                Go("FillBar", level);
            }
            Level_Score score = Go("Menu").AddComponent<Level_Score>();
            score.packID = 1;
            score.levelArray = levels;
        });
        Engine.Frame();
        for (int i = 0; i < 5; i++)
        {
            Transform level = levels[i].transform;
            for (int s = 1; s <= 3; s++)
            {
                // Yellow stars number score+1: a score of 2 shows 3 yellow stars, 0 shows 1, and
                // -1 shows none. The white stars fill the rest.
                Assert.Equal(s <= scores[i] + 1, level.FindChild("Star" + s + "_y").gameObject.activeSelf);
                Assert.Equal(s > scores[i] + 1, level.FindChild("Star" + s + "_w").gameObject.activeSelf);
            }
            // A level locks only when the level before it has -1. So the fifth level is locked,
            // but the fourth is open because the third has 1.
            bool locked = i > 0 && scores[i - 1] == -1;
            Assert.Equal(locked, level.FindChild("locked").gameObject.activeSelf);
            Assert.Equal(!locked, level.FindChild("FillBar").gameObject.activeSelf);
        }
    }

    [Fact]
    public void PackOneLevelButtonsLoadTheirLevelAndSetItsNumber()
    {
        for (int n = 1; n <= 10; n++)
        {
            // The menu scene is reopened each round, so every LoadLevelN starts from level1_menu.
            Engine.Open("level1_menu", () =>
            {
                MainCamera("Camera");
                Go("Pack1Menu").AddComponent<Pack1>();
            });
            GameObject.Find("Pack1Menu").SendMessage("LoadLevel" + n);
            Engine.Frame();
            Assert.Equal("level1_" + n, Active);
            Assert.Equal(n, MySceneManager.levelNum);
        }
    }

    /// <summary>
    /// Rows: the last level, level4_20, goes on to main_menu. Both retry buttons reload the same
    /// level. LevelMenu from level3_1 goes to level1_menu.
    /// </summary>
    [Theory]
    [InlineData("level1_3", "LoadNextScene", "level1_4")]
    [InlineData("level4_20", "LoadNextScene", "main_menu")]
    [InlineData("level2_5", "LoadCurrentScene", "level2_5")]
    [InlineData("level2_5", "LoadCurrentSceneLeft", "level2_5")]
    [InlineData("level3_1", "LevelMenu", "level1_menu")]
    [InlineData("level1_3", "ExitToMainMenu", "main_menu")]
    public void AfterLevelButtonsLoadTheirScene(string level, string button, string scene)
    {
        PlayLevel(level);
        Object.DontDestroyOnLoad(Go("MusicGO"));
        menus.winMenu.SendMessage(button);
        Engine.Frame();
        Assert.Equal(scene, Active);
        // Only ExitToMainMenu removes the MusicGO object kept across loads, and only LevelMenu
        // logs the Exit analytics line.
        Assert.Equal(button != "ExitToMainMenu", GameObject.Find("MusicGO") != null);
        Assert.Equal(button == "LevelMenu", output.ToString().Contains("Analytics Exit"));
    }

    [Theory]
    [InlineData("main_menu", 0.1f, "main_menu")]
    [InlineData("level_menu", 0.1f, "level2_menu")]
    [InlineData("main_menu", 0.4f, "room2")]
    public void EscapeTapGoesBackAndHoldDoesNothing(string target, float hold, string scene)
    {
        Engine.Open("room2", () =>
        {
            MainCamera("Camera");
            Go("Escape").AddComponent<EscapeButton>().SceneName = target;
        });
        // A 0.1 s tap goes to the target, and "level_menu" from room2 means level2_menu. Holding
        // for 0.4 s stays in room2.
        Input.Press(KeyCode.Escape);
        Engine.Run(hold);
        Input.Release(KeyCode.Escape);
        Engine.Run(0.1f);
        Assert.Equal(scene, Active);
    }

    [Fact]
    public void CheatsChangeProgressOrBoughtStatusAndReloadTheScene()
    {
        // The tutorial flags are cleared first, so ResetGame setting them back to true can be
        // seen.
        SaveManager.FirstLevelTutorial = false;
        SaveManager.ButtonStopTutorial = false;
        Engine.Open("main_menu", () => Go("Cheats").AddComponent<Cheets>());
        // Reads the bought flags of packs 2 to 4, with -1 for a flag never saved.
        string Bought() => string.Concat(new[] { 2, 3, 4 }.Select(p => PlayerPrefs.GetInt("bought_" + p, -1)));
        void Cheat(string name)
        {
            GameObject cheats = GameObject.Find("Cheats");
            cheats.SendMessage(name);
            Engine.Frame();
            // Each cheat reloads main_menu, which destroys the old Cheats object.
            Assert.True(cheats == null);
            Assert.Equal("main_menu", Active);
        }
        Cheat("UnlockAllLevels");
        // UnlockAllLevels gives 2 stars from the first level (build index 4) through the last
        // (76). ResetGame later clears stars and tutorials but keeps purchases, which only
        // ResetPurchase sets to 0.
        Assert.Equal(2, SaveManager.LoadLevelStars(4));
        Assert.Equal(2, SaveManager.LoadLevelStars(76));
        Cheat("PurchaseAll");
        Assert.Equal("111", Bought());
        Cheat("ResetGame");
        Assert.Equal(-1, SaveManager.LoadLevelStars(4));
        Assert.True(SaveManager.FirstLevelTutorial && SaveManager.ButtonStopTutorial);
        Assert.Equal("111", Bought());
        Cheat("ResetPurchase");
        Assert.Equal("000", Bought());
    }

    [Fact]
    public void OneMusicObjectPlaysAcrossScenesAndTheFirstCameraRigStays()
    {
        GameObject music = null, rig = null;
        // This builder runs on every load of main_menu, so music and rig always point to the
        // newest copies.
        Engine.RegisterScene("main_menu", () =>
        {
            music = Go("MusicGO");
            music.AddComponent<AudioSource>().clip = new AudioClip("theme", 180);
            music.AddComponent<NotDestroyObject>();
            rig = Go("Rig", Go("Player"));
            rig.AddComponent<OculusDontDestroy>();
        });
        SceneManager.LoadScene("main_menu");
        Engine.Frame();
        GameObject firstMusic = music, firstRig = rig;
        SceneManager.LoadScene("credits");
        Engine.Run(1);
        Assert.True(firstMusic.GetComponent<AudioSource>().isPlaying);
        // In credits, the first music keeps playing. The rig survives although its Player parent
        // is gone.
        Assert.True(firstRig != null && GameObject.Find("Player") == null);
        SceneManager.LoadScene("main_menu");
        Engine.Run(0.1f);
        // Back in main_menu, the first music object is destroyed and the new one plays. The new
        // rig is destroyed and the first rig stays.
        Assert.True(firstMusic == null && rig == null);
        Assert.Same(music, GameObject.Find("MusicGO"));
        Assert.True(music.GetComponent<AudioSource>().isPlaying);
        Assert.Same(firstRig, GameObject.Find("Rig"));
    }

    /// <summary>
    /// Pack 1 has 10 levels at build indices 4 to 13. Packs 2 to 4 have 20 each, starting right
    /// after the previous pack. Level names are pack_position, so index 13 is 1_10.
    /// </summary>
    [Theory]
    [InlineData(1, 4, 13)]
    [InlineData(2, 15, 34)]
    [InlineData(3, 36, 55)]
    [InlineData(4, 57, 76)]
    public void PackLevelsAreNamedFromBuildIndicesAndRoomsAndLevelsLeadToTheirPackMenu(int pack, int first, int last)
    {
        Assert.Equal(first, MySceneManager.GetBuildIndexOfFirstLevel(pack));
        Assert.Equal(pack + "_1", MySceneManager.GetLevelNameString(first));
        Assert.Equal(pack + "_" + (last - first + 1), MySceneManager.GetLevelNameString(last));
        foreach (string scene in new[] { "room" + pack, "level" + pack + "_2" })
        {
            // From a room or a level of a pack, LoadMenuScene opens that pack's menu.
            Engine.Open(scene, () => MainCamera("Camera"));
            MySceneManager.LoadMenuScene();
            Engine.Frame();
            Assert.Equal("level" + pack + "_menu", Active);
        }
    }
}
