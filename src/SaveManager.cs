using UnityEngine;

/// <summary>
/// Saves the game progress, the tutorial flags and the bought packs in PlayerPrefs.
/// </summary>
public static class SaveManager
{
    private static string STARS = "stars_";
    private static string PASSAGE = "passage_";
    private static string BOUGHT = "bought_";
    private static string FIRST_LEVEL_TUTORIAL = "first_level_tutorial";
    private static string BUTTON_STOP_TUTORIAL = "button_stop_tutorial";

    /// <summary>
    /// -1 means the level was never passed.
    /// </summary>
    public static int LoadLevelStars(int buildIndex)
    {
        return PlayerPrefs.GetInt(STARS + buildIndex, -1);
    }

    public static void SaveLevelStars(int buildIndex, int stars)
    {
        PlayerPrefs.SetInt(STARS + buildIndex, stars);
        PlayerPrefs.Save();
    }

    public static int LoadLevelPassage(int levelId)
    {
        return PlayerPrefs.GetInt(PASSAGE + levelId, 0);
    }

    public static void SaveLevelPassage(int levelId, int passage)
    {
        PlayerPrefs.SetInt(PASSAGE + levelId, passage);
        PlayerPrefs.Save();
    }

    public static bool FirstLevelTutorial
    {
        get { return PlayerPrefs.GetInt(FIRST_LEVEL_TUTORIAL, 1) == 1; }
        set { PlayerPrefs.SetInt(FIRST_LEVEL_TUTORIAL, value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static bool ButtonStopTutorial
    {
        get { return PlayerPrefs.GetInt(BUTTON_STOP_TUTORIAL, 1) == 1; }
        set { PlayerPrefs.SetInt(BUTTON_STOP_TUTORIAL, value ? 1 : 0); PlayerPrefs.Save(); }
    }

    public static void SetLevelBoughtStatus(int pack, bool bought)
    {
        PlayerPrefs.SetInt(BOUGHT + pack, bought ? 1 : 0);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Clears the stars and passages of build indices 0 to 199 and both tutorial flags; the bought
    /// status stays.
    /// </summary>
    public static void ResetGameProgress()
    {
        for (int i = 0; i < 200; ++i)
        {
            PlayerPrefs.DeleteKey(STARS + i);
            PlayerPrefs.DeleteKey(PASSAGE + i);
        }
        PlayerPrefs.DeleteKey(FIRST_LEVEL_TUTORIAL);
        PlayerPrefs.DeleteKey(BUTTON_STOP_TUTORIAL);
        PlayerPrefs.Save();
    }
}
