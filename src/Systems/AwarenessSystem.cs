/*
 * Tracks a per-agent suspicion level that rises while a hostile agent is in line of sight or the
 * agent has just been hit, and that decays after a quiet period. When suspicion crosses the aware
 * threshold the agent becomes alerted, starts a reaction and shares the sighting with nearby
 * allies. Broadcast does not alert allies at once. It marks each one with a pending response and a
 * delayed receive time, and that ally's own Tick applies it later. When threat accumulation is
 * off, Alerted just mirrors the game's combat flags and suspicion is left alone. The static
 * counters keep adding up across ticks until Clear resets them.
 */
using System; using System.Collections.Generic; using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg; using UngodlyStreetsOfRogueAI.Core;
namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class AwarenessSystem
    {
        /// <summary>
        /// SuspiciousCount and AlertedCount go up once per Tick while an agent sits in that band,
        /// so they count agent-ticks, not distinct agents.
        /// </summary>
        public static int SuspiciousCount, AlertedCount, AlertsBroadcast;
        public static void Clear() { SuspiciousCount = 0; AlertedCount = 0; AlertsBroadcast = 0; }
        public static void Tick(AgentState st, float dt)
        {
            if (!S.ThreatAccumulationEnabled.V)
            { st.Alerted = st.Agent != null && (st.Agent.inCombat || st.Agent.isBattling); return; }
            Agent a = st.Agent; if (a == null) return; float now = Time.time;
            float gain = 0f;
            Agent seen = BestVisibleThreat(a);
            if (seen != null)
            {
                float d = Util.Dist(Util.Pos(a), Util.Pos(seen));
                // The floor of 1 keeps the division below finite when the effective sight range is
                // zero or tiny.
                float range = Mathf.Max(1f, PerceptionSystem.EffectiveSightRange(a, seen));
                // Gain falls off with the square of proximity. At d=5 and range=10, prox is 0.5
                // and gain is 0.25×AttentionRate. An agent beyond range gets zero gain but still
                // refreshes the remembered position and stimulus time.
                float prox = Util.Clamp01(1f - d / range);
                gain += prox * prox * S.AttentionRate.V;
                st.LastSuspiciousPosition = Util.Pos(seen); st.HasSuspiciousPosition = true;
                st.LastStimulusTime = now;
            }
            // Being hit lifts suspicion to at least 0.1 above the aware threshold, so the same
            // tick crosses into alerted. Exceptions from reading the game's hit fields are
            // swallowed.
            try { if (a.hasJustHitByAgent) { st.Suspicion = Mathf.Max(st.Suspicion, S.AwareThreshold.V + 0.1f);
                    st.LastStimulusTime = now;
                    if (a.justHitByAgent != null) { st.LastSuspiciousPosition = Util.Pos(a.justHitByAgent); st.HasSuspiciousPosition = true; } } } catch { }
            // Decay starts only after UnawareDelaySeconds with no stimulus. A hit with no visible
            // threat refreshes LastStimulusTime, so that tick neither grows nor decays suspicion.
            if (gain > 0f) st.Suspicion += gain * dt;
            else if (now - st.LastStimulusTime > S.UnawareDelaySeconds.V)
                st.Suspicion -= S.AttentionFalloff.V * 0.35f * dt;
            // The cap bounds how long decay takes after a long sighting. With an aware threshold
            // of 1, suspicion never exceeds 1.6.
            st.Suspicion = Mathf.Clamp(st.Suspicion, 0f, S.AwareThreshold.V * 1.6f);

            // wasAlert is captured before the update so the calm branch can forget the suspicious
            // position when dropping out of alert. A positive AlertedAtTime also clears it for an
            // agent that was alerted at any earlier time.
            bool wasAlert = st.Alerted;
            if (st.Suspicion >= S.AwareThreshold.V)
            {
                // Only the transition into alerted starts a reaction and a broadcast. Staying
                // alerted on later ticks does neither.
                if (!st.Alerted)
                {
                    st.Alerted = true; st.AlertedAtTime = now;
                    ReactionSystem.BeginReaction(st);
                    Broadcast(st);
                }
                AlertedCount++;
            }
            else if (st.Suspicion >= S.SuspiciousThreshold.V)
            { st.Alerted = false; SuspiciousCount++; }
            else
            { st.Alerted = false; if (wasAlert || st.AlertedAtTime > 0f) st.HasSuspiciousPosition = false; }
            // A relayed alert is applied after the threshold checks. It raises suspicion just past
            // the suspicious threshold, so its band is counted on the next tick.
            if (st.PendingAlertResponse && now >= st.AlertReceivedAtTime)
            {
                st.PendingAlertResponse = false;
                st.Suspicion = Mathf.Max(st.Suspicion, S.SuspiciousThreshold.V + 0.05f);
                st.LastSuspiciousPosition = st.PendingAlertPosition; st.HasSuspiciousPosition = true;
                st.LastStimulusTime = now;
            }
        }
        /// <summary>
        /// Returns the nearest living agent on the hate list, other than this one, that has line of
        /// sight (either flag) and an Enemy or Hate code. Squared distances are compared, and any
        /// exception yields null.
        /// </summary>
        private static Agent BestVisibleThreat(Agent a)
        {
            try
            {
                Relationships rel = a.relationships; if (rel == null) return null;
                List<Agent> hate = rel.hateList; if (hate == null || hate.Count == 0) return null;
                Agent best = null; float bestD = float.MaxValue;
                for (int i = 0; i < hate.Count; i++)
                {
                    Agent o = hate[i]; if (!Util.Alive(o) || o.agentID == a.agentID) continue;
                    Relationship r = a.relationships.GetRelationship(o); if (r == null) continue;
                    if (!r.hasLOS && !r.hasLOS360) continue;
                    relStatus code = r.relTypeCode;
                    if (code != relStatus.Enemy && code != relStatus.Hate) continue;
                    float d = Util.DistSq(Util.Pos(a), Util.Pos(o));
                    if (d < bestD) { bestD = d; best = o; }
                }
                return best;
            }
            catch { return null; }
        }
        public static void Broadcast(AgentState st)
        {
            if (!S.ShareSightingsWithAllies.V) return;
            if (!st.HasSuspiciousPosition) return;
            Agent caller = st.Agent; if (caller == null) return;
            float now = Time.time;
            // Each caller may broadcast at most once per 1.5 seconds. The timestamp is set before
            // listeners are gathered, so a call that reaches nobody still uses up the window.
            if (now - st.LastAlertBroadcastTime < 1.5f) return;
            st.LastAlertBroadcastTime = now;
            try
            {
                GameController gc = GameRefs.GC; if (gc == null || gc.agentList == null) return;
                float range = S.SightingShareRange.V;
                float rangeSq = range * range;
                int alerted = 0;
                int cap = Mathf.Max(1, S.MaxRespondersPerCall.V);
                // The loop stops once the responder cap is reached, so which allies hear the alert
                // depends on their order in agentList.
                for (int i = 0; i < gc.agentList.Count && alerted < cap; i++)
                {
                    Agent o = gc.agentList[i];
                    if (!Util.Alive(o) || o.agentID == caller.agentID) continue;
                    if (Util.IsHumanPlayer(o)) continue;
                    if (Util.DistSq(Util.Pos(caller), Util.Pos(o)) > rangeSq) continue;
                    if (!FactionSystem.AreAllied(caller, o)) continue;
                    AgentState s = AiRuntime.StateFor(o);
                    // Allies that are already alerted are skipped and do not count toward the cap.
                    if (s == null || s.Alerted) continue;
                    s.PendingAlertResponse = true;
                    s.PendingAlertPosition = st.LastSuspiciousPosition;
                    float jitter = Util.StableHash01(o.agentID);
                    // Example: with SightingShareDelay 2 and a jitter of 0.3, the ally reacts
                    // 2×0.7 = 1.4 seconds after the broadcast.
                    s.AlertReceivedAtTime = now + S.SightingShareDelay.V * (0.4f + jitter);
                    alerted++;
                }
                if (alerted > 0)
                {
                    // Counts only broadcasts that reached at least one ally.
                    AlertsBroadcast++;
                    if (S.LogGoalChanges.V) Log.Debug("Agent " + caller.agentID + " alerted " + alerted + " ally(s).");
                }
            }
            catch (Exception ex) { Log.Exception("Broadcasting an alert", ex); }
        }
        public static bool IsSuspicious(AgentState st)
        {
            // With accumulation off suspicion is not maintained, so the Alerted flag is used
            // instead.
            if (!S.ThreatAccumulationEnabled.V) return st.Alerted;
            return st.Suspicion >= S.SuspiciousThreshold.V;
        }
    }
}
