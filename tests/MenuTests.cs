using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void SoundSettingsSeedDefaultsToggleAndSurviveTheMenuLoadingAgain()
    {
        var o = Run("prefs", "show Music", "click MusicToggle", "show Music", "show MusicToggle", "click MusicToggle", "show Music",
            "click SFXToggle", "prefs", "button PlayButton Tests");
        Assert.Equal(new[] { "0.5", "0.5" }, Values(o, "Music"));
        Assert.Equal(new[] { "1", "0" }, Values(o, "SFX"));
        Assert.Equal(new[] { "10", "10" }, Values(o, "numContinues"));
        Assert.Equal("0", Values(o, "timesDied")[0]);
        Assert.Equal(new[] { "0.5", "0", "0.5" }, Values(o, "volume"));
        Assert.Equal("musicOff", Values(o, "sprite")[0]);
        Assert.Contains("sound click volume 0", o);

        Application.LoadLevel(0);
        More("wait 0.1");
        Assert.Single(Engine.objects, g => g.name == "Music");
        Assert.Single(Engine.objects, g => g.name == "LeaderBoards");
    }
}
