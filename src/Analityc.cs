/*
 * Reports level progress and play sessions as Unity Analytics custom events from one component
 * that survives scene loads; GetInstance builds it on first use. Callers mark LevelStart, count
 * failures with IncNotPassedLevelAttempt, and finish with LevelComplete, while pause and quit send
 * Exit and then the Session event. A currentLevelId of 0 means no level is in progress.
 */
using System;
using UnityEngine.Analytics;
using System.Collections.Generic;
using UnityEngine;

public class Analityc : MonoBehaviour
{
    private static Analityc instance;
    private static GameObject container;

    private int currentLevelId;
    private int notPassedLevelAttempt;
    private int sessionCompleteLevelCount;
    private int totalAttamps;

    private float levelStartTime;

    public void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void Start()
    {
        SessionStart();
    }

    /// <summary>
    /// A pause sends the exit and ends the session; a resume starts a new one.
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

    public static Analityc GetInstance()
    {
        // Unity's bool check on the instance is also false once the component is destroyed, so a
        // new container is built in that case too.
        if (!instance)
        {
            container = new GameObject();
            container.name = "Analityc";
            instance = container.AddComponent(typeof(Analityc)) as Analityc;
        }
        return instance;
    }

    public void LevelStart(int levelId)
    {
        currentLevelId = levelId;
        levelStartTime = Time.time;
    }

    public void LevelComplete(int stars)
    {
        // The saved passage count is incremented before it is reported; for example, a stored 2 is
        // saved and sent as 3.
        var currentPassage = SaveManager.LoadLevelPassage(currentLevelId);
        currentPassage++;
        SaveManager.SaveLevelPassage(currentLevelId, currentPassage);
        Analytics.CustomEvent("LevelComplete",
            new Dictionary<String, System.Object>() {
            { "levelId", currentLevelId },
            { "time", Time.time-levelStartTime },
            { "attemps", notPassedLevelAttempt },
            { "stars", stars },
            { "passage", currentPassage }
            }
             );

        // Clearing the id stops Exit from reporting this finished level, and failures since the
        // last completion are folded into the running total.
        currentLevelId = 0;
        sessionCompleteLevelCount++;
        totalAttamps += notPassedLevelAttempt;
        notPassedLevelAttempt = 0;
    }

    public void Exit()
    {
        if (currentLevelId != 0) {
            Analytics.CustomEvent("Exit",
           new Dictionary<String, System.Object>() {
            { "notPassedLevelAttempt", notPassedLevelAttempt },
            { "notCompleteLevelId", currentLevelId },
           }
            );
        }
    }

    public void SessionStart()
    {
        // Only the completed-level count is reset, so totalAttamps keeps growing across sessions,
        // and the Time.time sent in SessionEnd counts from app start.
        sessionCompleteLevelCount = 0;
    }

    public void SessionEnd()
    {
        Analytics.CustomEvent("Session",
           new Dictionary<String, System.Object>() {
            { "time", Time.time },
            { "levels", sessionCompleteLevelCount },
            { "attemps", totalAttamps },
           }
            );
    }

    public void IncNotPassedLevelAttempt()
    {
        notPassedLevelAttempt++;
    }
}
