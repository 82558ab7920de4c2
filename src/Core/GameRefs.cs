/*
 * Gives cheap access to the game's controller and to two optional Agent flags read through
 * reflection. Resolve looks up each flag field once, trying two possible field names, and the
 * readers return false whenever a field is absent, the agent is null or a read fails; IsSprinting
 * also falls back to a speed check. Invalidate clears the cached controller and the resolved state
 * and resolves again.
 */
using System.Reflection;
using UnityEngine;

namespace UngodlyStreetsOfRogueAI.Core
{
    /// <summary>
    /// Optional game surface (reflected), dirt cheap to skip when absent.
    /// </summary>
    public static class GameRefs
    {
        private static GameController _gc;
        public static bool ResolvedOnce;
        private static FieldInfo _fiAgentCrouched;
        private static FieldInfo _fiAgentSprinting;

        /// <summary>
        /// Reads GameController.gameController only while the cached value is null, then keeps
        /// returning the cached one.
        /// </summary>
        public static GameController GC
        {
            get
            {
                if (_gc == null) _gc = GameController.gameController;
                return _gc;
            }
        }

        /// <summary>
        /// ResolvedOnce is cleared first; otherwise the Resolve call below would return without
        /// looking the fields up again.
        /// </summary>
        public static void Invalidate()
        {
            _gc = null;
            ResolvedOnce = false;
            Resolve();
        }

        public static bool HasCrouchField { get { return _fiAgentCrouched != null; } }
        public static bool HasSprintField { get { return _fiAgentSprinting != null; } }

        public static void Resolve()
        {
            if (ResolvedOnce) return;
            // Set before the try, so a failed lookup is logged once and not retried on each later
            // call.
            ResolvedOnce = true;
            try
            {
                var t = typeof(Agent);
                // Public and non-public instance fields are both searched; the second name is
                // tried only when the first is not found.
                _fiAgentCrouched = t.GetField("crouching", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                                   ?? t.GetField("crouched", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                _fiAgentSprinting = t.GetField("sprinting", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                                    ?? t.GetField("isSprinting", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
                Log.Debug("Game reference resolution complete. crouch=" + (_fiAgentCrouched != null) + " sprint=" + (_fiAgentSprinting != null));
            }
            catch (System.Exception e) { Log.Exception("Resolving optional game fields", e); }
        }

        public static bool IsCrouched(Agent a)
        {
            if (_fiAgentCrouched == null || a == null) return false;
            try
            {
                var v = _fiAgentCrouched.GetValue(a);
                // A value of any type other than bool counts as not crouched.
                return v is bool && (bool)v;
            }
            catch { return false; }
        }

        public static bool IsSprinting(Agent a)
        {
            if (a == null) return false;
            if (_fiAgentSprinting != null)
            {
                try
                {
                    var v = _fiAgentSprinting.GetValue(a);
                    if (v is bool) return (bool)v;
                }
                catch { }
            }
            // Reached when the field is missing, holds a non-bool or throws: a.rb.velocity
            // magnitude above 6.5 counts as sprinting, e.g. velocity (5, 5, 0) has magnitude about
            // 7.07 and returns true.
            try
            {
                if (a.rb == null) return false;
                return a.rb.velocity.magnitude > 6.5f;
            }
            catch { return false; }
        }
    }
}
