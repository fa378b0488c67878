/*
 * Checks the title scene. It covers the background picked from stageReached and batteryGQuant, the
 * one-second delay before PlayGame works, the panels that exclude each other, and the mute toggle
 * with its saved setting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleScreenTests
{
    [Theory]
    [InlineData(11, 5, "World3")]  // 11 matches worlds 2 and 3; the later check wins
    [InlineData(48, 40, "World10")]
    [InlineData(30, 12, "World4")]  // past world 4's stages, short of world 5's batteries
    [InlineData(7, 0, null)]  // no range matches: the background is left as it is
    public void BackgroundFollowsSavedProgress(int stageReached, int batteryG, string sprite)
    {
        Game.Start("TitleScreen", ("stageReached", stageReached), ("batteryGQuant", batteryG));
        Game.Run("wait 0.02");
        // With no match the expected name is null, and ?.name yields null when no sprite is set.
        Assert.Equal(sprite, Game.Get<Image>("BG").sprite?.name);
    }

    [Fact]
    public void PlayGameLoadsTheStageListOnlyAfterOneSecond()
    {
        Game.Start("TitleScreen");
        // A click at 0.9 s is ignored; a click at about 1.1 s loads StageSelect.
        Game.Run("wait 0.9", "click PlayGame", "wait 0.02");
        Assert.Equal("TitleScreen", Engine.scene);
        Game.Run("wait 0.2", "click PlayGame", "wait 0.02");
        Assert.Equal("StageSelect", Engine.scene);
    }

    [Fact]
    public void QuitAndOptionsPanelsExcludeEachOther()
    {
        Game.Start("TitleScreen");
        // Escape opens the quit panel and hides Play. Options does nothing while the quit panel is
        // shown.
        Game.Run("wait 0.02", "press Escape", "wait 0.02", "release Escape", "click Options");
        Assert.True(Game.Shown("QuitPanel"));
        Assert.False(Game.Shown("OptionsPanel"));
        Assert.False(Game.Shown("Play"));

        // With options open, Escape does not open the quit panel.
        Game.Run("click CancelExitGame", "click Options", "press Escape", "wait 0.02", "release Escape");
        Assert.False(Game.Shown("QuitPanel"));
        Assert.True(Game.Shown("OptionsPanel"));

        Game.Run("click CloseOptions");
        Assert.False(Game.Shown("OptionsPanel"));
        Assert.True(Game.Shown("Play"));

        Game.Run("click ConfirmExitGame");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void MuteTogglesTheSoundsAndTheTitleAppliesTheSavedSetting()
    {
        Game.Start("TitleScreen");
        // Mute sets the listener volume to 0, shows "X" and saves MuteSound 1; a second click
        // reverses all three.
        Game.Run("wait 0.02", "click Mute");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("X", Game.Get<Text>("MuteText").text);
        Assert.Equal(1, PlayerPrefs.GetInt("MuteSound"));

        Game.Run("click Mute");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("", Game.Get<Text>("MuteText").text);
        Assert.Equal(0, PlayerPrefs.GetInt("MuteSound"));

        // A saved MuteSound is applied on load. The title music ignores the listener volume, so it
        // keeps playing while muted.
        Game.Start("TitleScreen", ("MuteSound", 1));
        Game.Run("wait 0.02");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("X", Game.Get<Text>("MuteText").text);
        var music = Game.Get<AudioSource>("TitleScreen");
        Assert.True(music.isPlaying && music.ignoreListenerVolume);
    }
}
