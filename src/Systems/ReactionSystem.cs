/*
 * Adds human-like hesitation. Each agent gets stable personal scales, and reaction or flinch
 * events push a per-agent ready time forward, which CanAct compares against the clock. Delays
 * shrink with the reaction-speed skill and the species scale. NoticesBeingAimedAt decides whether
 * an aimed gun is close and direct enough to notice.
 */
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class ReactionSystem
    {
        public static int ReactionsPending;
        public static int StartlesTriggered;

        public static void Clear() { ReactionsPending = 0; StartlesTriggered = 0; }

        public static void AssignPersonalScales(AgentState st)
        {
            // Scales come from hashes of the agent ID, so each agent keeps the same temperament on
            // every call. For example, h = 0.5 gives a reaction scale of 1.0.
            float h = Util.StableHash01(st.AgentId);
            st.PersonalReactionScale = 0.75f + h * 0.5f;
            // Different seeds keep the three scales from moving together.
            float h2 = Util.StableHash01(st.AgentId * 31 + 7);
            st.PersonalAccuracyScale = 0.8f + h2 * 0.4f;
            float h3 = Util.StableHash01(st.AgentId * 131 + 17);
            st.PersonalAggressionScale = 0.8f + h3 * 0.4f;
        }

        // Schedules a blink of hesitation before the AI may act again.
        public static void BeginReaction(AgentState st)
        {
            if (!S.ReactionsEnabled.V) return;
            float now = Time.time;
            // A pending reaction is not extended or restarted by further triggers.
            if (st.ReactionReadyTime > now) return; // already reacting
            float min = S.ReactionDelayMin.V;
            float max = Mathf.Max(min, S.ReactionDelayMax.V);
            float delay = Util.RandRange(min, max) * st.PersonalReactionScale;
            // Fast minds cut the hesitation; slow ones lengthen it.
            float speed = Mathf.Max(0.1f, S.SkillReactionSpeed.V);
            speed *= SpeciesSystem.ReactionScaleFor(st.Agent);
            // For example, a 0.3 s roll with personal scale 1.2 and speed 1.5 gives 0.36 / 1.5 =
            // 0.24 s. The 0.1 floor on speed prevents division by zero.
            delay /= speed;
            if (Util.Chance(S.StartleChance.V))
            {
                delay += Util.RandRange(0.15f, 0.4f);
                st.Startled = true;
                StartlesTriggered++;
            }
            st.ReactionReadyTime = now + delay;
            // Counts reactions scheduled; nothing here decrements it.
            ReactionsPending++;
        }

        // Being hit may add a brief flinch before the agent can act.
        public static void NoteHit(AgentState st)
        {
            if (!S.ReactionsEnabled.V) return;
            if (!Util.Chance(S.FlinchOnHitChance.V)) return;
            float now = Time.time;
            float flinch = Util.RandRange(0.08f, 0.22f) / Mathf.Max(0.1f, S.SkillReactionSpeed.V);
            // A flinch only pushes the ready time later and never shortens a longer pending delay.
            if (st.ReactionReadyTime < now + flinch) st.ReactionReadyTime = now + flinch;
        }

        public static bool CanAct(AgentState st)
        {
            if (!S.ReactionsEnabled.V) return true;
            return Time.time >= st.ReactionReadyTime;
        }

        // Very simple naked-eye detection of being aimed at with a gun.
        public static bool NoticesBeingAimedAt(AgentState st, Agent aggressor)
        {
            if (!S.ReactToBeingAimedAt.V) return false;
            if (aggressor == null || st.Agent == null) return false;
            try
            {
                if (aggressor.inventory == null) return false;
                InvItem w = aggressor.inventory.equippedWeapon;
                if (w == null || w.weaponCode != weaponType.WeaponProjectile) return false;
                float ang = Mathf.Abs(Util.AngleTo(aggressor.curAngle, Util.Pos(aggressor), Util.Pos(st.Agent)));
                // Only a projectile weapon pointed within 22° of the agent counts.
                if (ang > 22f) return false;
                float d2 = Util.DistSq(Util.Pos(aggressor), Util.Pos(st.Agent));
                // The range is the aimed-at agent's own sight toward the aggressor, so darkness,
                // crouching and peripheral penalties all apply.
                float range = PerceptionSystem.EffectiveSightRange(st.Agent, aggressor);
                return d2 <= range * range;
            }
            catch { return false; }
        }
    }
}
