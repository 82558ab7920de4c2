/*
 * Starts the plug-in and checks the hook counts, the log lines, and that agent state is created
 * only when the arbitration hook first runs.
 */
using UngodlyStreetsOfRogueAI.Patches;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

public class StartupTests : Host
{
    [Fact] // Job 1: start-up
    public void LoaderStartsPluginAndEveryHookApplies()
    {
        Start();

        Assert.Equal(7, AiPatches.Applied);
        Assert.Equal(0, AiPatches.Failed);
        Assert.Contains("Hooks: 7 applied, 0 failed.", Log.ToString());
        Assert.Contains("Ready. Press F6", Log.ToString());
        Agent cop = A(2);
        // No state exists until the agent's first GoalArbitrate goes through the hook.
        Assert.Null(AiRuntime.PeekState(cop));
        cop.brain.GoalArbitrate();
        Assert.NotNull(AiRuntime.PeekState(cop));
    }
}
