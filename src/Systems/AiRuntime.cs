/*
 * Drives the per-character AI: each cycle it gathers the characters it may control, gives each a
 * pooled AgentState keyed by agentID, and runs the subsystems in a fixed order for a rotating
 * batch of them. Tick gates cycles by time and measures them; RunCycle builds the managed list,
 * rebuilds the targeting census and advances a cursor; Think runs the per-character step. States
 * persist in a dictionary between cycles and are recycled through a capped pool when characters
 * leave or the level resets. Public counters are written along the way for the debug panel.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using HarmonyLib;
using UnityEngine;

using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    // The heart of the mod.
    //
    // 1. SPREAD THE WORK across cycles. A cycle runs once per CombatUpdateRate
    //    interval and thinks for at most MaxAgentsPerCycle characters (scaled
    //    by the Budget), resuming where the previous cycle left off.
    //
    // 2. WATCH THE CLOCK. Each cycle is timed with Stopwatch and exposed for
    //    the debug panel.
    public static class AiRuntime
    {
        /// <summary>
        /// Keyed by agentID; an entry may still point at an older object with the same ID until
        /// StateFor notices.
        /// </summary>
        private static readonly Dictionary<int, AgentState> _states = new Dictionary<int, AgentState>(256);
        /// <summary>
        /// Recycled states, capped at 256 by both Clear and ReapDeadStates; states released beyond
        /// that are left to the garbage collector.
        /// </summary>
        private static readonly Stack<AgentState> _pool = new Stack<AgentState>(64);
        /// <summary>
        /// Managed states for the current cycle, rebuilt from scratch in every RunCycle and read by
        /// CountInState between cycles.
        /// </summary>
        private static readonly List<AgentState> _live = new List<AgentState>(256);
        /// <summary>
        /// Keys to remove, gathered first because a Dictionary cannot be modified while it is being
        /// enumerated.
        /// </summary>
        private static readonly List<int> _dead = new List<int>(32);

        private static readonly Stopwatch _watch = new Stopwatch();

        /// <summary>
        /// Index into _live where the next batch starts; since _live is rebuilt each cycle, it
        /// marks a position rather than a particular character.
        /// </summary>
        private static int _cursor;
        /// <summary>
        /// Time.time at or after which the next cycle may run.
        /// </summary>
        private static float _nextCycleTime;

        // ---------- status for the debug panel -----------------------------
        public static int   ManagedCount;
        public static int   CycleIndex;
        public static float LastBatchMs;
        public static float LastCycleSeconds;
        public static int   StatesPooled;
        public static int   StatesLive;
        public static int   RefreshedThisCycle;
        public static int   SkippedNotOurs;
        public static int   SkippedOutOfScope;

        // ---------- lifecycle ----------------------------------------------
        public static void Clear()
        {
            // Each state is detached from its character and target before pooling, so pooled
            // states keep no references to the old level's objects.
            foreach (KeyValuePair<int, AgentState> kv in _states)
            {
                AgentState st = kv.Value;
                if (st == null) continue;
                st.Agent = null;
                st.CurrentTarget = null;
                if (_pool.Count < 256) _pool.Push(st);
            }
            _states.Clear();
            _live.Clear();
            _dead.Clear();
            _cursor = 0;
            CycleIndex = 0;
            ManagedCount = 0;
            RefreshedThisCycle = 0;
            SkippedNotOurs = 0;
            SkippedOutOfScope = 0;
            StatesLive = 0;
            StatesPooled = _pool.Count;

            // Every subsystem's own caches are cleared as well, so nothing tied to the old level's
            // characters survives.
            AwarenessSystem.Clear();
            BehaviourSystem.Clear();
            MoraleSystem.Clear();
            ReactionSystem.Clear();
            TargetingSystem.Clear();
            TemperamentSystem.Clear();
            ThreatModel.Clear();
            SpeciesSystem.Clear();
            PerceptionSystem.Clear();
            FactionSystem.Clear();
            Budget.Clear();
        }

        /// <summary>
        /// Returns the state for a character, creating or recycling one on first sight; a null
        /// character or one whose agentID cannot be read yields null. When the stored state belongs
        /// to a different object with the same ID, it is reset in place and gets fresh personal
        /// scales and temperament, just as a new state would.
        /// </summary>
        public static AgentState StateFor(Agent a)
        {
            if (a == null) return null;
            int id;
            try { id = a.agentID; } catch { return null; }

            AgentState st;
            if (_states.TryGetValue(id, out st))
            {
                if (st.Agent != a)
                {
                    // agentID reused for a different object (new round) - refresh.
                    st.Reset(a, id);
                    ReactionSystem.AssignPersonalScales(st);
                    TemperamentSystem.Assign(st);
                }
                return st;
            }

            // Pooled states are reused before allocating, then rebound to this character and ID by
            // Reset.
            st = _pool.Count > 0 ? _pool.Pop() : new AgentState();
            st.Reset(a, id);
            _states[id] = st;
            ReactionSystem.AssignPersonalScales(st);
            TemperamentSystem.Assign(st);
            StatesPooled = _pool.Count;
            return st;
        }

        /// <summary>
        /// Lookup without side effects: unlike StateFor it never creates or resets a state, and
        /// returns null when the stored state belongs to another object with the same ID.
        /// </summary>
        public static AgentState PeekState(Agent a)
        {
            if (a == null) return null;
            try
            {
                AgentState st;
                if (_states.TryGetValue(a.agentID, out st) && st.Agent == a) return st;
            }
            catch { }
            return null;
        }

        // ---------- scope ----------------------------------------------------
        public static bool InScope(Agent a)
        {
            // Dead characters, ones this client may not control, and the local player's character
            // while under the player's own control are rejected before the Scope setting is
            // consulted. Only the control and scope rejections bump the debug counters, and any
            // exception counts as out of scope.
            if (a == null) return false;
            try
            {
                if (!Util.Alive(a)) return false;
                if (!NetGuard.MayControl(a)) { SkippedNotOurs++; return false; }

                // Never fight the player's own intent.
                if (a.isPlayer > 0 && a.localPlayer && !a.outOfControl) return false;

                // Mind-controlled characters belong to the player themselves.
                if (a.isPlayer > 0 && !S.AffectMindControlled.V && a.outOfControl) return false;

                // Example: under HostilesOnly, a character that is not in combat, fleeing,
                // battling or holding an opponent is skipped.
                switch (S.Scope.V)
                {
                    case AgentScope.NonPlayerOnly:
                        if (a.isPlayer > 0) { SkippedOutOfScope++; return false; }
                        break;
                    case AgentScope.HostilesOnly:
                        if (!IsFighting(a)) { SkippedOutOfScope++; return false; }
                        break;
                    case AgentScope.EnforcersAndGangs:
                        if (!FactionSystem.IsEnforcer(a) && !FactionSystem.IsGangMember(a))
                        { SkippedOutOfScope++; return false; }
                        break;
                    case AgentScope.Everyone:
                    default:
                        break;
                }

                // Checked after the scope switch, so the follower filter applies under every scope
                // setting.
                if (!S.AffectPlayerFollowers.V && IsPlayerFollower(a))
                {
                    SkippedOutOfScope++;
                    return false;
                }
                return true;
            }
            catch { return false; }
        }

        private static bool IsFighting(Agent a)
        {
            try { return a.inCombat || a.inFleeCombat || a.isBattling || a.hasOpponent; }
            catch { return false; }
        }

        private static bool IsPlayerFollower(Agent a)
        {
            // A character counts as a follower if its relationship toward any character in the
            // game's player list is Friendly or Loyal; a missing list or a thrown exception means
            // it is not.
            try
            {
                GameController gc = GameRefs.GC;
                if (gc == null || gc.playerAgentList == null || a.relationships == null) return false;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    Agent p = gc.playerAgentList[i];
                    if (p == null) continue;
                    relStatus r = a.relationships.GetRelCode(p);
                    if (r == relStatus.Friendly || r == relStatus.Loyal) return true;
                }
            }
            catch { }
            return false;
        }

        // ---------- the think cycle ------------------------------------------
        public static void Tick()
        {
            if (!S.MasterEnable.V) return;
            if (!NetGuard.PluginMayRun()) return;

            GameController gc = GameRefs.GC;
            if (gc == null || !gc.loadComplete) return;

            // Frame accounting starts every frame, even when no cycle is due, so the budget also
            // sees the frames between cycles.
            Budget.BeginFrame();

            float now = Time.time;
            if (now < _nextCycleTime) return;

            // Interval between cycles: the configured rate, at least 0.02 s, divided by the
            // network rate scale, itself floored at 0.05. Example: rate 0.1 at a scale of 0.5
            // gives a cycle every 0.2 s; a scale of 0.01 is treated as 0.05 and gives one every 2
            // s.
            float rate = Mathf.Max(0.02f, S.CombatUpdateRate.V) / Mathf.Max(0.05f, NetGuard.RateScale());
            // Scheduled from now rather than from the previous deadline, so a late frame pushes
            // later cycles back instead of causing catch-up cycles.
            _nextCycleTime = now + rate;
            LastCycleSeconds = rate;

            _watch.Reset();
            _watch.Start();
            // The interval doubles as the base time step for every character thought about in this
            // cycle.
            try { RunCycle(gc, rate); }
            catch (Exception e) { Log.Exception("AI cycle", e); }
            _watch.Stop();
            LastBatchMs = (float)_watch.Elapsed.TotalMilliseconds;
        }

        private static void RunCycle(GameController gc, float dt)
        {
            CycleIndex++;
            Budget.BeginCycle();
            FactionSystem.BeginCycle();
            RefreshedThisCycle = 0;
            SkippedNotOurs = 0;
            SkippedOutOfScope = 0;

            List<Agent> agents = gc.agentList;
            // A missing or empty agent list zeroes the managed count and leaves stored states
            // untouched; otherwise stale states are reaped on every 32nd cycle, when the low five
            // bits of CycleIndex are zero.
            if (agents == null || agents.Count == 0) { ManagedCount = 0; return; }

            // Reap states for characters that have left the run.
            if ((CycleIndex & 31) == 0) ReapDeadStates();

            // Collect the managed set.
            _live.Clear();
            int managed = 0;
            // Every in-scope character gets a state here, including those outside this cycle's
            // batch, so the targeting census below sees the whole managed set.
            for (int i = 0; i < agents.Count; i++)
            {
                Agent a = agents[i];
                if (a == null) continue;
                if (!InScope(a)) continue;
                AgentState st = StateFor(a);
                if (st == null) continue;
                _live.Add(st);
                managed++;
            }
            ManagedCount = managed;
            StatesLive = _states.Count;
            if (managed == 0) return;

            TargetingSystem.RebuildCensus(_live);

            // How many this cycle, shrunk by the frame budget if needed.
            int batch = Mathf.Max(1, Mathf.RoundToInt(S.MaxAgentsPerCycle.V * Budget.Scale));
            // Example: 20 per cycle at a budget scale of 0.5 gives 10; with only 7 managed the
            // batch becomes 7, and a scale near zero still yields 1.
            if (batch > managed) batch = managed;

            // The managed set can shrink between cycles, so a cursor past its end restarts at the
            // front.
            if (_cursor >= managed) _cursor = 0;

            for (int i = 0; i < batch; i++)
            {
                // Wrap-around example: 25 managed, cursor 20 and batch 10 think for entries 20 to
                // 24 then 0 to 4, and the cursor moves on to 5.
                int idx = (_cursor + i) % managed;
                AgentState st = _live[idx];
                if (st == null || st.Agent == null) continue;
                // A failure for one character is swallowed so the rest of the batch still runs; it
                // is logged only with verbose logging and is not counted as refreshed.
                try
                {
                    Think(st, dt);
                    RefreshedThisCycle++;
                }
                catch (Exception e)
                {
                    if (S.VerboseLogging.V) Log.Exception("Thinking for a character", e);
                }
            }
            _cursor = (_cursor + batch) % managed;
        }

        /// <summary>
        /// Runs the per-character pipeline in a fixed order: species census, hearing, personal
        /// scales, awareness and morale ticks, temperament census, then targeting, sighting
        /// broadcast and movement tracking.
        /// </summary>
        private static void Think(AgentState st, float dt)
        {
            Agent a = st.Agent;
            if (a == null) return;

            float attn = Budget.AttentionFor(a);
            // Attention of 0.001 or less skips the character for this cycle, timestamps included.
            // Otherwise, for example, a 0.2 s cycle at attention 0.5 gives a 0.4 s step, and
            // attention below 0.05 is treated as 0.05, so the step grows at most twentyfold.
            if (attn <= 0.001f) return;

            // When a character gets less attention, the time step is stretched
            // so that the time it was still ageing is not lost.
            float effDt = dt / Mathf.Max(0.05f, attn);

            // Set only when the character actually thinks, so these show when it last had a full
            // turn.
            st.LastFullCycle = CycleIndex;
            st.LastThinkTime = Time.time;

            SpeciesSystem.Census(a);

            if (S.HearingEnabled.V) PerceptionSystem.ApplyHearing(a);

            if (S.ReactionsEnabled.V) ReactionSystem.AssignPersonalScales(st);

            if (S.ThreatAccumulationEnabled.V) AwarenessSystem.Tick(st, effDt);
            if (S.MoraleEnabled.V) MoraleSystem.Tick(st, effDt);
            TemperamentSystem.Census(st);

            if (S.TargetingEnabled.V)
            {
                // ApplyTarget is called only when ChooseTarget returns a target, and it is given
                // the state rather than the target itself.
                Agent t = TargetingSystem.ChooseTarget(st);
                if (t != null) TargetingSystem.ApplyTarget(st);
            }

            if (S.ShareSightingsWithAllies.V && AwarenessSystem.IsSuspicious(st))
                AwarenessSystem.Broadcast(st);

            TrackMovement(st, effDt);
        }

        /// <summary>
        /// Marks a character stuck once it has stayed within 0.04 units (squared threshold 0.0016)
        /// of its last recorded position for StuckDetectSeconds of real game time. LastPosition
        /// moves only when the character clears that threshold, so slow creeping still adds up and
        /// eventually resets the timer. A zero LastPosition means nothing recorded yet, and a
        /// StuckSince of zero means the clock is not running, so the first still call starts it.
        /// </summary>
        private static void TrackMovement(AgentState st, float dt)
        {
            if (!S.PathingEnabled.V) return;
            Vector3 p = Util.Pos(st.Agent);
            if (st.LastPosition == Vector3.zero) { st.LastPosition = p; return; }
            float moved = Util.DistSq(p, st.LastPosition);
            const float minMove = 0.0016f;
            if (moved < minMove)
            {
                if (st.StuckSince <= 0f) st.StuckSince = Time.time;
                else if (Time.time - st.StuckSince >= S.StuckDetectSeconds.V) st.Stuck = true;
            }
            else
            {
                st.StuckSince = 0f;
                st.Stuck = false;
                st.LastPosition = p;
            }
        }

        private static void ReapDeadStates()
        {
            // A state counts as gone when it is null, its character is null or inactive, or
            // checking the character throws; gone states return to the pool under the same 256 cap
            // as Clear.
            _dead.Clear();
            foreach (KeyValuePair<int, AgentState> kv in _states)
            {
                AgentState st = kv.Value;
                if (st == null) { _dead.Add(kv.Key); continue; }
                Agent a = st.Agent;
                bool gone;
                try { gone = a == null || !a.gameObject.activeSelf; }
                catch { gone = true; }
                if (gone) _dead.Add(kv.Key);
            }
            for (int i = 0; i < _dead.Count; i++)
            {
                AgentState st;
                if (_states.TryGetValue(_dead[i], out st))
                {
                    _states.Remove(_dead[i]);
                    if (st != null && _pool.Count < 256)
                    {
                        st.Agent = null;
                        st.CurrentTarget = null;
                        _pool.Push(st);
                    }
                }
            }
            _dead.Clear();
            StatesPooled = _pool.Count;
            StatesLive = _states.Count;
        }

        // ---------- queries for the panel -------------------------------------
        public static int CountInState(BehaviourState want)
        {
            // Counts over the latest cycle's managed list, so the figure can lag by up to one
            // cycle; characters whose state query throws are left out.
            int n = 0;
            for (int i = 0; i < _live.Count; i++)
            {
                AgentState st = _live[i];
                if (st == null || st.Agent == null) continue;
                try { if (TemperamentSystem.CurrentState(st) == want) n++; }
                catch { }
            }
            return n;
        }
    }
}
