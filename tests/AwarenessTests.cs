/*
 * Drives AwarenessSystem by hand through explicit Tick and Broadcast calls, with Frames(...) used
 * only to move time forward between them. Quiet must run first in each test, because it starts the
 * host without a street, opens a new level and spawns the player that Watcher's relationships
 * point at. The tests check that suspicion rises only from a visible Enemy, holds and then decays,
 * that a hit alerts at once and passes a capped alert to friends in range, and that a real
 * sighting on a running street alerts gang members.
 */
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Suspicion, alerts and shared sightings (job 5), on a level whose own frame is paused.
public class AwarenessTests : Host
{
    Agent _player;

    /// <summary>
    /// Spawns a Gangbanger at (x, 5) with the given status toward the player and sight of him, so
    /// any difference in suspicion comes from the status alone.
    /// </summary>
    Agent Watcher(float x, relStatus toPlayer)
    {
        Agent a = Gc.SpawnAgent("Gangbanger", x, 5f);
        a.relationships.SetRelationship(_player, toPlayer).hasLOS = true;
        return a;
    }

    void Quiet()
    {
        Start(street: false);
        NewLevel();
        Gc.loadComplete = false;
        _player = Gc.SpawnAgent("Player", 2f, 2f, 1);
    }

    [Fact]
    public void SuspicionGrowsOnlyFromAVisibleEnemyAndDecaysAfterTheDelay()
    {
        Quiet();
        AgentState enemy = AiRuntime.StateFor(Watcher(4f, relStatus.Enemy));
        AgentState hostile = AiRuntime.StateFor(Watcher(5f, relStatus.Hostile));
        AgentState blind = AiRuntime.StateFor(Watcher(6f, relStatus.Hate));
        blind.Agent.relationships.GetRelationship(_player).hasLOS = false;

        // Each state gets one 1 s tick: only the visible Enemy gains suspicion, while Hostile with
        // sight and Hate without sight both stay at zero.
        foreach (AgentState st in new[] { enemy, hostile, blind }) AwarenessSystem.Tick(st, 1f);
        Assert.True(enemy.Suspicion > 0f);
        Assert.Equal(0f, hostile.Suspicion);
        Assert.Equal(0f, blind.Suspicion);

        float held = enemy.Suspicion;
        enemy.Agent.relationships.GetRelationship(_player).hasLOS = false;
        // After 4 s without sight, at 60 frames a second, suspicion is expected to hold unchanged.
        // After 2 s more, 6 s in all, a tick lowers it, so the decay delay falls between those two
        // times.
        Frames(60 * 4);
        AwarenessSystem.Tick(enemy, 1f);
        Assert.Equal(held, enemy.Suspicion);
        Frames(60 * 2);
        AwarenessSystem.Tick(enemy, 1f);
        Assert.True(enemy.Suspicion < held);
    }

    [Fact]
    public void HitAlertsAtOnceAndTheAlertReachesAlliesInRange()
    {
        Quiet();
        // Caps each alert call at two responders, so that a3 below is left out by the cap and not
        // by distance.
        S.MaxRespondersPerCall.V = 2;
        Agent caller = Gc.SpawnAgent("Gangbanger", 5f, 5f);
        Agent busy = Gc.SpawnAgent("Gangbanger", 6f, 5f), a1 = Gc.SpawnAgent("Gangbanger", 7f, 5f);
        Agent a2 = Gc.SpawnAgent("Gangbanger", 8f, 5f), a3 = Gc.SpawnAgent("Gangbanger", 9f, 5f);
        Agent far = Gc.SpawnAgent("Gangbanger", 5f, 40f);
        foreach (Agent o in new[] { busy, a1, a2, a3, far }) caller.relationships.SetRelationship(o, relStatus.Friendly);
        // busy is hit first and becomes alerted itself, so the caller's later broadcast must give
        // it no pending response.
        busy.hasJustHitByAgent = true;
        AwarenessSystem.Tick(AiRuntime.StateFor(busy), 0.1f);
        Assert.True(AiRuntime.StateFor(busy).Alerted);

        caller.hasJustHitByAgent = true;
        caller.justHitByAgent = _player;
        AgentState st = AiRuntime.StateFor(caller);
        // The hit alerts the caller at once and its broadcast reaches a1 and a2. a3 is cut by the
        // cap of 2, and far, 35 units away, is out of range.
        AwarenessSystem.Tick(st, 0.1f);
        Assert.True(st.Alerted);
        Assert.False(AiRuntime.StateFor(busy).PendingAlertResponse);
        Assert.True(AiRuntime.StateFor(a1).PendingAlertResponse && AiRuntime.StateFor(a2).PendingAlertResponse);
        Assert.False(AiRuntime.StateFor(a3).PendingAlertResponse);
        Assert.False(AiRuntime.StateFor(far).PendingAlertResponse);

        float arrival = AiRuntime.StateFor(a1).AlertReceivedAtTime;
        AwarenessSystem.Broadcast(st);               // too soon after the last call
        Assert.Equal(arrival, AiRuntime.StateFor(a1).AlertReceivedAtTime);
        // 91 frames is just over 1.5 s. Only then does a repeat broadcast go through and refresh
        // a1's arrival time.
        Frames(91);
        AwarenessSystem.Broadcast(st);
        Assert.True(AiRuntime.StateFor(a1).AlertReceivedAtTime > arrival);

        AgentState listener = AiRuntime.StateFor(a1);
        // Once the alert has arrived, the listener is suspicious but not alerted, and it looks
        // toward the player's position.
        Frames(90);                                  // past the listener's staggered arrival
        AwarenessSystem.Tick(listener, 0.1f);
        Assert.True(AwarenessSystem.IsSuspicious(listener));
        Assert.False(listener.Alerted);
        Assert.Equal(Util.Pos(_player), listener.LastSuspiciousPosition);
    }

    [Fact] // Job 5: a sighting builds suspicion through the game's own sight checks
    public void GangMembersWhoSeeThePlayerBecomeAlerted()
    {
        // A full street run for 200 frames, so the game's own sight checks feed suspicion until
        // A(4) is alerted.
        Start();
        Frames(200);
        Assert.True(AiRuntime.PeekState(A(4)).Alerted);
        Assert.True(AwarenessSystem.AlertedCount > 0);
    }
}
