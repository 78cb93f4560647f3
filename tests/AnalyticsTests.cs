/*
 * Each test plays a level through the test host's engine, either by throws and simulated seconds
 * or by quitting or pausing, and then searches the captured console output. It checks the Unity
 * Analytics events and the "GA" lines printed there, and in one test the saved passage count.
 * LoseLevel builds the lost-level starting state that two of the tests share.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class AnalyticsTests : EngineTest
{
    /// <summary>
    /// Three throws with no arguments, then 3.1 simulated seconds. The assert makes sure the lose
    /// menu is up before a caller goes on, so every later check starts from a lost attempt.
    /// </summary>
    private void LoseLevel()
    {
        PlayLevel();
        Throw();
        Throw();
        Throw();
        Engine.Run(3.1f);
        Assert.True(menus.loseMenu.activeSelf);
    }

    [Fact]
    public void WonLevelSendsItsStarsTimeAndAttemptsAndQuitEndsTheSession()
    {
        PlayLevel();
        Engine.Run(2.1f);
        Throw(0, 1);
        Throw(2);
        // The 0.6 s must cover the 0.5 s delay before the win is shown. Without it, Quit would
        // come before LevelComplete is logged.
        Engine.Run(0.6f);
        Engine.Quit();
        string log = output.ToString();
        // Main starts on the level's 2nd frame (0.04 s); the win shows 0.5 s after the last can falls (2.74 s)
        Assert.Contains("Analytics LevelComplete: levelId=4, time=2.7, attemps=0, stars=2, passage=1", log);
        Assert.Contains("Analytics Session: time=2.84, levels=1, attemps=0", log);
        Assert.Contains("GA screen: Level 1_1", log);
        Assert.Contains("GA event: Level complete/Stars/Level 1_1/2", log);
        Assert.Contains("GA timing: Level complete time/Level 1_1/2", log);
        Assert.Contains("GA event: Level complete/Attemps/Level 1_1/0", log);
        Assert.Contains("GA session stop", log);
        // No Exit event is sent, because the level was won before quitting.
        Assert.DoesNotContain("Exit", log);
        // One completion leaves level 4's saved passage count at 1.
        Assert.Equal(1, SaveManager.LoadLevelPassage(4));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void LeavingALostLevelSendsExitAndSession(bool pause)
    {
        LoseLevel();
        if (pause)
        {
            Engine.Pause(true);
            Engine.Pause(false);
        }
        else Engine.Quit();
        string log = output.ToString();
        // Assert.Single makes sure the lost attempt is reported once, whether the player leaves by
        // pausing or by quitting.
        Assert.Single(Regex.Matches(log, "Analytics Exit: notPassedLevelAttempt=1, notCompleteLevelId=4"));
        Assert.Single(Regex.Matches(log, "GA event: Exit"));
        // A new GA session is logged only on the pause path. Pausing and then resuming starts a
        // session again, while quitting does not.
        Assert.Equal(pause, log.Contains("GA session start"));
        // The session line reports levels=0 and attemps=0 after a loss. The lost attempt appears
        // only in the Exit event.
        Assert.Contains("levels=0, attemps=0", log);
        Assert.Contains("GA event: Exit/In Level/Level 1_1/1", log);
        Assert.Contains("GA session stop", log);
    }

    [Fact]
    public void AttemptsRollIntoTheSessionAndEachCompletionRaisesThePassage()
    {
        LoseLevel();
        for (int i = 0; i < 2; i++)
        {
            PlayLevel();
            Throw(0, 1, 2);
            Engine.Run(0.6f);
        }
        Engine.Quit();
        string log = output.ToString();
        // The loss is counted as one attempt on the first win. The second win starts again from
        // zero attempts and raises the passage to 2.
        Assert.Contains("attemps=1, stars=3, passage=1", log);
        Assert.Contains("attemps=0, stars=3, passage=2", log);
        // The session total counts both wins and the one lost attempt.
        Assert.Contains("levels=2, attemps=1", log);
        Assert.Contains("GA event: Level complete/Attemps/Level 1_1/1", log);
        Assert.DoesNotContain("Exit", log);
        // Exactly one session stop is logged, even after three level plays.
        Assert.Single(Regex.Matches(log, "GA session stop"));
    }

    [Fact]
    public void AnalyticsHaveOneInstanceEach()
    {
        PlayLevel();
        Analityc analytics = Analityc.GetInstance();
        Assert.Same(analytics, Analityc.GetInstance());
        Object.DestroyImmediate(analytics.gameObject);
        // Once the instance is destroyed, GetInstance gives a new object instead of the dead one.
        Assert.NotSame(analytics, Analityc.GetInstance());
        // A second GoogleAnalytic added by hand must not add a second "GA session stop" on quit.
        Go("SecondGoogleAnalytics").AddComponent<GoogleAnalytic>();
        Engine.Quit();
        Assert.Single(Regex.Matches(output.ToString(), "GA session stop"));
    }
}
