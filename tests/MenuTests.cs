/*
 * Checks the stage-select menu against saved progress. Each test starts StageSelect through
 * Game.Start with PlayerPrefs keys such as stageReached, batteryGQuant and scoreN. It then waits
 * briefly so the scene can set itself up, and reads button interactability, visibility, texts and
 * sprites. Because Game.Start deletes every PlayerPrefs key first, a test's progress is exactly
 * what it passes. Clicks and key presses then drive the menu, and Engine.scene shows which scene
 * was loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void StagesPastTheReachedOneAreLockedAndPlayLoadsTheSelectedStage()
    {
        // With stageReached 3, stages 1 to 3 are unlocked and stage 4 is locked, along with its
        // text and G icon.
        Game.Start("StageSelect", ("stageReached", 3));
        Game.Run("wait 0.02");
        Assert.True(Game.Get<Button>("Stage3Button").interactable);
        Assert.False(Game.Get<Button>("Stage4Button").interactable);
        Assert.True(Game.Shown("Stage3Text") && Game.Shown("Stage3G"));
        Assert.False(Game.Shown("Stage4Text") || Game.Shown("Stage4G"));

        // Play with no stage selected stays on StageSelect.
        Game.Run("click Play", "wait 0.02");
        Assert.Equal("StageSelect", Engine.scene);

        // Selecting stage 2 sets the header to "STAGE 2", and Play then loads the scene "Stage2".
        Game.Run("click SelectStage 2");
        Assert.Equal("STAGE 2", Game.Get<Text>("World4Header").text);
        Game.Run("click Play", "wait 0.02");
        Assert.Equal("Stage2", Engine.scene);
    }

    [Fact]
    public void FreshSaveOpensOnlyTheFirstStage()
    {
        // With no saved keys at all, stage 1 is still open and stage 2 is not.
        Game.Start("StageSelect");
        Game.Run("wait 0.02");
        Assert.True(Game.Get<Button>("Stage1Button").interactable);
        Assert.False(Game.Get<Button>("Stage2Button").interactable);
    }

    [Fact]
    public void BackClearDataAndMusicVolume()
    {
        // A saved MuteMusic of 1 silences the menu music, and ClearData writes MuteMusic back to
        // 0.
        Game.Start("StageSelect", ("MuteMusic", 1));
        Game.Run("wait 0.02");
        Assert.Equal(0, Game.Get<AudioSource>("StageSelect").volume);
        Game.Run("click ClearData");
        Assert.Equal(0, PlayerPrefs.GetInt("MuteMusic"));
        Game.Run("click Back", "wait 0.02");
        Assert.Equal("TitleScreen", Engine.scene);

        // Without the mute key the music plays at 0.85. Escape is held across a wait so the frame
        // sees it, and it leads back to the title like Back does.
        Game.Start("StageSelect");
        Game.Run("wait 0.02");
        Assert.Equal(0.85f, Game.Get<AudioSource>("StageSelect").volume);
        Game.Run("press Escape", "wait 0.02", "release Escape");
        Assert.Equal("TitleScreen", Engine.scene);
    }

    [Fact]
    public void OverlappingRangesOpenBothWorldsAndShowNoRequirement()
    {
        // Stage 11 with 5 batteries opens both world 2 and world 3, leaves world 4 locked and
        // shows none of the nine requirement labels.
        Game.Start("StageSelect", ("stageReached", 11), ("batteryGQuant", 5));
        Game.Run("wait 0.02");
        Assert.True(Game.Get<Button>("Next1Button").interactable && Game.Get<Button>("Next2Button").interactable);
        Assert.True(Game.Shown("Next1Image") && Game.Shown("Next2Image"));
        Assert.False(Game.Get<Button>("Next3Button").interactable);
        for (int n = 1; n <= 9; n++)
            Assert.False(Game.Shown("Requirement" + n));
    }

    [Fact]
    public void OnlyTheHighestUnmetRequirementShows()
    {
        // Stage 17 with 7 batteries shows only Requirement3.
        Game.Start("StageSelect", ("stageReached", 17), ("batteryGQuant", 7));
        Game.Run("wait 0.02");
        Assert.True(Game.Shown("Requirement3"));
        Assert.False(Game.Shown("Requirement1") || Game.Shown("Requirement2") || Game.Shown("Requirement4"));
        // Worlds already earned stay open past their stages, and the menu opens on the furthest.
        Assert.True(Game.Get<Button>("Next2Button").interactable && Game.Shown("Next2Image"));
        Assert.False(Game.Get<Button>("Next3Button").interactable);
        Game.Run("wait 3");
        // After three seconds the menu has settled. The asserted targets are 350 apart per world:
        // world 3 at -700 and world 2 at -350.
        Assert.Equal(-700, ((RectTransform)Game.Find("MenuContainer").transform).anchoredPosition3D.x, 0);
    }

    [Fact]
    public void WorldButtonsSlideTheMenuAndLoadOpensTheFurthestWorld()
    {
        Game.Start("StageSelect", ("stageReached", 11), ("batteryGQuant", 5));
        Game.Run("wait 0.02");
        var menu = (RectTransform)Game.Find("MenuContainer").transform;
        Assert.Equal(-70, menu.anchoredPosition3D.x, 3);  // a tenth of the way to world 3
        Game.Run("wait 3");
        Assert.Equal(-700, menu.anchoredPosition3D.x, 0);

        // Calling area 2 slides the menu back to -350, shows "LEVEL 4" and clears the selected
        // stage to 0.
        Game.Run("click SelectStage 12", "click CallArea2", "wait 3");
        Assert.Equal(-350, menu.anchoredPosition3D.x, 0);
        Assert.Equal("LEVEL 4", Game.Get<Text>("World4Header").text);
        Assert.Equal(0, Game.Get<StageSelect>("StageSelect").stageId);
    }

    [Fact]
    public void RequirementsTextAndStageRank()
    {
        // The requirements text echoes batteryGQuant as "x7". Stage 2, which has score2 1, shows
        // BatteryOk; stage 1, which has no score key, shows BatteryEmpty.
        Game.Start("StageSelect", ("stageReached", 3), ("batteryGQuant", 7), ("score2", 1));
        Game.Run("wait 0.02");
        Assert.Equal("x7", Game.Get<Text>("Requirements").text);
        Assert.Equal("BatteryOk", Game.Get<Image>("Stage2G").sprite.name);
        Assert.Equal("BatteryEmpty", Game.Get<Image>("Stage1G").sprite.name);
    }
}
