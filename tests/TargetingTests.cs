/*
 * Tests target choice and the threat model with hand-built candidates around one cop. Quiet stops
 * the level's own update, so choices happen only on explicit ChooseTarget calls, while Frames
 * still advances time for the cooldowns.
 */
using System.Collections.Generic;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Target choice and the threat model (job 5), on a level whose own frame is paused.
public class TargetingTests : Host
{
    Agent _me;

    void Quiet()
    {
        Start(street: false);
        NewLevel();
        // With loadComplete false the level's own frame does nothing, so only the test's calls
        // pick targets.
        Gc.loadComplete = false;
        _me = Gc.SpawnAgent("Cop", 5f, 5f);
    }

    /// <summary>
    /// By default a candidate is hostile, seen at its current spot and in line of sight. An armed
    /// candidate carries a projectile weapon, which scores highest.
    /// </summary>
    Agent Candidate(float x, bool armed, relStatus rel = relStatus.Hostile)
    {
        Agent c = Gc.SpawnAgent("Thief", x, 5f);
        Relationship r = _me.relationships.SetRelationship(c, rel);
        r.lastSawPosition = c.tr.position;
        r.hasLOS = true;
        if (armed) c.inventory.equippedWeapon = new InvItem { weaponCode = weaponType.WeaponProjectile };
        return c;
    }

    Agent Choose() { return TargetingSystem.ChooseTarget(AiRuntime.StateFor(_me)); }

    [Fact]
    public void OnlyRealCandidatesAreChosen()
    {
        Quiet();
        Agent good = Candidate(15f, false);             // far and unarmed: every other one scores higher
        // Each nearer, armed candidate is ruled out by one flag: ghost, prisoner, an Enemy rather
        // than Hostile relation, blocked pathing, never seen, inactive brain, or dead.
        Candidate(6f, true).ghost = true;
        Candidate(6.2f, true).prisoner = 1;
        Candidate(6.4f, true, relStatus.Enemy);
        _me.relationships.GetRelationship(Candidate(6.6f, true)).blockedFromPathing = true;
        Agent unseen = Candidate(6.8f, true);
        _me.relationships.GetRelationship(unseen).lastSawPosition = UnityEngine.Vector3.zero;
        Candidate(7f, true).brain.active = false;
        Candidate(7.2f, true).dead = true;

        Assert.Same(good, Choose());

        // Being the last attacker makes the unseen one eligible, once the hundred frames have
        // cleared the switch cooldown.
        _me.justHitByAgent = unseen;                    // never seen, but the last attacker
        Frames(100);
        Assert.Same(unseen, Choose());
    }

    [Fact]
    public void SwitchNeedsTheCooldownAndAClearMargin()
    {
        Quiet();
        Agent first = Candidate(9f, false);
        Assert.Same(first, Choose());
        Candidate(8.5f, false);                         // a little closer
        Assert.Same(first, Choose());
        Frames(100);                                    // past the 1.5 s cooldown
        Assert.Same(first, Choose());                   // but not better by the margin
        Agent strong = Candidate(6f, true);
        Assert.Same(strong, Choose());
        // The one switch made is to the strong candidate. The two refusals are the earlier calls
        // that kept the first target.
        Assert.Equal(1, TargetingSystem.SwitchesMade);
        Assert.Equal(2, TargetingSystem.SwitchesRefused);
    }

    [Fact]
    public void FocusFireCapSpreadsTheAttackers()
    {
        Quiet();
        Agent a = Candidate(9f, false), b = Candidate(9.3f, false);
        Agent mate = Gc.SpawnAgent("Cop", 5f, 6f);
        mate.relationships.SetRelationship(a, relStatus.Hostile).lastSawPosition = a.tr.position;
        AgentState mateState = AiRuntime.StateFor(mate);
        Assert.Same(a, TargetingSystem.ChooseTarget(mateState));
        // The census records the mate as one attacker on a.
        TargetingSystem.RebuildCensus(new List<AgentState> { mateState });

        S.MaxAttackersPerTarget.V = 2;
        Assert.Same(a, Choose());
        // With the cap at 1, a is already full, so after the cooldown the choice moves to b.
        S.MaxAttackersPerTarget.V = 1;
        Frames(100);
        Assert.Same(b, Choose());
    }

    [Fact]
    public void WeaponClassesAndBeingOutnumberedShapeTheThreat()
    {
        Quiet();
        Agent x = Gc.SpawnAgent("Goon", 30f, 30f);
        // An unarmed agent scores 1. Fists score below that, and heavier melee damage scores
        // higher.
        Assert.Equal(1f, ThreatModel.WeaponThreat(x));
        var expected = new Dictionary<InvItem, float>
        {
            { new InvItem { weaponCode = weaponType.WeaponProjectile }, 2.4f },
            { new InvItem { weaponCode = weaponType.WeaponThrown }, 1.7f },
            { new InvItem { weaponCode = weaponType.WeaponMelee, invItemName = "Fist" }, 0.8f },
            { new InvItem { weaponCode = weaponType.WeaponMelee, meleeDamage = 30 }, 1.85f },
            { new InvItem { weaponCode = weaponType.WeaponMelee, meleeDamage = 300 }, 2.35f },
        };
        foreach (var kv in expected)
        {
            x.inventory.equippedWeapon = kv.Key;
            Assert.Equal(kv.Value, ThreatModel.WeaponThreat(x), 4);
        }

        Candidate(7f, false);
        Assert.False(ThreatModel.IsOutnumbered(_me));   // 1 hostile against 1 x 1.8
        Candidate(8f, false);
        Assert.True(ThreatModel.IsOutnumbered(_me));    // 2 against 1.8
        _me.relationships.SetRelationship(Gc.SpawnAgent("Cop", 5f, 6f), relStatus.Friendly);
        Assert.False(ThreatModel.IsOutnumbered(_me));   // 2 against 2 x 1.8
    }
}
