/*
 * Tests the fire gate by calling Combat.ShootFar and counting shotsFired, either over real frames
 * or at once through Fires. Each test sets the burst, delay and pause settings on the host's
 * street, where A(2) is the far cop and A(3) the near one. The tests then check burst spacing, a
 * block by a friend in the line, by a reaction in progress and by broken morale, and how the burst
 * size comes from the min and max settings.
 */
using System.Collections.Generic;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Job 9: the ranged-fire gate on Combat.ShootFar.
public class FireGateTests : Host
{
    [Fact]
    public void ShotsComeInBurstsAndNotThroughAFriend()
    {
        Start();
        S.BurstMinShots.V = 3f;
        S.BurstMaxShots.V = 3f;
        S.FiringDelaySeconds.V = 0.5f;
        S.BurstPauseSeconds.V = 1f;
        Agent farCop = A(2), nearCop = A(3);
        var shots = new List<float>();
        // Runs up to 900 frames and stops at 9 shots, which is three bursts of 3, recording
        // Time.time at each shot.
        for (int i = 0; i < 900 && shots.Count < 9; i++)
        {
            int before = nearCop.shotsFired;
            Frames(1);
            if (nearCop.shotsFired > before) shots.Add(UnityEngine.Time.time);
        }

        Assert.Equal(0, farCop.shotsFired);             // the near cop stands in his line
        Assert.Equal(9, shots.Count);
        for (int i = 1; i < shots.Count; i++)
        {
            float gap = shots[i] - shots[i - 1];
            // Every third gap crosses from one burst to the next, so it must exceed the 1 s pause
            // plus 75% of the 0.5 s delay, less 0.02 s of slack: 1 + 0.375 - 0.02 = 1.355 s.
            if (i % 3 == 0) Assert.True(gap > 1f + 0.5f * 0.75f - 0.02f);   // pause, then the next burst's delay
            else Assert.True(gap < 0.5f);
        }
    }

    [Fact]
    public void NoShotWhileReactingBrokenOrWithAFriendInTheLine()
    {
        Start();
        S.FiringDelaySeconds.V = 0f;
        S.BurstPauseSeconds.V = 0f;
        Agent player = A(1), farCop = A(2), nearCop = A(3);
        Frames(1);                                   // the game picks the player as his opponent
        AgentState st = AiRuntime.PeekState(farCop);
        Assert.False(Fires(farCop, player));
        // Moving the near cop to (6, 6) clears the line between the far cop and the player.
        nearCop.tr.position = new UnityEngine.Vector3(6f, 6f, 0f);
        Assert.True(Fires(farCop, player));

        ReactionSystem.BeginReaction(st);
        Assert.False(Fires(farCop, player));
        // After 60 frames the reaction no longer blocks the shot.
        Frames(60);
        Assert.True(Fires(farCop, player));

        farCop.health = 5f;
        farCop.inCombat = true;
        MoraleSystem.Tick(st, 20f);
        Assert.True(st.Broken);
        Assert.False(Fires(farCop, player));
    }

    [Fact]
    public void BurstSizeComesFromMinAndMaxAndPauseFollows()
    {
        Start();
        S.FiringDelaySeconds.V = 0f;
        S.BurstPauseSeconds.V = 10f;
        S.BurstMinShots.V = 4f;
        S.BurstMaxShots.V = 2f;                      // below the min: the burst is the min
        Agent player = A(1), cop = A(3);
        cop.brain.GoalArbitrate();

        int burst = 0;
        while (burst < 10 && Fires(cop, player)) burst++;
        Assert.Equal(4, burst);

        S.FiringDelaySeconds.V = 0.4f;
        Frames(601);
        Assert.False(Fires(cop, player));            // a new burst waits for the delay first
    }

    static bool Fires(Agent shooter, Agent target)
    {
        int before = shooter.shotsFired;
        shooter.combat.ShootFar(shooter.relationships.GetRelationship(target), 4f);
        return shooter.shotsFired > before;
    }
}
