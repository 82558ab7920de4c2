/*
 * Tracks each agent's nerve on its AgentState and sets a Broken flag when nerve sinks to the break
 * point. Tick runs per agent: it applies recovery out of combat, drains for being outnumbered or
 * wounded, and a floor when a leader is near. NoteAllyDown and NoteKill push nerve down or up
 * between ticks. HasBroken is what other code reads, and the two counters keep adding up until
 * Clear resets them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class MoraleSystem
    {
        public static int BrokenCount;
        public static int SteadiedByLeader;

        public static void Clear() { BrokenCount = 0; SteadiedByLeader = 0; }

        public static void Tick(AgentState st, float dt)
        {
            // With morale off, or for a species that ignores it, nerve is held at full and Broken
            // is cleared, so turning morale back on starts from full nerve.
            if (!S.MoraleEnabled.V) { st.Morale = 1f; st.Broken = false; return; }
            Agent a = st.Agent;
            if (a == null) return;
            if (SpeciesSystem.IgnoresMorale(a)) { st.Morale = 1f; st.Broken = false; return; }

            float now = Time.time;
            bool inFight = a.inCombat || a.isBattling || a.inFleeCombat;

            // Regenerates out of danger.
            if (!inFight) st.Morale = Util.Approach(st.Morale, 1f, S.MoraleRecoveryRate.V, dt);

            // Being outnumbered wears on nerves.
            if (inFight && ThreatModel.IsOutnumbered(a))
                st.Morale -= 0.12f * dt;

            // Each wound weakens the resolve.
            float hp = Util.HealthFraction(a);
            // The loss grows with missing health. At half health the drain is 0.5 ×
            // MoraleLossPerWound × 0.6 = 0.3 × MoraleLossPerWound per second of combat.
            if (hp < 0.999f && inFight)
                st.Morale -= (1f - hp) * S.MoraleLossPerWound.V * dt * 0.6f;

            // Someone to follow steadies nerves.
            float floor = 0f;
            if (S.MoraleLeaderBonus.V > 0.001f && HasLeaderNearby(a))
            {
                // The bonus must be above 0.001, so this floor always sits above the break point,
                // and a steadied agent cannot newly break this tick. For example, a break point of
                // 0.3 and a bonus of 0.2 give a floor of 0.4.
                floor = S.MoraleBreakPoint.V + S.MoraleLeaderBonus.V * 0.5f;
                // This counts ticks spent steadied, not distinct agents.
                SteadiedByLeader++;
            }

            // The cap is MoraleStart rather than the 1.0 that recovery aims for. Clamping runs
            // before the floor, so the floor wins.
            st.Morale = Mathf.Clamp(st.Morale, 0f, S.MoraleStart.V);
            if (st.Morale < floor) st.Morale = floor;

            if (!st.Broken && st.Morale <= S.MoraleBreakPoint.V)
            {
                st.Broken = true;
                st.BrokenUntil = now + Util.RandRange(S.FleeSecondsMin.V, S.FleeSecondsMax.V);
                BrokenCount++;
                if (S.LogGoalChanges.V) Log.Debug("Agent " + a.agentID + " broke (nerve " + st.Morale.ToString("0.00") + ").");
            }
            else if (st.Broken && now >= st.BrokenUntil && st.Morale > S.MoraleBreakPoint.V * 1.35f)
            {
                // Recovery needs the flee timer to have run out and nerve above 1.35 × the break
                // point, for example above 0.405 for a break point of 0.3. That gap keeps agents
                // from flickering between broken and steady.
                st.Broken = false; // steadied enough
            }
        }

        // Called when an agent dies; shakes its nearby allies.
        public static void NoteAllyDown(Agent victim)
        {
            if (!S.MoraleEnabled.V || victim == null) return;
            try
            {
                if (victim.relationships == null) return;
                List<Agent> al = victim.relationships.alignedLoyalList;
                if (al == null) return;
                float r = 13f * 13f;
                Vector3 vp = Util.Pos(victim);
                for (int i = 0; i < al.Count; i++)
                {
                    Agent ally = al[i];
                    if (!Util.Alive(ally) || ally.agentID == victim.agentID) continue;
                    if (Util.DistSq(vp, Util.Pos(ally)) > r) continue;
                    if (SpeciesSystem.IgnoresMorale(ally)) continue;
                    AgentState ast = AiRuntime.StateFor(ally);
                    if (ast == null) continue;
                    bool seen = false;
                    try
                    {
                        // If the relationship lookup fails, seen stays false and the ally takes
                        // the reduced cost instead of being skipped.
                        Relationship rel = ally.relationships.GetRelationship(victim);
                        seen = rel != null && (rel.hasLOS || rel.hasLOS360);
                    }
                    catch { }
                    // An ally that saw the death loses the full MoraleLossPerAllyDown. One that
                    // was only within 13 units loses 45% of it.
                    ast.Morale -= S.MoraleLossPerAllyDown.V * (seen ? 1f : 0.45f);
                    if (ast.Morale < 0f) ast.Morale = 0f;
                }
            }
            catch (Exception e) { Log.Exception("Applying the morale cost of a death", e); }
        }

        public static void NoteKill(Agent killer)
        {
            if (!S.MoraleEnabled.V || killer == null) return;
            AgentState st = AiRuntime.StateFor(killer);
            if (st == null) return;
            st.Morale = Mathf.Min(S.MoraleStart.V, st.Morale + S.MoraleGainPerKill.V);
            // Unlike Tick, this ignores BrokenUntil, so a kill can end a flight early once nerve
            // clears 1.35 × the break point.
            if (st.Broken && st.Morale > S.MoraleBreakPoint.V * 1.35f) st.Broken = false;
        }

        /// <summary>
        /// A living employer decides the answer by itself, using a 12-unit distance. Otherwise the
        /// first living leader of the same gang decides it, even if a nearer one comes later in the
        /// list. Gang leaders get no floor, and any exception gives false.
        /// </summary>
        private static bool HasLeaderNearby(Agent a)
        {
            try
            {
                // A nearby employer counts as a leader.
                if (a.hasEmployer && Util.Alive(a.employer))
                    return Util.DistSq(Util.Pos(a), Util.Pos(a.employer)) < 12f * 12f;
                if (a.gangLeader) return false;
                if (a.gang != 0 && a.gangMembers != null)
                {
                    for (int i = 0; i < a.gangMembers.Count; i++)
                    {
                        Agent m = a.gangMembers[i];
                        if (!Util.Alive(m) || m.agentID == a.agentID) continue;
                        if (!m.gangLeader || m.gang != a.gang) continue;
                        return Util.DistSq(Util.Pos(a), Util.Pos(m)) < 12f * 12f;
                    }
                }
            }
            catch { }
            return false;
        }

        public static bool HasBroken(AgentState st)
        {
            // With morale off this reports false, even if a Broken flag was left set.
            if (!S.MoraleEnabled.V) return false;
            return st.Broken;
        }
    }
}
