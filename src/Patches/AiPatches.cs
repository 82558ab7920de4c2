using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Systems;

namespace UngodlyStreetsOfRogueAI.Patches
{
    /// <summary>
    /// Harmony hooks for real game classes only. Hooks that change game state temporarily
    /// stash the original in Pre and restore it in Post.
    /// </summary>
    public static class AiPatches
    {
        public static int Applied;
        public static int Failed;
        public static readonly List<string> Failures = new List<string>();

        private static FieldInfo _fiRelationshipsAgent;
        private static FieldInfo _fiMovementAgent;
        private static FieldInfo _fiCombatAgent;
        private static FieldInfo _fiBrainUpdateAgent;
        private static bool _resolved;

        public static void Apply(Harmony h)
        {
            // Counters and failures are reset so a repeated Apply reports only its own pass.
            Applied = 0;
            Failed = 0;
            Failures.Clear();

            // Hook what exists, skip what doesn't, and NEVER take the mod down.
            Patch(h, typeof(Relationships), "AssessBattle", null, nameof(AssessBattle_Post), "battle desirability");
            Patch(h, typeof(Relationships), "AssessFlee", null, nameof(AssessFlee_Post), "flee desirability");
            Patch(h, typeof(Relationships), "GetTeamSize", null, nameof(GetTeamSize_Post), "team size");
            Patch(h, typeof(Movement), "HasLOSAgent", nameof(HasLOSAgent_Pre), nameof(HasLOSAgent_Post), "line of sight");
            Patch(h, typeof(Combat), "ShootFar", nameof(ShootFar_Pre), null, "ranged fire");
            Patch(h, typeof(Combat), "SetPersonalCooldown", null, nameof(SetPersonalCooldown_Post), "fire cadence");
            Patch(h, typeof(BrainUpdate), "GoalArbitrate", nameof(GoalArbitrate_Pre), null, "goal arbitration");

            Log.Info("Hooks: " + Applied + " applied, " + Failed + " failed.");
        }

        private static void Patch(Harmony h, Type target, string method, string prefix, string postfix, string description)
        {
            try
            {
                // AccessTools walks the inheritance chain, so targets inherited from a base still resolve.
                var original = AccessTools.Method(target, method);
                // A missing method is counted as a failure and skipped, so one renamed game method
                // does not stop the other hooks.
                if (original == null)
                {
                    Failed++;
                    Failures.Add(description + " (" + target.Name + "." + method + " not found)");
                    return;
                }
                // Null prefix or postfix names mean no hook on that side; Harmony accepts a null
                // HarmonyMethod for either.
                var hPrefix = prefix == null
                    ? null
                    : new HarmonyMethod(typeof(AiPatches).GetMethod(prefix, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
                var hPostfix = postfix == null
                    ? null
                    : new HarmonyMethod(typeof(AiPatches).GetMethod(postfix, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic));
                h.Patch(original, hPrefix, hPostfix);
                Applied++;
                if (S.LogPatchResults.V)
                    Log.Info("Hooked " + target.Name + "." + method + " (" + description + ").");
            }
            catch (Exception e)
            {
                Failed++;
                Failures.Add(description + " (" + e.GetType().Name + ")");
                Log.Exception("Hooking " + target.Name + "." + method, e);
            }
        }

        /// <summary>Resolves the owners' agent fields by name, once.</summary>
        private static void ResolveOwners()
        {
            // The flag is set before the lookups, so a field that is not found stays null and is
            // never searched again; the SelfOf helpers then return null.
            if (_resolved) return;
            _resolved = true;
            _fiRelationshipsAgent = AccessTools.Field(typeof(Relationships), "agent");
            _fiMovementAgent = AccessTools.Field(typeof(Movement), "agent");
            _fiCombatAgent = AccessTools.Field(typeof(Combat), "agent");
            _fiBrainUpdateAgent = AccessTools.Field(typeof(BrainUpdate), "agent");
        }

        private static Agent SelfOf(Relationships r)
        {
            if (r == null) return null;
            ResolveOwners();
            // Any reflection failure is swallowed and treated as no owner, so the hooks skip the
            // agent instead of throwing into the game.
            try { return _fiRelationshipsAgent != null ? _fiRelationshipsAgent.GetValue(r) as Agent : null; }
            catch { return null; }
        }

        private static Agent SelfOf(Movement m)
        {
            if (m == null) return null;
            ResolveOwners();
            try { return _fiMovementAgent != null ? _fiMovementAgent.GetValue(m) as Agent : null; }
            catch { return null; }
        }

        private static Agent SelfOf(Combat c)
        {
            if (c == null) return null;
            ResolveOwners();
            try { return _fiCombatAgent != null ? _fiCombatAgent.GetValue(c) as Agent : null; }
            catch { return null; }
        }

        private static Agent SelfOf(BrainUpdate b)
        {
            if (b == null) return null;
            ResolveOwners();
            try { return _fiBrainUpdateAgent != null ? _fiBrainUpdateAgent.GetValue(b) as Agent : null; }
            catch { return null; }
        }

        // ---------------------------------------------------------------------
        // BEHAVIOUR
        // ---------------------------------------------------------------------
        public static void AssessBattle_Post(Relationships __instance, Agent otherAgent, ref float __result)
        {
            if (!S.MasterEnable.V || !S.BehaviourEnabled.V) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null || otherAgent == null) return;
                if (!AiRuntime.InScope(self)) return;
                __result = BehaviourSystem.AdjustBattle(self, otherAgent, __result);
            }
            catch (Exception e)
            {
                if (S.VerboseLogging.V) Log.Exception("Adjusting battle desirability", e);
            }
        }

        public static void AssessFlee_Post(Relationships __instance, Agent otherAgent, ref float __result)
        {
            if (!S.MasterEnable.V || !S.BehaviourEnabled.V) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null || otherAgent == null) return;
                if (!AiRuntime.InScope(self)) return;
                __result = BehaviourSystem.AdjustFlee(self, otherAgent, __result);
            }
            catch (Exception e)
            {
                if (S.VerboseLogging.V) Log.Exception("Adjusting flee desirability", e);
            }
        }

        public static void GetTeamSize_Post(Relationships __instance, bool inBattle, ref int __result)
        {
            if (!S.MasterEnable.V) return;
            // Needs BOTH the gang sub-flag and the response setting.
            if (!S.GangCoordination.V) return;
            // Both checks sit outside the try, so they run every call before any reflection work.
            if (S.GroupResponseSetting.V == GroupResponse.EveryoneForThemselves) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null) return;
                if (!AiRuntime.InScope(self)) return;
                if (!inBattle) return;

                // Additive so we never ERASE team information another mod or the vanilla system set.
                int allies = FactionSystem.CountAllies(self, S.BackupCallRadius.V);
                // Both factors are clamped to 0..1, so at most the full ally count is added.
                // Example: 5 allies with chance 0.8 and loyalty 0.5 give floor(5 * 0.4) = 2 extra.
                float chance = UnityEngine.Mathf.Clamp01(S.BackupResponseChance.V)
                             * UnityEngine.Mathf.Clamp01(S.GangLoyaltyScale.V);
                int contribute = UnityEngine.Mathf.FloorToInt(allies * chance);
                if (contribute <= 0) return;
                // The clamp keeps the reported team size between 1 and 32 however many allies are
                // counted.
                __result = UnityEngine.Mathf.Clamp(__result + contribute, 1, 32);
            }
            catch (Exception e)
            {
                if (S.VerboseLogging.V) Log.Exception("Adjusting team size", e);
            }
        }

        // ---------------------------------------------------------------------
        // PERCEPTION  (Pre returns state to the Post, so it is always restored)
        // ---------------------------------------------------------------------
        public static void HasLOSAgent_Pre(Movement __instance, Agent otherAgent, out float __state)
        {
            // A negative state tells the Post nothing was changed, so every early return must
            // leave it at -1 and the Post then skips the restore.
            __state = -1f;
            if (!S.MasterEnable.V || !S.PerceptionEnabled.V) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null || otherAgent == null) return;
                if (!AiRuntime.InScope(self)) return;
                // Checks refused by the budget run unmodified; the state stays -1 and nothing
                // needs restoring.
                if (!Budget.TakeLosCheck()) return;
                __state = PerceptionSystem.ApplyForCheck(self, otherAgent);
            }
            catch { __state = -1f; }
        }

        public static void HasLOSAgent_Post(Movement __instance, float __state)
        {
            // The Post runs even when the Pre bailed out, so this guard is what keeps unchanged
            // agents from being restored to a bogus value.
            if (__state < 0f) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null) return;
                PerceptionSystem.RestoreAfterCheck(self, __state);
            }
            catch { }
        }

        // ---------------------------------------------------------------------
        // GUNPLAY CADENCE
        // ---------------------------------------------------------------------
        /// <summary>
        /// THE single firing authority. Return false to hold fire; true lets the game shoot.
        /// Burst management lives here because it IS the authority.
        /// </summary>
        public static bool ShootFar_Pre(Combat __instance, Relationship rel, float dist)
        {
            if (!S.MasterEnable.V || !S.GunplayEnabled.V) return true;
            try
            {
                var self = SelfOf(__instance);
                if (self == null) return true;
                if (!AiRuntime.InScope(self)) return true;
                var st = AiRuntime.StateFor(self);
                if (st == null) return true;
                float now = UnityEngine.Time.time;

                // A reacting agent is still being jolted: no shot until the reaction window closes.
                if (S.ReactionsEnabled.V && !ReactionSystem.CanAct(st)) return false;

                // Hold fire until the scheduled next shot time.
                if (now < st.NextShotTime) return false;

                // A broken-morale agent does not take aimed shots at all.
                if (S.MoraleEnabled.V && MoraleSystem.HasBroken(st)) return false;

                var target = self.opponent;

                // Do not put a round through a friend. Checked at the authority, not on a counter.
                if (S.CheckFriendlyFireLine.V && target != null && HasFriendInTheLine(self, target)) return false;

                // A burst starts only when none remain: BurstShotsRemaining at zero or below draws
                // a fresh count and, with a positive delay, holds this shot until the delay
                // passes. Example: min 2.4 and max 4.6 round to 2 and 5, and RandRange(2, 6) gives
                // 2 to 5 shots if its upper bound is exclusive.
                if (st.BurstShotsRemaining <= 0)
                {
                    // A new burst starts after the personally-scaled firing delay.
                    int lo = UnityEngine.Mathf.RoundToInt(S.BurstMinShots.V);
                    int hi = UnityEngine.Mathf.RoundToInt(S.BurstMaxShots.V);
                    // A max below the min would make an empty range, so the burst size collapses
                    // to the min.
                    if (hi < lo) hi = lo;
                    st.BurstShotsRemaining = Util.RandRange(lo, hi + 1);

                    float delay = S.FiringDelaySeconds.V * st.PersonalReactionScale;
                    if (delay > 0f)
                    {
                        // Returning false here spends no shot from the new burst; the count is
                        // only decremented once the delay has run and a call gets past the
                        // NextShotTime check.
                        st.NextShotTime = now + delay;   // re-armed for every new burst
                        return false;
                    }
                }

                // The decrement covers the shot about to be allowed, so a burst of 3 lets three
                // calls return true before the pause is set.
                st.BurstShotsRemaining--;
                if (st.BurstShotsRemaining <= 0)
                {
                    // Pause between bursts.
                    st.NextShotTime = now + UnityEngine.Mathf.Max(0f, S.BurstPauseSeconds.V);
                }
                return true;
            }
            catch (Exception e)
            {
                if (S.VerboseLogging.V) Log.Exception("Gating ranged fire", e);
                // Errors allow the game's own shot, so a fault in this gate can only remove the
                // mod's limits, never stop an agent firing.
                return true;    // never freeze the agent because our check threw
            }
        }

        /// <summary>True only when a living allied unit sits close to the line to the target.</summary>
        private static bool HasFriendInTheLine(Agent self, Agent target)
        {
            try
            {
                var gc = GameRefs.GC;
                if (gc == null || gc.agentList == null) return false;

                var from = Util.Pos(self);
                var to = Util.Pos(target);
                var aim = new UnityEngine.Vector2(to.x - from.x, to.y - from.y);
                float range = aim.magnitude;
                // An agent standing on its target has no usable direction, so no friend can be
                // said to be in the line.
                if (range < 0.01f) return false;
                aim /= range;

                // A friend must both be roughly on the line AND standing between us and the target.
                float cone = UnityEngine.Mathf.Max(1f, S.FriendlyFireConeDegrees.V);
                var agents = gc.agentList;
                for (int i = 0; i < agents.Count; i++)
                {
                    var other = agents[i];
                    if (other == null || other == self || other == target) continue;
                    if (!Util.Alive(other)) continue;
                    if (!FactionSystem.AreAllied(self, other)) continue;

                    var p = Util.Pos(other);
                    var to2 = new UnityEngine.Vector2(p.x - from.x, p.y - from.y);
                    float d = to2.magnitude;
                    // Allies at the shooter's own spot or at the target's range or beyond are
                    // skipped, so only those strictly closer than the target can block.
                    if (d < 0.01f || d >= range) continue;          // beyond the target is not in the line

                    if (UnityEngine.Vector2.Angle(to2, aim) <= cone * 0.5f) return true;
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// The adaptive cadence: rescales the cooldown the game just set after firing.
        /// </summary>
        public static void SetPersonalCooldown_Post(Combat __instance)
        {
            if (!S.MasterEnable.V || !S.GunplayEnabled.V) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null) return;
                if (!AiRuntime.InScope(self)) return;

                // Reaction speed: 1.0 leaves the cooldown unchanged; higher values make the agent
                // recover from firing sooner and fire more often.
                float scale = Util.Clamp(2f - S.SkillReactionSpeed.V, 0.25f, 3f);

                // PeekState is used rather than StateFor, so cadence scaling never creates state;
                // an agent without state keeps only the global scale.
                var st = AiRuntime.PeekState(self);
                if (st != null) scale *= Util.Clamp(st.PersonalReactionScale, 0.5f, 2f);

                // Only scale the cooldown the game just wrote; never invent one.
                __instance.personalCooldown = UnityEngine.Mathf.Clamp(__instance.personalCooldown * scale, 0.05f, 6f);
            }
            catch (Exception e)
            {
                if (S.VerboseLogging.V) Log.Exception("Scaling fire cadence", e);
            }
        }

        public static void GoalArbitrate_Pre(BrainUpdate __instance)
        {
            if (!S.MasterEnable.V) return;
            try
            {
                var self = SelfOf(__instance);
                if (self == null) return;
                if (!AiRuntime.InScope(self)) return;
                // The returned state is discarded; the call is made only for its side effect of
                // creating the entry ahead of the firing hook.
                AiRuntime.StateFor(self);   // creates state for new agents without touching gameplay
            }
            catch { }
        }
    }
}
