/*
 * Rescales the game's stock battle and flee desire scores, and the weights of non-combat goals,
 * using config scales, temperament, morale, numbers and species. It also limits how soon an agent
 * may switch goals after its last think. The counters tally adjusted scores and blocked goal
 * changes until Clear.
 */
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg; using UngodlyStreetsOfRogueAI.Core;
namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class BehaviourSystem
    {
        public static int BattleScoresAdjusted, FleeScoresAdjusted, GoalChangesBlocked;
        public static void Clear() { BattleScoresAdjusted = 0; FleeScoresAdjusted = 0; GoalChangesBlocked = 0; }
        public static float AdjustBattle(Agent self, Agent other, float stockValue)
        {
            // Stock values of zero or less pass through unchanged.
            if (!S.BehaviourEnabled.V || stockValue <= 0f) return stockValue;
            AgentState st = AiRuntime.StateFor(self); if (st == null) return stockValue;
            float v = stockValue * S.BattleDesireScale.V;
            v *= TemperamentSystem.BattleBias(st);
            v *= st.PersonalAggressionScale * S.AggressionScale.V;
            if (S.MoraleEnabled.V)
            {
                // Example: stock 10 with all scales and bias at 1 and morale 0.5 gives Lerp(0.45,
                // 1.15, 0.5) = 0.8, so 8. Being outnumbered then makes it 4.8.
                if (MoraleSystem.HasBroken(st)) v *= 0.1f;
                else v *= Mathf.Lerp(0.45f, 1.15f, Util.Clamp01(st.Morale));
            }
            if (ThreatModel.IsOutnumbered(self)) v *= 0.6f;
            // An agent that cannot act yet (presumably still in its reaction delay) fights at 20%
            // of the score.
            if (!ReactionSystem.CanAct(st))  v *= 0.2f;
            v *= SpeciesSystem.AnimalAggressionFor(self);
            BattleScoresAdjusted++;
            return v;
        }
        public static float AdjustFlee(Agent self, Agent other, float stockValue)
        {
            if (!S.BehaviourEnabled.V || stockValue <= 0f) return stockValue;
            AgentState st = AiRuntime.StateFor(self); if (st == null) return stockValue;
            float v = stockValue * S.FleeDesireScale.V;
            v *= TemperamentSystem.FleeBias(st);
            if (S.MoraleEnabled.V)
            {
                // Morale works the opposite way from battle. Morale 0 gives 2.2×, morale 1 gives
                // 0.7×, and broken morale gives 6×.
                if (MoraleSystem.HasBroken(st)) v *= 6f;
                else v *= Mathf.Lerp(2.2f, 0.7f, Util.Clamp01(st.Morale));
            }
            if (ThreatModel.IsOutnumbered(self)) v *= 1.5f;
            // Zeroing comes after every multiplier, so a species that ignores morale never gains
            // flee desire from this method.
            if (SpeciesSystem.IgnoresMorale(self)) v = 0f;
            FleeScoresAdjusted++;
            return v;
        }
        public static float NonCombatScale(goalType goal)
        {
            if (!S.BehaviourEnabled.V) return 1f;
            switch (goal)
            {
                case goalType.Investigate:
                case goalType.InvestigateBody:
                case goalType.InvestigateAgentList:
                    // Investigate goals multiply two config scales. Goals not listed return 1 and
                    // are left unchanged.
                    return S.InvestigateDesireScale.V * S.InvestigateCuriosity.V;
                case goalType.Job:
                case goalType.JobPhone:
                    return S.JobDesireScale.V * S.JobFocusScale.V;
                case goalType.Wander:
                case goalType.DPatrolRoute:
                case goalType.DRPLockerwork:
                    return S.WanderDesireScale.V;
                case goalType.Patrol:
                    return S.JobDesireScale.V;
                case goalType.Steal:
                    // Steal and Tattle return 0 when their feature is disabled.
                    if (!S.TheftEnabled.V) return 0f;
                    return S.TheftChance.V * 2f * S.TheftBoldness.V;
                case goalType.Tattle:
                    if (!S.CrimeReactionEnabled.V) return 0f;
                    return S.TattleChance.V * 2f;
                default: return 1f;
            }
        }
        /// <summary>
        /// Blocks a goal change within GoalCommitSeconds of LastThinkTime unless the agent was just
        /// hit. Each blocked call increments GoalChangesBlocked.
        /// </summary>
        public static bool MayChangeGoal(AgentState st)
        {
            if (!S.BehaviourEnabled.V) return true;
            float commit = S.GoalCommitSeconds.V;
            if (commit <= 0f) return true;
            try
            {
                if (st.Agent != null && st.Agent.hasJustHitByAgent) return true;
            }
            catch { }
            if (Time.time - st.LastThinkTime < commit)
            {
                GoalChangesBlocked++;
                return false;
            }
            return true;
        }
        public static float Hysteresis()
        {
            if (!S.BehaviourEnabled.V) return 1f;
            // Never below 1.
            return Mathf.Max(1f, S.GoalHysteresis.V);
        }
    }
}
