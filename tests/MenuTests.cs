/*
 * Checks the menu through Play's scripted runs. It covers the sound toggles and their saved
 * values, across a trip into the random game and back to the menu, and the random-start button's
 * single click and delayed load.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SoundSettingsSeedDefaultsToggleAndSurviveGoingBackToTheMenu()
    {
        var o = Run("prefs", "show Music", "click MusicToggle", "show Music", "click MusicToggle", "show Music", "click SFXToggle", "prefs",
            "button RandomButton Tests", "wait 0.3", "touch Spike1", "wait 1.6", "button Menu MenuClick", "wait 0.3");
        // The two prefs dumps give Music and SFX once each, before and after the toggles. Only SFX
        // changes, from 1 to 0, while the Music clicks show up in the three volume values (0.5,
        // then 0, then 0.5).
        Assert.Equal(new[] { "0.5", "0.5" }, Values(o, "Music"));
        Assert.Equal(new[] { "1", "0" }, Values(o, "SFX"));
        Assert.Equal("10", Values(o, "numContinues")[0]);
        Assert.Equal("0", Values(o, "timesDied")[0]);
        Assert.Equal(new[] { "0.5", "0", "0.5" }, Values(o, "volume"));
        Assert.Contains("sound click volume 0", o);
        Assert.Contains("sound death volume 0", o);
        // The menu load is searched for only after the random game's load, so it proves a return
        // trip.
        Assert.Contains("load scene 0 Menu", o.Substring(o.IndexOf("load scene 2")));
        // Returning to the menu must not duplicate the objects that persist across scenes.
        Assert.Single(Engine.objects, g => g.name == "Music");
        Assert.Single(Engine.objects, g => g.name == "LeaderBoards");
        // The new menu's toggle reads the saved setting.
        Assert.Equal("sfxOff", Get<SpriteRenderer>("SFXToggle").sprite.name);
    }

    [Fact]
    public void RandomStartButtonClicksOnceAndLoadsTheRandomGameAfterADelay()
    {
        // Pressed twice, the button clicks once, and no scene loads within the first 0.2 seconds.
        var o = Run("button RandomButton Tests", "button RandomButton Tests", "wait 0.2");
        Assert.Single(Regex.Matches(o, "sound click"));
        Assert.DoesNotContain("load scene", o.Substring(20));
        Assert.Single(Regex.Matches(More("wait 0.1"), "load scene 2 RandomGame"));
        Assert.True(Get<GameControllerScript>("GameController").random);
    }
}
