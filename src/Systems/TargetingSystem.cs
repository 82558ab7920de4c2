using System;
using System.Collections.Generic;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    /// <summary>
    /// <para>
    /// An agent carries exactly one enemy at a time (<c>Agent.opponent</c>).
    /// This system ranks the alternatives itself. For every rethink we gather
    /// the hate list, drop everything that is not a real candidate (dead,
    /// ghosts, the other side of the prisoner divide, inactive, not hostile,
    /// blocked from pathing, never seen and not the last attacker), score what
    /// remains with the <see cref="ThreatModel"/>, weight it by focus fire and
    /// line of sight, and hand back the winner for the caller to apply.
    /// </para>
    /// </summary>
    public static class TargetingSystem
    {
        /// <summary>
        /// Counters for diagnostics only; nothing in this class reads them back to make a decision.
        /// </summary>
        public static int TargetsChosen;
        public static int SwitchesRefused;
        public static int SwitchesMade;

        /// <summary>
        /// Keyed by target agentID; the value is how many live agents currently hold that target.
        /// Filled only by RebuildCensus.
        /// </summary>
        private static readonly Dictionary<int, int> _attackerCount = new Dictionary<int, int>(128);

        public static void Clear()
        {
            _attackerCount.Clear();
            TargetsChosen = 0;
            SwitchesRefused = 0;
            SwitchesMade = 0;
        }

        /// <summary>
        /// How many live agents currently have each target pinned.
        /// </summary>
        public static void RebuildCensus(List<AgentState> states)
        {
            // Rebuilt from scratch each time, so a dead attacker or a dropped target stops
            // counting without any explicit removal.
            _attackerCount.Clear();
            for (int i = 0; i < states.Count; i++)
            {
                AgentState st = states[i];
                if (st == null || st.CurrentTargetId < 0) continue;
                if (!Util.Alive(st.Agent)) continue;
                int cur;
                // A missing key leaves cur at 0, so the first attacker stores 1.
                _attackerCount.TryGetValue(st.CurrentTargetId, out cur);
                _attackerCount[st.CurrentTargetId] = cur + 1;
            }
        }

        public static int AttackersOn(int targetId)
        {
            // An id nobody targets returns 0, the same as a target that was never seen.
            int n;
            _attackerCount.TryGetValue(targetId, out n);
            return n;
        }

        /// <summary>
        /// Choose who this agent should be fighting. Returns the chosen agent,
        /// or the existing target if nothing better is worth the switch.
        /// Never touches the game state itself; the caller applies the result.
        /// </summary>
        public static Agent ChooseTarget(AgentState st)
        {
            Agent me = st.Agent;
            if (me == null) return null;

            // With targeting off, the state just mirrors the game's own opponent, so later reads
            // of CurrentTarget stay meaningful.
            if (!Cfg.S.TargetingEnabled.V)
            {
                st.CurrentTarget = me.opponent;
                st.CurrentTargetId = me.opponent != null ? me.opponent.agentID : -1;
                return st.CurrentTarget;
            }

            float now = Time.time;
            Agent existing = st.CurrentTarget;
            // Clearing the target and its id here keeps a dead incumbent from being kept or
            // favoured by the FirstDetected policy in ScoreCandidate.
            if (!Util.Alive(existing)) { existing = null; st.CurrentTarget = null; st.CurrentTargetId = -1; }

            Agent best = null;
            // Starting at 0 works because ScoreCandidate never returns less than 0.0001, so any
            // valid candidate beats it.
            float bestScore = 0f;
            try
            {
                if (me.relationships == null) return existing;
                List<Agent> hates = me.relationships.hateList;
                if (hates == null || hates.Count == 0) return existing;

                for (int i = 0; i < hates.Count; i++)
                {
                    Agent cand = hates[i];
                    if (!IsValidCandidate(me, cand)) continue;
                    float s = ScoreCandidate(me, st, cand);
                    // Strictly greater, so on a tie the earlier entry in the hate list wins.
                    if (s > bestScore) { bestScore = s; best = cand; }
                }
            }
            catch (Exception e)
            {
                Log.Exception("Choosing a target", e);
                // On any failure the agent keeps what it had rather than losing its target.
                return existing;
            }

            if (best == null) return existing;
            if (existing == null) { Commit(st, best, bestScore, now); return best; }
            // Same target as before: refresh its score but leave LastTargetSwitchTime alone, so
            // the cooldown keeps running from the last real switch.
            if (existing.agentID == best.agentID) { st.CurrentTargetScore = bestScore; return existing; }

            // Hysteresis. A challenger has to clear both the cooldown and a
            // score margin over the *discounted* incumbent, or two threats at
            // similar range produce a visible flip every cycle and the agent
            // looks like it is dithering rather than fighting.
            if (now - st.LastTargetSwitchTime < Cfg.S.TargetSwitchCooldown.V)
            {
                SwitchesRefused++;
                return existing;
            }
            // Stickiness and threshold are both floored at 1, so a challenger must at least match
            // the incumbent's raw score. Example: incumbent 10, stickiness 1.2, threshold 1.25
            // needs a challenger of at least 15.
            float incumbentScore = ScoreCandidate(me, st, existing)
                                   * Mathf.Max(1f, Cfg.S.TargetStickiness.V);

            if (bestScore < incumbentScore * Mathf.Max(1f, Cfg.S.TargetSwitchThreshold.V))
            {
                SwitchesRefused++;
                return existing;
            }

            Commit(st, best, bestScore, now);
            SwitchesMade++;
            return best;
        }

        private static void Commit(AgentState st, Agent target, float score, float now)
        {
            st.CurrentTarget = target;
            st.CurrentTargetId = target.agentID;
            st.CurrentTargetScore = score;
            // Only a real switch or a first pick restarts the switch cooldown.
            st.LastTargetSwitchTime = now;
            TargetsChosen++;

            if (Cfg.S.LogGoalChanges.V)
                Log.Debug("Agent " + st.AgentId + " targeting " + target.agentID + " (score " + score.ToString("0.00") + ").");
        }

        private static bool IsValidCandidate(Agent a, Agent c)
        {
            if (!Util.Alive(c)) return false;
            if (c.agentID == a.agentID) return false;
            try
            {
                // Ghosts and agents on the other side of the prisoner divide
                // are not candidates.
                if (c.ghost) return false;
                if (c.prisoner != a.prisoner) return false;
                // Inactive brains are skipped unless the candidate is a player (isPlayer > 0).
                if (!c.brain.active && c.isPlayer <= 0) return false;

                Relationship rel = a.relationships.GetRelationship(c);
                if (rel == null) return false;
                if (rel.relTypeCode != relStatus.Hostile) return false;
                if (rel.blockedFromPathing) return false;
                // Never seen and not hit by them: not grounds for a target.
                if (rel.lastSawPosition == Vector3.zero && a.justHitByAgent != c) return false;

                return true;
            }
            catch { return false; }
        }

        /// <summary>
        /// Score one candidate. Threat contributes multiplicative bonuses
        /// rather than being the score itself, because the things that matter
        /// (distance, exposure, how committed we already are) are commensurate
        /// and averaging them lets a high-threat target win at any range.
        /// </summary>
        private static float ScoreCandidate(Agent a, AgentState st, Agent c)
        {
            float threat = ThreatModel.Score(a, c);

            float dist = Util.Dist(Util.Pos(a), Util.Pos(c));
            float basis;
            switch (Cfg.S.TargetPolicySetting.V)
            {
                case Cfg.TargetPolicy.Closest:
                    // Distance is floored at 0.5, so the basis is capped at 200. Example: at 4
                    // units the basis is 25.
                    basis = Util.SafeDiv(100f, Mathf.Max(0.5f, dist), 1f);
                    break;
                case Cfg.TargetPolicy.FirstDetected:
                    // Prefer the current target.
                    basis = (st.CurrentTargetId == c.agentID ? 100f : 1f)
                            + Util.SafeDiv(10f, Mathf.Max(0.5f, dist), 1f);
                    break;
                case Cfg.TargetPolicy.Random:
                    // Seeded by the pair so the choice is stable frame to frame.
                    basis = 1f + Util.StableHash01(a.agentID * 7919 + c.agentID) * 4f;
                    break;
                case Cfg.TargetPolicy.WeakestFirst:
                    // At full health this is 1x threat; at zero health it is 4x.
                    basis = threat * (1f + (1f - Util.HealthFraction(c)) * 3f);
                    break;
                case Cfg.TargetPolicy.MostExposed:
                    basis = threat * (1f + (InOpenGround(c) ? 1.8f : 0f));
                    break;
                case Cfg.TargetPolicy.BiggestGrudge:
                    basis = threat * (1f + GrudgeAgainst(a, c) * 0.15f);
                    break;
                default:
                    basis = threat;
                    break;
            }

            if (Cfg.S.PreferArmedTargets.V && ThreatModel.WeaponThreat(c) > 1.3f)
                basis *= 1.3f;
            if (Cfg.S.PreferWoundedTargets.V)
                basis *= 1f + (1f - Util.HealthFraction(c)) * 0.8f;

            // Focus fire with a diminishing returns cliff: each extra attacker
            // on the same body is worth the bonus once, then the leftover goes
            // to someone else rather than stacking four deep on one corpse.
            int onThem = AttackersOn(c.agentID);
            if (onThem > 0)
            {
                // The exponent is capped at 3. Once attackers reach MaxAttackersPerTarget, the
                // bonus becomes a 0.25 penalty.
                if (onThem < Cfg.S.MaxAttackersPerTarget.V)
                    basis *= Mathf.Pow(Cfg.S.FocusFireBonus.V, Mathf.Min(onThem, 3));
                else
                    basis *= 0.25f; // already covered; spread out
            }

            // A foe you have not laid eyes on in a while is a last resort
            // rather than the nearest face behind a wall.
            try
            {
                Relationship rel = a.relationships.GetRelationship(c);
                // Cut only when both kinds of sight are missing.
                if (rel != null && !rel.hasLOS && !rel.hasLOS360) basis *= 0.55f;
            }
            catch { }

            // A positive floor, so the hysteresis in ChooseTarget always compares positive values.
            return Mathf.Max(0.0001f, basis);
        }

        private static bool InOpenGround(Agent c)
        {
            try
            {
                if (c.curTileData == null) return false;
                // A negative chunkID, a solid object or being under a box all count as covered.
                return !c.curTileData.solidObject && c.curTileData.chunkID >= 0 && !c.underBox;
            }
            catch { return false; }
        }

        private static float GrudgeAgainst(Agent a, Agent c)
        {
            try
            {
                Relationship rel = a.relationships.GetRelationship(c);
                return rel != null ? rel.relHate : 0f;
            }
            catch { return 0f; }
        }

        /// <summary>
        /// Put the chosen target where the game reads it:
        /// <c>Agent.opponent</c>, through <c>SetOpponent</c>.
        /// </summary>
        public static void ApplyTarget(AgentState st)
        {
            Agent me = st.Agent;
            if (me == null) return;
            if (!Cfg.S.TargetingEnabled.V) return;
            try
            {
                Agent picked = st.CurrentTarget;
                if (picked == null) return;
                // Skipped when the pick already matches the opponent, so SetOpponent is not called
                // again every cycle.
                if (me.opponent != null && me.opponent.agentID == picked.agentID) return;
                // Only agents already in a fight are retargeted.
                if (!me.inCombat && !me.isBattling) return;
                me.SetOpponent(picked);
            }
            catch (Exception e)
            {
                Log.Exception("Applying a chosen target", e);
            }
        }
    }
}
