using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Job 5: the think cycle, every Update.
public class ThinkCycleTests : Host
{
    [Fact]
    public void CycleManagesCharactersAndRetargetsThroughSetOpponent()
    {
        Start(street: false);
        NewLevel();
        Agent player = Gc.SpawnAgent("Player", 2f, 2f, 1);
        player.inventory.equippedWeapon = new InvItem { weaponCode = weaponType.WeaponProjectile };
        Agent cop = Gc.SpawnAgent("Cop", 5f, 5f);
        Agent zombie = Gc.SpawnAgent("Zombie", 9f, 5f);
        cop.enforcer = true;
        cop.relationships.SetRelationship(zombie, relStatus.Hostile);
        cop.relationships.SetRelationship(player, relStatus.Hostile);

        Frames(1);
        Assert.Same(zombie, cop.opponent);      // the game's own pick: the first hated agent in sight
        Assert.Equal(2, AiRuntime.ManagedCount);     // the player steers himself

        Frames(62);                             // the next cycle, CombatUpdateRate (1 s) later
        Assert.Equal(2, AiRuntime.CycleIndex);
        Assert.Same(player, cop.opponent);      // the plug-in's best target, applied with SetOpponent
        Assert.Equal(1, TargetingSystem.TargetsChosen);
        Assert.NotEqual(10f, cop.hearingRange);
        Assert.Equal(Temperament.Aggressive, AiRuntime.PeekState(cop).Temperament);

        Frames(180);                            // standing still past StuckDetectSeconds
        Assert.True(AiRuntime.PeekState(cop).Stuck);
        cop.tr.position = new UnityEngine.Vector3(6f, 5f, 0f);
        Frames(60);
        Assert.False(AiRuntime.PeekState(cop).Stuck);
    }
}
