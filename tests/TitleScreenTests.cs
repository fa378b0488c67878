using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleScreenTests
{
    [Fact]
    public void PlayGameLoadsTheStageListOnlyAfterOneSecond()
    {
        Game.Start("TitleScreen");
        Game.Run("wait 0.9", "click PlayGame", "wait 0.02");
        Assert.Equal("TitleScreen", Engine.scene);
        Game.Run("wait 0.2", "click PlayGame", "wait 0.02");
        Assert.Equal("StageSelect", Engine.scene);
    }
}
