/*
 * Loads special levels (Tutorial, Custom and HomeBase) over a running street and checks that the
 * AI stands down. The config window closes, timeScale returns to 1, the agents' states are
 * dropped, no cycle runs, and the stand-down is logged only once even when the level loads twice.
 * Loading Normal then logs activation, and the cycle index advances on the next frame.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Gui;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Job 4: level load and stand-down.
public class LevelTests : Host
{
    [Theory]
    [InlineData("Tutorial")]
    [InlineData("Custom")]
    [InlineData("HomeBase")]
    public void SpecialLevelsStandTheAiDownAndNormalOnesWakeIt(string level)
    {
        Start();
        Frames(2);
        Assert.True(AiRuntime.ManagedCount > 0);
        Input.Press(KeyCode.F6);
        Frames(1);
        Assert.True(ConfigWindow.IsOpen);

        Street.Load(Gc, level);
        Assert.False(ConfigWindow.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(AiRuntime.PeekState(A(2)));
        Street.Load(Gc, level);
        Frames(120);
        Assert.Equal(0, AiRuntime.CycleIndex);
        Assert.Single(Regex.Matches(Log.ToString(), "Standing down for this level"));

        Street.Load(Gc, "Normal");
        Assert.Contains("Active for this level.", Log.ToString());
        Frames(1);
        Assert.Equal(1, AiRuntime.CycleIndex);
    }
}
