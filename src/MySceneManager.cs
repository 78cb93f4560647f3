/*
 * Static scene-loading helpers: each load first parents a BlackSprite prefab to the main camera as
 * a loading cover, then calls SceneManager.LoadScene by name or build index. Levels are named
 * "level<pack>_<level>" and menus "level<pack>_menu"; GetBuildIndexOfFirstLevel gives the build
 * index where each pack starts. levelNum is a shared counter that LoadLevelScene sets and
 * LoadNextScene increments.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class MySceneManager
{
    public static string CREDITS = "credits";
    public static string MAIN_MENU = "main_menu";
    public static string LEVEL1_MENU = "level1_menu";
    public static string LEVEL2_MENU = "level2_menu";
    public static string LEVEL3_MENU = "level3_menu";
    public static string LEVEL4_MENU = "level4_menu";
    public static string LEVEL_PRE_PREFICS = "level";
    public static string LEVEL_POST_PREFICS = "_menu";

    public static int PACK1_LEVEL1_INDEX = 4;
    public static int levelNum = 0;
    private static void AddLoadingScreen()
    {
        GameObject prefab = Resources.Load("BlackSprite") as GameObject;
        Transform inst = GameObject.Instantiate(prefab.transform);
        // The prefab's own position and rotation become the offset from the camera, so the cover
        // sits at the same place relative to the view.
        inst.parent = Camera.main.transform;
        inst.transform.localPosition = prefab.transform.position;
        inst.localRotation = prefab.transform.rotation;

    }

    public static int GetBuildIndexOfFirstLevel(int pack)
    {
        switch (pack)
        {
            case 1:
                return PACK1_LEVEL1_INDEX;
            case 2:
                // Pack starts are 4, 15, 36 and 57; any other pack value gets the pack 1 start.
                return PACK1_LEVEL1_INDEX + 11;
            case 3:
                return PACK1_LEVEL1_INDEX + 11 + 21;
            case 4:
                return PACK1_LEVEL1_INDEX + 11 + 21 + 21;
            default:
                return PACK1_LEVEL1_INDEX;
        }
    }

    public static string GetLevelNameString(int levelID)
    {
        int pack = 1;
        // Advances while levelID is at or past the pack's start, then steps back one. A levelID
        // below 4 leaves pack 0, which maps to the pack 1 start, so 3 gives "0_0".
        for (; pack <= 4 && levelID - GetBuildIndexOfFirstLevel(pack) >= 0; pack++)
        {
            
        }
        pack--;
        
        // With PACK1_LEVEL1_INDEX at 4, levelID 17 falls in pack 2 (which starts at 15), giving
        // "2_3".
        return pack + "_" + (levelID + 1 - GetBuildIndexOfFirstLevel(pack));
    }

    public static int GetCurrentLevel()
    {
        return SceneManager.GetActiveScene().buildIndex;
    }

    public static void LoadSceneWithLoadingSplash(string str)
    {
        AddLoadingScreen();
        SceneManager.LoadScene(str);
    }

    public static void LoadSceneWithLoadingSplash(int sceneID)
    {
        AddLoadingScreen();
        SceneManager.LoadScene(sceneID);
    }

    public static void LoadNextScene(Scene scene)
    {
        // After "level4_20" there is no next level, so the main menu loads; levelNum is
        // incremented either way.
        if (scene.name != "level4_20")
        {
            LoadSceneWithLoadingSplash(scene.buildIndex + 1);
        }
        else
        {
			LoadSceneWithLoadingSplash(MAIN_MENU);
        }

        levelNum++;
    }

    public static void LoadCurrentScene()
    {
        LoadSceneWithLoadingSplash(SceneManager.GetActiveScene().name);
    }

    public static void LoadMenuScene()
    {
        // The first digit of the active scene's name is the pack: "room2" or "level2_5" yields
        // "level2_menu".
        LoadSceneWithLoadingSplash(LEVEL_PRE_PREFICS + SceneManager.GetActiveScene().name.First(char.IsDigit) + LEVEL_POST_PREFICS);
    }

    public static void LoadLevelScene(int packID, int levelID)
    {
        LoadSceneWithLoadingSplash(LEVEL_PRE_PREFICS + packID + "_" + levelID);
        // SceneManager.LoadScene finishes on the next frame, so scripts in the new scene read the
        // levelNum set here.
        levelNum = levelID;
    }


}
