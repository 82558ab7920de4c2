/*
 * Scales AI sight and hearing ranges, starting from each agent's first-seen values, by
 * configuration, species, target behaviour, darkness and competence. Base ranges are cached per
 * agent ID, so the game fields can be overwritten without the scaling compounding. Sight is
 * swapped in for a single check through ApplyForCheck and RestoreAfterCheck, while ApplyHearing
 * writes hearing directly. The counters track modifications until Clear drops both caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    // Gives AI agents human-style perception instead of perfect omniscience.
    public static class PerceptionSystem
    {
        public static int SightModifications;
        public static int HearingModifications;
        /// <summary>
        /// Keyed by agentID and filled on first use. Entries stay until Clear.
        /// </summary>
        private static readonly Dictionary<int, float> _baseSight = new Dictionary<int, float>(256);
        private static readonly Dictionary<int, float> _baseHearing = new Dictionary<int, float>(256);

        public static void Clear()
        {
            _baseSight.Clear();
            _baseHearing.Clear();
            SightModifications = 0;
            HearingModifications = 0;
        }

        public static float BaseSightRange(Agent a)
        {
            float v;
            // The cache is read first because LOSRange may hold a modified value while a check is
            // in progress.
            if (_baseSight.TryGetValue(a.agentID, out v)) return v;
            v = a.LOSRange;
            // A zero or near-zero game range falls back to 12 units.
            if (v <= 0.01f) v = 12f;
            _baseSight[a.agentID] = v;
            return v;
        }

        public static float BaseHearingRange(Agent a)
        {
            float v;
            if (_baseHearing.TryGetValue(a.agentID, out v)) return v;
            v = a.hearingRange;
            // Falls back to 10 units. Because ApplyHearing overwrites hearingRange, later calls
            // must come from this cache, or the scaling would compound.
            if (v <= 0.01f) v = 10f;
            _baseHearing[a.agentID] = v;
            return v;
        }

        // Effective range for observer spotting target, folding in darkness, target behaviour and competence.
        public static float EffectiveSightRange(Agent observer, Agent target)
        {
            // Multipliers stack. For example, base 12 with scale 1, a darkness penalty of 0.5 and
            // a moving bonus of 0.2 gives 12 × 0.5 × 1.2 = 7.2 before the remaining factors.
            float range = BaseSightRange(observer) * S.SightRangeScale.V;
            range *= SpeciesSystem.SightScaleFor(observer);

            if (target != null)
            {
                if (S.DarknessSightPenalty.V > 0f && IsInDarkness(target))
                    range *= 1f - Util.Clamp01(S.DarknessSightPenalty.V);

                if (IsMoving(target))
                {
                    range *= 1f + S.MovingTargetBonus.V;
                    // The sprint bonus applies only on top of the moving bonus.
                    if (GameRefs.IsSprinting(target))
                        range *= 1f + S.SprintingTargetBonus.V;
                }

                if (GameRefs.IsCrouched(target))
                    range *= 1f - Util.Clamp01(S.CrouchedTargetPenalty.V);

                if (S.MuzzleFlashBonus.V > 0f && RecentlyFired(target))
                    range *= 1f + S.MuzzleFlashBonus.V;

                if (S.PeripheralPenalty.V > 0f)
                {
                    float cone = Mathf.Max(1f, observer.LOSCone) * S.SightConeScale.V;
                    float ang = Mathf.Abs(Util.AngleTo(observer.curAngle, Util.Pos(observer), Util.Pos(target)));
                    float half = cone * 0.5f;
                    if (half > 0.01f)
                    {
                        // t runs from 0 on the facing line to 1 at the cone edge and beyond, and
                        // the penalty grows with t². With a 90° cone, a target at 22.5° gets a
                        // quarter of the penalty, and one at 45° or wider gets all of it.
                        float t = Util.Clamp01(ang / half);
                        range *= 1f - Util.Clamp01(S.PeripheralPenalty.V) * (t * t);
                    }
                }
            }

            // Competence shades lookout quality without blinding them.
            range *= Mathf.Lerp(1f, S.SkillCompetence.V, 0.5f);

            // Competence moves range only halfway toward its value, so competence 0.6 gives × 0.8.
            // The 0.5 minimum keeps range positive after stacked penalties.
            return Mathf.Clamp(range, 0.5f, S.SightRangeMax.V);
        }

        public static float EffectiveHearingRange(Agent observer)
        {
            // Hearing ignores the target and uses a weaker competence pull. For example,
            // competence 0.6 gives 1 + 0.35 × (0.6 − 1) = 0.86.
            return Mathf.Clamp(BaseHearingRange(observer) * S.HearingRangeScale.V *
                SpeciesSystem.HearingScaleFor(observer) *
                Mathf.Lerp(1f, S.SkillCompetence.V, 0.35f), 0.5f, S.HearingRangeMax.V);
        }

        private static bool IsInDarkness(Agent target)
        {
            try
            {
                GameController gc = GameRefs.GC;
                if (gc == null || gc.tileInfo == null) return false;
                List<int> off = gc.tileInfo.lightsOffList;
                if (off == null || off.Count == 0) return false;
                // Darkness is judged per chunk: the target counts as dark when its current chunk
                // is in the lights-off list.
                int chunk = target.curChunk;
                for (int i = 0; i < off.Count; i++)
                    if (off[i] == chunk) return true;
                return false;
            }
            catch { return false; }
        }

        private static bool IsMoving(Agent target)
        {
            try
            {
                if (target.notMovedSinceLastAIUpdate) return false;
                if (target.rb == null) return false;
                return target.rb.velocity.sqrMagnitude > 0.09f; // > 0.3 u/s
            }
            catch { return false; }
        }

        private static bool RecentlyFired(Agent target)
        {
            try
            {
                if (target.combat == null) return false;
                // Either rapid-fire timer still running counts as a recent shot.
                if (target.combat.rapidFireTime > 0f) return true;
                if (target.combat.rapidFireTimeAfter > 0f) return true;
                return false;
            }
            catch { return false; }
        }

        /// <summary>The cone changed for the check in progress, or -1 when it was left alone.</summary>
        private static float _priorCone = -1f;

        /// <summary>
        /// The caller must pass the returned range to RestoreAfterCheck, which also puts the
        /// changed cone back.
        /// </summary>
        public static float ApplyForCheck(Agent observer, Agent target)
        {
            float prior = observer.LOSRange;
            // Returning the untouched range when perception is off keeps the paired
            // RestoreAfterCheck call valid without a branch at the caller.
            if (!S.PerceptionEnabled.V) return prior;
            float priorCone = observer.LOSCone;
            observer.LOSRange = EffectiveSightRange(observer, target);
            if (Mathf.Abs(S.SightConeScale.V - 1f) > 0.001f)
            {
                // The cone is saved in one static slot, so each ApplyForCheck must be restored
                // before the next one begins.
                _priorCone = priorCone;
                observer.LOSCone = Mathf.Clamp(priorCone * S.SightConeScale.V, 5f, 360f);
            }
            // This is counted only when perception is enabled.
            SightModifications++;
            return prior;
        }

        public static void RestoreAfterCheck(Agent observer, float priorRange)
        {
            if (observer == null) return;
            observer.LOSRange = priorRange;
            // Resetting the slot to −1 makes a repeated restore leave the cone alone.
            if (_priorCone >= 0f) { observer.LOSCone = _priorCone; _priorCone = -1f; }
        }

        public static void ApplyHearing(Agent a)
        {
            if (!S.HearingEnabled.V) return;
            try
            {
                float desired = EffectiveHearingRange(a);
                // It writes only on a change over 0.01, so HearingModifications counts real
                // changes rather than calls.
                if (Mathf.Abs(a.hearingRange - desired) > 0.01f)
                {
                    a.hearingRange = desired;
                    HearingModifications++;
                }
            }
            catch { }
        }
    }
}
