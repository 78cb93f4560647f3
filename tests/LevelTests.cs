using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : EngineTest
{
    [Fact]
    public void LevelWonWithTwoBallsShowsTwoStarsAndSavesThem()
    {
        PlayLevel();
        Assert.Equal("room1", SceneManager.GetActiveScene().name);
        Throw(0, 1);
        Throw(2);
        Engine.Run(0.6f);
        Assert.True(menus.winMenu.activeSelf);
        Assert.True(menus.yellow_star2.activeSelf);
        Assert.True(menus.white_star3.activeSelf);
        Assert.Equal(1, SaveManager.LoadLevelStars(4));
    }
}
