using System.Collections.Generic;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    /// <summary>
    /// <para>
    /// Turns what the game already tracks about an agent into one number an
    /// agent can be compared against as a target and weighed against as a
    /// flee cause: health, weapon class, distance, allies nearby, notoriety
    /// and the personal grudge (<c>relHate</c>) from the relationship.
    /// </para>
    /// </summary>
    public static class ThreatModel
    {
        public static int ScoresComputed;
        public static int OutnumberedCount;

        // Reputation is game-scope and must die with the session, so it lives
        // in a ledger that Clear empties.
        private static readonly Dictionary<int, float> _reputation = new Dictionary<int, float>(128);

        public static void Clear()
        {
            _reputation.Clear();
            ScoresComputed = 0;
            OutnumberedCount = 0;
        }

        /// <summary>
        /// Record that <paramref name="attacker"/> dealt harm to someone.
        /// </summary>
        public static void NoteHarmDone(Agent attacker, float amount)
        {
            if (attacker == null || amount <= 0f) return;
            float cur; _reputation.TryGetValue(attacker.agentID, out cur);
            // Capped at 2000, well above the 400 at which Reputation saturates. A long rampage
            // therefore still reads as full notoriety after later events.
            _reputation[attacker.agentID] = Mathf.Min(cur + amount, 2000f);
        }

        /// <summary>0..1 notoriety of an agent to everyone else.</summary>
        public static float Reputation(Agent a)
        {
            if (a == null) return 0f;
            float r;
            if (!_reputation.TryGetValue(a.agentID, out r)) return 0f;
            // Example: 100 harm gives 0.25; 400 or more gives 1.
            return Util.Clamp01(r / 400f);
        }

        /// <summary>
        /// How dangerous <paramref name="subject"/> is to <paramref
        /// name="observer"/> right now. Larger is more pressing. A value of
        /// zero means "ignore" and is never returned for two live agents, so
        /// callers can treat 0 as a hard exclusion.
        ///
        /// This is the single place the *basis* of a threat lives. It is kept
        /// separate from "how is the target chosen" (TargetingSystem) and
        /// "how likely is this agent to fold" (MoraleSystem).
        /// </summary>
        public static float Score(Agent observer, Agent subject)
        {
            if (observer == null || subject == null) return 0f;
            if (!Cfg.S.ThreatModelEnabled.V)
            {
                // Distance only.
                float d = Util.Dist(Util.Pos(observer), Util.Pos(subject));
                // Distance is floored at 1, so the value is capped at 20. Example: at 10 units the
                // score is 2.
                return Util.SafeDiv(20f, Mathf.Max(1f, d), 1f);
            }
            ScoresComputed++;

            float score = 1f;

            // Health: a healthier body is more of a threat.
            float hf = Util.HealthFraction(subject);
            // With a weight of 1, full health gives 1.25x and zero health gives 0.35x. A weight of
            // 0 disables the factor, and it never drops below 0.05x.
            score *= Mathf.Max(0.05f, 1f + (0.35f + hf * 0.9f - 1f) * Cfg.S.ThreatFromHealth.V);

            // Weapon: a firearm reaches the whole cell and the cell to either
            // side; a bludgeon is dangerous only up close.
            score *= Mathf.Max(0.05f, 1f + (WeaponThreat(subject) - 1f) * Cfg.S.ThreatFromWeapon.V);

            // Distance, inverted. Closer than 12 raises the threat; beyond
            // that the threat falls off rather than the agent ignoring it.
            float dist = Util.Dist(Util.Pos(observer), Util.Pos(subject));
            // Example: at 6 units nearness is 2; at 24 it is 0.5. Distance is floored at 1.2, so
            // nearness is capped at 10.
            float nearness = Util.SafeDiv(12f, Mathf.Max(1.2f, dist), 1f);
            score *= Mathf.Max(0.05f, 1f + (nearness - 1f) * Cfg.S.ThreatFromDistance.V);

            // People nearby with them: a crowd around someone is someone the
            // observer may already be the second of.
            if (Cfg.S.ThreatFromAllies.V > 0.01f)
            {
                int crowd = CountAlliesNear(subject, 9f);
                // Each ally within 9 adds 22% scaled by the weight, with no cap on crowd size.
                score *= 1f + crowd * 0.22f * Cfg.S.ThreatFromAllies.V;
            }

            // Notoriety: a body that has already done harm reads differently
            // from one that has not.
            if (Cfg.S.ThreatFromReputation.V > 0.01f)
                score *= 1f + Reputation(subject) * Cfg.S.ThreatFromReputation.V;

            // Personal grudge from the game's own ledger.
            try
            {
                if (observer.relationships != null)
                {
                    Relationship rel = observer.relationships.GetRelationship(subject);
                    if (rel != null)
                        score *= 1f + Util.Clamp01(rel.relHate / 40f);
                }
            }
            catch { }

            // Player bias left in as an optional lever.
            if (Util.IsHumanPlayer(subject))
                score *= Mathf.Max(0.05f, Cfg.S.PlayerTargetBias.V);

            // The positive floor backs the promise that two live agents never score 0.
            return Mathf.Max(0.001f, score);
        }

        /// <summary>
        /// Class weight for equipped weapons (1.0 unarmed, mid for melee,
        /// more for firearms).
        /// </summary>
        public static float WeaponThreat(Agent subject)
        {
            try
            {
                if (subject.inventory == null) return 1f;
                InvItem w = subject.inventory.equippedWeapon;
                if (w == null) return 1f;
                switch (w.weaponCode)
                {
                    case weaponType.WeaponProjectile: return 2.4f;
                    case weaponType.WeaponThrown:     return 1.7f;
                    case weaponType.WeaponMelee:
                        // The fist is matched by its item name and is rated below unarmed.
                        if (w.invItemName == "Fist") return 0.8f;
                        // Melee ranges from 1.35 up to 2.35, reached at 60 meleeDamage and above.
                        return 1.35f + Mathf.Clamp01(w.meleeDamage / 60f);
                    default:                          return 1f;
                }
            }
            catch { return 1f; }
        }

        public static int CountAlliesNear(Agent a, float radius)
        {
            int n = 0;
            try
            {
                if (a.relationships == null) return 0;
                List<Agent> lv = a.relationships.alignedLoyalList;
                if (lv == null) return 0;
                float r2 = radius * radius;
                for (int i = 0; i < lv.Count; i++)
                {
                    Agent o = lv[i];
                    if (!Util.Alive(o)) continue;
                    if (o.agentID == a.agentID) continue;
                    // Squared distances avoid a square root. The radius is inclusive.
                    if (Util.DistSq(Util.Pos(a), Util.Pos(o)) <= r2) n++;
                }
            }
            catch { }
            return n;
        }

        public static int CountHostilesNear(Agent a, float radius)
        {
            int n = 0;
            try
            {
                if (a.relationships == null) return 0;
                List<Agent> hates = a.relationships.hateList;
                if (hates == null) return 0;
                float r2 = radius * radius;
                for (int i = 0; i < hates.Count; i++)
                {
                    Agent o = hates[i];
                    if (!Util.Alive(o)) continue;
                    if (o.agentID == a.agentID) continue;
                    Relationship rel = a.relationships.GetRelationship(o);
                    if (rel == null) continue;
                    if (rel.relTypeCode != relStatus.Hostile) continue;
                    if (Util.DistSq(Util.Pos(a), Util.Pos(o)) <= r2) n++;
                }
            }
            catch { }
            return n;
        }

        public static bool IsOutnumbered(Agent a)
        {
            if (!Cfg.S.ThreatModelEnabled.V) return false;
            int hostiles = CountHostilesNear(a, 11f);
            if (hostiles == 0) return false;
            // The +1 counts the agent itself, so with 2 hostiles, no allies and threshold 2, 2 ≥
            // 1*2 means outnumbered.
            int allies = CountAlliesNear(a, 11f) + 1; // count themselves
            bool yes = hostiles >= allies * Cfg.S.OutnumberedThreshold.V;
            if (yes) OutnumberedCount++;
            return yes;
        }

        /// <summary>
        /// Score cache. <see cref="Score"/> does several spatial queries
        /// (ally/hostile neighbour counts), so repeated queries for the same
        /// agent within the cache lifetime reuse the prior value rather than
        /// recomputing.
        /// </summary>
        public static float CachedScore(AgentState st, Agent subject)
        {
            float now = Time.time;
            // One cycle is assumed to take 0.1 seconds.
            float life = Cfg.S.CacheLifetimeCycles.V * 0.1f;
            int subjectId = subject != null ? subject.agentID : -1;
            // The cache holds one subject per observer; a different subject is scored afresh. A
            // time of 0 means the cache is empty.
            if (st.CachedThreatTime > 0f && now - st.CachedThreatTime < life && st.CachedThreatSubjectId == subjectId)
                return st.CachedThreatScore;
            st.CachedThreatScore = Score(st.Agent, subject);
            st.CachedThreatTime = now;
            st.CachedThreatSubjectId = subjectId;
            return st.CachedThreatScore;
        }
    }
}
