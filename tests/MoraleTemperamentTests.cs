/*
 * Ticks MoraleSystem, AwarenessSystem and TemperamentSystem by hand on Goons spawned into a quiet
 * level, and Quiet must run first in each test. The tests check that morale drains in a losing
 * fight, breaks and recovers, and that Broken holds until the flee time ends. They cover the
 * steadying effect of a nearby leader and the species that know no fear. They also check that
 * temperament comes first from character flags in a fixed order and then from the weights and the
 * default, and which behaviour state each temperament gives when suspicious or alerted.
 */
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Morale and temperament (job 5), on a level whose own frame is paused.
public class MoraleTemperamentTests : Host
{
    void Quiet()
    {
        Start(street: false);
        NewLevel();
        Gc.loadComplete = false;
    }

    Agent Spawn(float x = 5f) { return Gc.SpawnAgent("Goon", x, 5f); }

    [Fact]
    public void MoraleDrainsInALosingFightBreaksAndRecovers()
    {
        Quiet();
        Agent a = Spawn();
        AgentState st = AiRuntime.StateFor(a);
        a.inCombat = true;
        a.health = 50f;
        MoraleSystem.Tick(st, 1f);
        // At half health in combat, a single 1 s tick lowers morale from full to between 0.96 and
        // 0.97.
        Assert.InRange(st.Morale, 0.96f, 0.97f);
        MoraleSystem.Tick(st, 10f);
        Assert.False(st.Broken);
        // 21 s of ticks in all breaks morale, whereas 11 s did not.
        MoraleSystem.Tick(st, 10f);
        Assert.True(st.Broken);

        a.inCombat = false;
        // Out of combat for 10 s, morale climbs back above 0.3 x 1.35 = 0.405. The agent stays
        // Broken until 8 s later at 60 frames a second, when a short tick clears it.
        MoraleSystem.Tick(st, 10f);
        Assert.True(st.Morale > 0.3f * 1.35f);
        Assert.True(st.Broken);                         // the flee time is not over yet
        Frames(60 * 8);
        MoraleSystem.Tick(st, 0.1f);
        Assert.False(st.Broken);
    }

    [Fact]
    public void LeadersSteadyAndSomeSpeciesKnowNoFear()
    {
        Quiet();
        Agent a = Spawn(), leader = Spawn(6f), zombie = Spawn(7f), robot = Spawn(8f);
        leader.gangLeader = true;
        a.gang = leader.gang = 1;
        a.gangMembers.Add(leader);
        zombie.zombified = true;
        robot.killerRobot = true;
        foreach (Agent x in new[] { a, zombie, robot })
        {
            x.inCombat = true;
            x.health = 10f;
            MoraleSystem.Tick(AiRuntime.StateFor(x), 30f);
        }

        // With a leader of the same gang nearby, morale is expected to stop at 0.3 + 0.25 x 0.5 =
        // 0.425 after 30 s, without breaking. Zombified and killer-robot agents keep full morale.
        Assert.Equal(0.3f + 0.25f * 0.5f, AiRuntime.StateFor(a).Morale, 4);
        Assert.False(AiRuntime.StateFor(a).Broken);
        Assert.Equal(1f, AiRuntime.StateFor(zombie).Morale);
        Assert.Equal(1f, AiRuntime.StateFor(robot).Morale);
        // With the leader moved 35 units away, the same tick now breaks morale.
        leader.tr.position = new UnityEngine.Vector3(40f, 5f, 0f);
        MoraleSystem.Tick(AiRuntime.StateFor(a), 30f);
        Assert.True(AiRuntime.StateFor(a).Broken);
    }

    [Fact]
    public void TemperamentComesFromTheCharacterInOrderThenFromTheSettings()
    {
        Quiet();
        // Spawns a Goon, applies the flags before its state is first made, and returns the
        // temperament that state picked.
        Temperament Of(System.Action<Agent> flags) { Agent a = Spawn(); flags(a); return AiRuntime.StateFor(a).Temperament; }

        // The flags are read in order: zombified beats mustFlee, mustFlee beats wontFlee, and
        // wontFlee beats objectAgent. A projectile weapon alone gives Cautious.
        Assert.Equal(Temperament.Aggressive, Of(a => { a.zombified = true; a.mustFlee = true; }));
        Assert.Equal(Temperament.Coward, Of(a => { a.mustFlee = true; a.wontFlee = true; }));
        Assert.Equal(Temperament.Aggressive, Of(a => { a.wontFlee = true; a.objectAgent = true; }));
        Assert.Equal(Temperament.Passive, Of(a => a.objectAgent = true));
        Assert.Equal(Temperament.Cautious, Of(a => a.inventory.equippedWeapon = new InvItem { weaponCode = weaponType.WeaponProjectile }));

        // With no deciding flag, the weights choose: only the coward weight nonzero gives Coward,
        // and all-zero weights give the default. A flag such as mustFlee still wins over the
        // settings.
        S.PassiveWeight.V = 0f; S.CautiousWeight.V = 0f; S.AggressiveWeight.V = 0f; S.CowardWeight.V = 1f;
        Assert.Equal(Temperament.Coward, Of(a => { }));
        S.CowardWeight.V = 0f;
        Assert.Equal(Temperament.Aggressive, Of(a => { }));
        S.DefaultTemperament.V = Temperament.Passive;
        Assert.Equal(Temperament.Passive, Of(a => { }));
        Assert.Equal(Temperament.Coward, Of(a => a.mustFlee = true));
    }

    [Fact]
    public void CurrentStateFollowsTemperamentAndAlert()
    {
        Quiet();
        Agent player = Gc.SpawnAgent("Player", 2f, 2f, 1);
        // Makes a Goon at x 3 with the flags and an Enemy relation with sight of the player. It is
        // then either hit, which alerts it at once, or ticked in 0.02 s steps until it is
        // suspicious but not alerted.
        AgentState Make(System.Action<Agent> flags, bool alerted)
        {
            Agent a = Spawn(3f);
            flags(a);
            AgentState st = AiRuntime.StateFor(a);
            a.relationships.SetRelationship(player, relStatus.Enemy).hasLOS = true;
            if (alerted) { a.hasJustHitByAgent = true; AwarenessSystem.Tick(st, 0.01f); }
            else while (!AwarenessSystem.IsSuspicious(st)) AwarenessSystem.Tick(st, 0.02f);
            return st;
        }
        System.Action<Agent> coward = a => a.mustFlee = true, aggressive = a => a.wontFlee = true,
            passive = a => a.objectAgent = true, cautious = a => a.inventory.equippedWeapon = new InvItem { weaponCode = weaponType.WeaponProjectile };

        // A Goon with no relation to the player is neither suspicious nor alerted, so its state is
        // NonCombat.
        Assert.Equal(BehaviourState.NonCombat, TemperamentSystem.CurrentState(AiRuntime.StateFor(Spawn())));
        Assert.Equal(BehaviourState.NonCombat, TemperamentSystem.CurrentState(Make(passive, true)));
        Assert.Equal(BehaviourState.Cautious, TemperamentSystem.CurrentState(Make(coward, false)));
        Assert.Equal(BehaviourState.Fleeing, TemperamentSystem.CurrentState(Make(coward, true)));
        Assert.Equal(BehaviourState.Cautious, TemperamentSystem.CurrentState(Make(aggressive, false)));
        AgentState fighter = Make(aggressive, true);
        Assert.Equal(BehaviourState.Aggressive, TemperamentSystem.CurrentState(fighter));
        AgentState careful = Make(cautious, true);
        Assert.Equal(BehaviourState.Cautious, TemperamentSystem.CurrentState(careful));
        // 90 frames, 1.5 s, after the alert, the Cautious temperament turns Aggressive.
        Frames(90);                                     // past CautiousSeconds
        Assert.Equal(BehaviourState.Aggressive, TemperamentSystem.CurrentState(careful));

        fighter.Agent.inCombat = true;
        fighter.Agent.health = 1f;
        // At 1 health in combat, a 30 s tick breaks morale, and a broken fighter flees whatever
        // its temperament.
        MoraleSystem.Tick(fighter, 30f);
        Assert.Equal(BehaviourState.Fleeing, TemperamentSystem.CurrentState(fighter));
    }
}
