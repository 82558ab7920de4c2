/*
 * Calls the game methods the plug-in hooks (AssessBattle, AssessFlee, GetTeamSize, the sight
 * check, SetPersonalCooldown and GoalArbitrate) on the host's street agents. It compares their
 * results with the stock results, read with MasterEnable off, or with expected scaled values.
 */
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// The game's hooked methods, called as the game calls them.
public class HookTests : Host
{
    [Fact] // Job 6: battle / flee desirability
    public void BattleAndFleeScoresAreRescaled()
    {
        Start();
        Agent player = A(1), cop = A(3), zombie = A(6);
        S.MasterEnable.V = false;
        float stockBattle = cop.relationships.AssessBattle(player), stockFlee = cop.relationships.AssessFlee(player);
        float zombieFlee = zombie.relationships.AssessFlee(player);
        S.MasterEnable.V = true;

        Assert.True(cop.relationships.AssessBattle(player) > stockBattle * 1.5f);   // an enforcer is Aggressive
        Assert.True(cop.relationships.AssessFlee(player) < stockFlee * 0.5f);
        Assert.True(zombieFlee > 0f);
        // Stock flee is positive for the zombie, but with the plug-in on it is forced to 0.
        Assert.Equal(0f, zombie.relationships.AssessFlee(player));                 // zombies never flee
    }

    [Fact] // Job 7: team size
    public void AlliesInTheBackupRadiusJoinTheTeam()
    {
        Start();
        Agent gang = A(4);
        for (int i = 0; i < 3; i++) gang.relationships.SetRelationship(Gc.SpawnAgent("Gangbanger", -2f, 4f + i), relStatus.Friendly);
        Gc.SpawnAgent("Gangbanger", -2f, 40f);      // a stranger, and too far
        gang.relationships.SetRelationship(Gc.agentList[Gc.agentList.Count - 1], relStatus.Friendly);

        // In battle only friends inside the backup radius count, so the friend spawned at y 40 is
        // left out. Out of battle the stock count includes it.
        Assert.Equal(1 + 3, gang.relationships.GetTeamSize(true));   // 4 allies in 18 units x 0.75
        Assert.Equal(1 + 5, gang.relationships.GetTeamSize(false));  // not in battle: the stock count
        S.GroupResponseSetting.V = GroupResponse.EveryoneForThemselves;
        Assert.Equal(1, gang.relationships.GetTeamSize(true));
    }

    [Fact] // Job 8: line of sight
    public void SightRangeChangesForTheCheckAndIsRestored()
    {
        Start();
        S.Profile.V = SkillProfile.Custom;
        Agent player = A(1), cop = A(3);
        // The range the check used must differ from the stored 13.44. The later assertion shows
        // LOSRange is put back after the check.
        float plain = Check(cop);
        Assert.NotEqual(13.44f, plain);
        Assert.Equal(13.44f, cop.LOSRange);

        player.crouching = true;
        Assert.True(Check(cop) < plain);
        player.crouching = false;
        // Putting the player's chunk on lightsOffList counts as darkness and shortens the range.
        Gc.tileInfo.lightsOffList.Add(player.curChunk);
        Assert.True(Check(cop) < plain);
        Gc.tileInfo.lightsOffList.Clear();
        player.rb.velocity = new Vector2(3f, 0f);
        float moving = Check(cop);
        player.sprinting = true;
        // Moving lengthens the range, and sprinting lengthens it further.
        Assert.True(moving > plain && Check(cop) > moving);
        player.rb.velocity = Vector2.zero;
        // A positive rapidFireTimeAfter on the player, which marks recent firing, lengthens the
        // range.
        player.combat.rapidFireTimeAfter = 0.5f;
        Assert.True(Check(cop) > plain);
        player.combat.rapidFireTimeAfter = 0f;
        cop.curAngle = 180f;                        // facing the player: no peripheral penalty
        float ahead = Check(cop);
        Assert.True(ahead > plain);
        // Raising competence to 2 lengthens the range even for the cop already facing the player.
        S.SkillCompetence.V = 2f;
        Assert.True(Check(cop) > ahead);
        Assert.Equal(13.44f, cop.LOSRange);
    }

    /// <summary>
    /// Runs one frame so the game performs its sight check, then returns the range that check used.
    /// </summary>
    static float Check(Agent a)
    {
        Frames(1);
        return a.movement.lastCheckRange;
    }

    [Fact] // Job 10: fire cadence
    public void CooldownIsRescaledByReactionSpeed()
    {
        Start();
        Agent cop = A(3);
        S.SkillReactionSpeed.V = 1.5f;
        cop.combat.SetPersonalCooldown();
        // Reaction speed 1.5 gives a scale of 0.5, so 0.3 x 0.5 = 0.15 s, before any state exists
        // to add a personal factor.
        Assert.Equal(0.3f * 0.5f, cop.combat.personalCooldown, 4);   // no state yet: the global scale only

        cop.brain.GoalArbitrate();
        cop.combat.SetPersonalCooldown();
        // After GoalArbitrate has made a state, its personal scale, clamped to the range 0.5 to 2,
        // multiplies the cooldown as well.
        float personal = Mathf.Clamp(AiRuntime.PeekState(cop).PersonalReactionScale, 0.5f, 2f);
        Assert.Equal(0.3f * 0.5f * personal, cop.combat.personalCooldown, 4);
    }

    [Fact] // Job 11: goal arbitration
    public void StateExistsBeforeTheCharacterFires()
    {
        Start();
        // With the scope set to enforcers and gangs, GoalArbitrate creates a state for the cop but
        // none for the shopkeeper.
        S.Scope.V = AgentScope.EnforcersAndGangs;
        Agent cop = A(3), shopkeeper = Gc.SpawnAgent("Shopkeeper", 3f, 3f);

        cop.brain.GoalArbitrate();
        shopkeeper.brain.GoalArbitrate();

        Assert.NotNull(AiRuntime.PeekState(cop));
        Assert.Null(AiRuntime.PeekState(shopkeeper));
    }
}
