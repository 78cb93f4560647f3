/*
 * Singleton that reports level screens, completion events, completion timings and in-level exits
 * to GoogleAnalyticsV4. Between calls it keeps the current level id, that level's start time and
 * its failed-attempt count. LevelStart must come before LevelComplete so that both describe the
 * same level.
 */
using UnityEngine;

/// <summary>
/// Google analytic
/// This class intended to refer to analytic functions everywhere from a code.
/// </summary>
public class GoogleAnalytic : MonoBehaviour
{

    public GoogleAnalyticsV4 GAV4;

    /// <summary>
    /// 0 means no level is in progress; Exit logs nothing in that case.
    /// </summary>
    private int currentLevelId;
    private int notPassedLevelAttempt;
    private int sessionCompleteLevelCount;
    private int totalAttamps;

    private float levelStartTime;

    private static GoogleAnalytic _instance;

    public static GoogleAnalytic Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        if (Instance != null)
        {
            // DestroyImmediate(this) removes only this duplicate component, not its GameObject.
            DestroyImmediate(this);
            return;
        }

        _instance = this;
        // Survives scene loads, as Analityc does, so a restarted level keeps its failed attempts.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// A pause logs the exit and stops the session; a resume starts it again.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            Exit();
            SessionEnd();
        }
        else
        {
            SessionStart();
        }
    }

    void OnApplicationQuit()
    {
        Exit();
        SessionEnd();
    }


    public void LevelStart(int levelId)
    {
        currentLevelId = levelId;
        levelStartTime = Time.time;
        GAV4.LogScreen("Level " + MySceneManager.GetLevelNameString(currentLevelId));
    }

    public void LevelComplete(int stars)
    {
        GAV4.LogEvent("Level complete", "Stars", "Level " + MySceneManager.GetLevelNameString(currentLevelId), stars);
        // The interval is the time since LevelStart in whole seconds, truncated toward zero: 12.8
        // s logs 12.
        GAV4.LogTiming(new TimingHitBuilder().SetTimingCategory("Level complete time")
        .SetTimingInterval((long)(Time.time - levelStartTime))
        .SetTimingName("Level " + MySceneManager.GetLevelNameString(currentLevelId)));

        // The attempt count is reported, then reset to 0 together with the level id. After that,
        // an Exit logs nothing until the next LevelStart.
        GAV4.LogEvent("Level complete", "Attemps", "Level " + MySceneManager.GetLevelNameString(currentLevelId), notPassedLevelAttempt);
        currentLevelId = 0;
        sessionCompleteLevelCount++;
        totalAttamps += notPassedLevelAttempt;
        notPassedLevelAttempt = 0;
    }

    public void Exit()
    {
        if (currentLevelId != 0)
        {
            GAV4.LogEvent("Exit", "In Level", "Level " + MySceneManager.GetLevelNameString(currentLevelId), notPassedLevelAttempt);
        }
    }

    public void SessionStart()
    {
        sessionCompleteLevelCount = 0;
        GAV4.StartSession();
    }

    public void SessionEnd()
    {
        GAV4.StopSession();
    }

    /// <summary>
    /// Counts failed attempts on the current level until LevelComplete clears the count.
    /// </summary>
    public void IncNotPassedLevelAttempt()
    {
        notPassedLevelAttempt++;
    }
}
