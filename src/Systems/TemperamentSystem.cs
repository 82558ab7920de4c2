using UnityEngine;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    /// <summary>
    /// <para>
    /// A fixed personality per agent, plus the decision of which state that
    /// agent actually occupies *right now*. The two are not the same: a
    /// Cautious agent stops being cautious once its grace window has passed,
    /// and a Passive agent never joins in at all. Mixed temperaments are
    /// where a lot of the visible personality comes from.
    /// </para>
    /// <para>
    /// Nothing here moves an agent. It turns a game event into a number and a
    /// number into a behaviour, and leaves the movement to other systems.
    /// </para>
    /// </summary>
    public static class TemperamentSystem
    {
        /// <summary>
        /// Counts each call that returns Cautious during the grace window, not distinct agents.
        /// </summary>
        public static int CautiousNow;
        /// <summary>
        /// Indexed by the integer value of Cfg.Temperament; Census ignores values outside 0..4.
        /// </summary>
        public static readonly int[] TemperamentCounts = new int[5];

        public static void Clear()
        {
            for (int i = 0; i < TemperamentCounts.Length; i++) TemperamentCounts[i] = 0;
            CautiousNow = 0;
        }

        /// <summary>
        /// Give an agent its temperament, once. The source is the game's own
        /// per-character flags where they say something meaningful, and
        /// otherwise a setting-driven roll. Deterministic per agent so a
        /// reloaded run still has the same temperaments.
        /// </summary>
        public static void Assign(AgentState st)
        {
            if (st.TemperamentAssigned) return;
            // The flag is set before anything else, so even a null agent or a failed derivation
            // never triggers a reroll.
            st.TemperamentAssigned = true;

            Agent a = st.Agent;
            if (Cfg.S.TemperamentFromPersonality.V && a != null)
            {
                // The character's own flags take priority over the setting. Only a null result
                // falls through to the default or the roll.
                Cfg.Temperament? derived = DeriveFromCharacter(a);
                if (derived.HasValue)
                {
                    st.Temperament = derived.Value;
                    return;
                }
            }

            if (Cfg.S.DefaultTemperament.V != Cfg.Temperament.Adaptive)
            {
                st.Temperament = Cfg.S.DefaultTemperament.V;
                return;
            }
            st.Temperament = RollWeighted(st.AgentId);
        }

        // wontFlee and enforcer come out Aggressive on purpose, not by accident.
        private static Cfg.Temperament? DeriveFromCharacter(Agent a)
        {
            try
            {
                // Order matters. mustFlee is checked before wontFlee, enforcer and gangLeader, so
                // an agent with both mustFlee and wontFlee comes out Coward.
                if (a.zombified) return Cfg.Temperament.Aggressive;
                if (a.killerRobot) return Cfg.Temperament.Aggressive;
                if (a.mustFlee) return Cfg.Temperament.Coward;
                if (a.wontFlee) return Cfg.Temperament.Aggressive;
                if (a.enforcer) return Cfg.Temperament.Aggressive;
                if (a.gangLeader) return Cfg.Temperament.Aggressive;
                if (a.objectAgent) return Cfg.Temperament.Passive;
                if (a.inventory != null)
                {
                    InvItem w = a.inventory.equippedWeapon;
                    if (w != null && w.weaponCode == weaponType.WeaponProjectile)
                        return Cfg.Temperament.Cautious;
                }
            }
            catch { }
            return null;
        }

        private static Cfg.Temperament RollWeighted(int agentId)
        {
            // Negative weights count as 0. If all weights are effectively zero, the result is
            // Aggressive.
            float p = Mathf.Max(0f, Cfg.S.PassiveWeight.V);
            float c = Mathf.Max(0f, Cfg.S.CautiousWeight.V);
            float g = Mathf.Max(0f, Cfg.S.AggressiveWeight.V);
            float w = Mathf.Max(0f, Cfg.S.CowardWeight.V);
            float total = p + c + g + w;
            if (total <= 0.0001f) return Cfg.Temperament.Aggressive;

            // Example: weights 1,1,2,0 give total 4; a hash of 0.6 gives r = 2.4, which falls past
            // p = 1 and c = 1 and lands in Aggressive.
            float r = Util.StableHash01(agentId * 2711 + 13) * total;
            if (r < p) return Cfg.Temperament.Passive;
            r -= p; if (r < c) return Cfg.Temperament.Cautious;
            r -= c; if (r < g) return Cfg.Temperament.Aggressive;
            return Cfg.Temperament.Coward;
        }

        /// <summary>
        /// The decision surface.
        /// </summary>
        public static BehaviourState CurrentState(AgentState st)
        {
            Agent a = st.Agent;
            if (a == null) return BehaviourState.NonCombat;

            // Broken morale overrides temperament, so even a Passive agent can flee.
            if (MoraleSystem.HasBroken(st)) return BehaviourState.Fleeing;

            bool brewing = st.Alerted;
            bool nervous = AwarenessSystem.IsSuspicious(st);
            // Alerted ("brewing") means a fight. Suspicion alone only ever yields Cautious or
            // NonCombat.
            if (!brewing && !nervous) return BehaviourState.NonCombat;

            switch (st.Temperament)
            {
                case Cfg.Temperament.Passive:
                    return BehaviourState.NonCombat;
                case Cfg.Temperament.Coward:
                    return brewing ? BehaviourState.Fleeing : BehaviourState.Cautious;
                case Cfg.Temperament.Aggressive:
                    return brewing ? BehaviourState.Aggressive : BehaviourState.Cautious;
                case Cfg.Temperament.Cautious:
                    if (!brewing) return BehaviourState.Cautious;
                    // Cautious does not stay nervous. After the grace window
                    // it commits, unless it is outnumbered.
                    if (Time.time - st.AlertedAtTime < Cfg.S.CautiousSeconds.V)
                    {
                        // Side effect: this counter increases on every call made inside the
                        // window.
                        CautiousNow++;
                        return BehaviourState.Cautious;
                    }
                    if (ThreatModel.IsOutnumbered(a)) return BehaviourState.Fleeing;
                    return BehaviourState.Aggressive;
                default: // Adaptive
                    if (!brewing) return BehaviourState.Cautious;
                    // Adaptive flees only when both health is low and it is outnumbered.
                    if (Util.HealthFraction(a) < Cfg.S.RetreatHealthPercent.V && ThreatModel.IsOutnumbered(a))
                        return BehaviourState.Fleeing;
                    return BehaviourState.Aggressive;
            }
        }

        /// <summary>
        /// How keen this temperament is to throw itself at the nearest target.
        /// </summary>
        public static float BattleBias(AgentState st)
        {
            // Multipliers centred on 1 for Adaptive. Values below 1 make an agent less willing to
            // engage.
            switch (st.Temperament)
            {
                case Cfg.Temperament.Passive:    return 0.25f;
                case Cfg.Temperament.Coward:     return 0.55f;
                case Cfg.Temperament.Cautious:   return 0.9f;
                case Cfg.Temperament.Aggressive: return 1.45f;
                default:                         return 1f;
            }
        }

        public static float FleeBias(AgentState st)
        {
            // Roughly the inverse of BattleBias. Coward is highest, Aggressive lowest.
            switch (st.Temperament)
            {
                case Cfg.Temperament.Passive:    return 1.6f;
                case Cfg.Temperament.Coward:     return 2.2f;
                case Cfg.Temperament.Cautious:   return 1.1f;
                case Cfg.Temperament.Aggressive: return 0.5f;
                default:                         return 1f;
            }
        }

        public static void Census(AgentState st)
        {
            int i = (int)st.Temperament;
            if (i >= 0 && i < TemperamentCounts.Length) TemperamentCounts[i]++;
        }
    }
}
