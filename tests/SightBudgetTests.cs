/*
 * Counts the sight checks made during the game's frame against a per-frame budget. It also checks
 * that the sight cone is changed only for the length of each check, and that the performance
 * profile and slow frames lower the budget's scale.
 */
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Jobs 5 and 8: the sight checks the game's frame makes, and the frame budget that throttles them.
public class SightBudgetTests : Host
{
    [Fact]
    public void EachSightCheckTakesOneBudgetUnitUpToTheCap()
    {
        Start(street: false);
        // With performance scaling off the scale stays at 1, so the cap is the full 60 checks.
        S.Performance.V = PerfProfile.Off;
        NewLevel();
        Agent watcher = Gc.SpawnAgent("Cop", 1f, 1f);
        // 61 hostiles is one more than the cap, so exactly one check goes unmodified.
        for (int i = 0; i < 61; i++)
            watcher.relationships.SetRelationship(Gc.SpawnAgent("Thief", 30f + i, 30f), relStatus.Hostile);

        Frames(1);

        Assert.Equal(1f, Budget.Scale);
        Assert.Equal(60, Budget.LosChecksThisFrame);
        Assert.Equal(60, PerceptionSystem.SightModifications);
        Assert.Equal(13.44f, watcher.movement.lastCheckRange);   // the 61st ran with the game's own range
    }

    [Fact]
    public void SightConeIsRestoredAfterEveryCheck()
    {
        Start();
        S.SightConeScale.V = 1.5f;

        // After thirty frames every cone is back at 96, although many checks ran with the scale of
        // 1.5.
        Frames(30);

        Assert.True(PerceptionSystem.SightModifications > 30);
        foreach (Agent a in Gc.agentList) Assert.Equal(96f, a.LOSCone);
    }

    [Fact]
    public void ProfileScalesTheBudgetOnceAndSlowFramesLowerIt()
    {
        Start();
        Assert.Equal(PerfProfile.Balanced, S.Performance.V);

        Frames(120);
        // Balanced settles at a scale of 0.8 after two seconds of normal frames.
        Assert.Equal(0.8f, Budget.Scale, 3);

        // Sixty frames at 15 frames per second push the scale further down.
        Frames(60, 1f / 15f);
        Assert.True(Budget.Scale < 0.75f);
    }
}
