using System;
using UnityEngine;

namespace UngodlyStreetsOfRogueAI.Core
{
    // Small, allocation-free helpers: pure math plus a couple of guarded object reads.
    public static class Util
    {
        // xorshift32 RNG: cheap, deterministic across platforms, and good enough for AI jitter. We avoid
        // UnityEngine.Random so we never disturb game RNG.
        private static uint _rng = 2463534242u;

        public static float Rand01()
        {
            _rng ^= _rng << 13;
            _rng ^= _rng >> 17;
            _rng ^= _rng << 5;
            // Keeps the low 24 bits and scales by 2^-24, so the result lies in [0,1) and every
            // value is exact in a float.
            return (_rng & 0x00FFFFFFu) * (1f / 16777216f);
        }
        public static float RandRange(float lo, float hi) { return lo + (hi - lo) * Rand01(); }
        /// <summary>
        /// An empty or inverted range returns lo instead of a negative span; since Rand01 stays
        /// below 1, hiExclusive itself is never returned.
        /// </summary>
        public static int RandRange(int lo, int hiExclusive) { return hiExclusive <= lo ? lo : lo + (int)(Rand01() * (hiExclusive - lo)); }
        public static bool Chance(float chance)
        {
            // The bounds are handled first so 0 never fires and 1 always fires, whatever Rand01
            // yields.
            if (chance <= 0f) return false;
            if (chance >= 1f) return true;
            return Rand01() < chance;
        }

        // Deterministic per-id pseudo-random in [0,1), stable across the run. Used so each agent keeps one
        // personality instead of re-rolling every frame.
        public static float StableHash01(int id)
        {
            // Multiply-and-xorshift mixing makes neighbouring ids land far apart, e.g. ids 1 and 2
            // give unrelated fractions.
            uint h = (uint)id * 0x9E3779B1u;
            h = (h ^ (h >> 15)) * 0x85EBCA77u;
            h = (h ^ (h >> 13)) & 0x00FFFFFFu;
            return h * (1f / 16777216f);
        }

        public static float DistSq(Vector3 a, Vector3 b)
        {
            // Only x and y are compared; z is ignored because the game plays on a flat plane.
            float dx = a.x - b.x, dy = a.y - b.y;
            return dx * dx + dy * dy;
        }
        public static float Dist(Vector3 a, Vector3 b) { return Mathf.Sqrt(DistSq(a, b)); }

        // Signed angle in degrees from a facing direction to a target point, normalised to (-180,180].
        public static float AngleTo(float facingDegrees, Vector3 from, Vector3 to)
        {
            Vector2 d = new Vector2(to.x - from.x, to.y - from.y);
            // A target on top of the origin has no direction, so it reports zero instead of
            // Atan2's arbitrary angle.
            if (d.x == 0f && d.y == 0f) return 0f;
            float target = Mathf.Atan2(d.y, d.x) * Mathf.Rad2Deg;
            return Mathf.DeltaAngle(facingDegrees, target);
        }

        public static Vector2 DirTo(Vector3 from, Vector3 to)
        {
            float dx = to.x - from.x, dy = to.y - from.y;
            float m = Mathf.Sqrt(dx * dx + dy * dy);
            // Near-zero lengths return a zero vector instead of dividing by a tiny magnitude and
            // blowing up.
            if (m < 0.0001f) return Vector2.zero;
            return new Vector2(dx / m, dy / m);
        }

        public static Vector2 Rotate(Vector2 v, float degrees)
        {
            float r = degrees * Mathf.Deg2Rad;
            float c = Mathf.Cos(r), s = Mathf.Sin(r);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        public static float Clamp01(float v) { return v < 0f ? 0f : (v > 1f ? 1f : v); }
        public static float Clamp(float v, float lo, float hi) { return v < lo ? lo : (v > hi ? hi : v); }

        // Exponentially move current toward target at the given rate (used for smoothed blends).
        public static float Approach(float current, float target, float rate, float dt)
        {
            if (rate <= 0f) return current;
            // The fraction 1 - e^(-rate*dt) keeps the blend frame-rate independent, e.g. rate 2,
            // dt 0.5 moves about 63% of the gap.
            float t = 1f - Mathf.Exp(-rate * dt);
            return current + (target - current) * t;
        }

        // Safe division; returns fallback when the divisor is near zero or the result is not finite.
        public static float SafeDiv(float a, float b, float fallback)
        {
            // Divisors within 1e-5 of zero count as zero.
            if (b > -0.00001f && b < 0.00001f) return fallback;
            float v = a / b;
            return float.IsNaN(v) || float.IsInfinity(v) ? fallback : v;
        }

        // Returns true if the game object is still usable. Destroyed game objects make Unity's fake-null
        // compare true, so we also swallow any disposed-object exception that can surface mid-scene-load.
        public static bool Alive(Agent a)
        {
            if (a == null) return false;
            try
            {
                // Unity's overloaded == also treats a destroyed object as null; an inactive object
                // is treated as dead.
                if (a.go == null || !a.go.activeSelf) return false;
                if (a.dead) return false;
                return true;
            }
            catch { return false; }
        }

        // True when this agent is a player that is not currently out of control.
        public static bool IsHumanPlayer(Agent a)
        {
            if (a == null) return false;
            try { return a.isPlayer > 0 && !a.outOfControl; }
            catch { return false; }
        }

        public static float HealthFraction(Agent a)
        {
            // A missing agent or unset max health reads as full health, so callers never see a
            // division by zero.
            if (a == null) return 1f;
            try
            {
                if (a.healthMax <= 0f) return 1f;
                return Clamp01(a.health / a.healthMax);
            }
            catch { return 1f; }
        }

        public static Vector3 Pos(Agent a)
        {
            if (a == null) return Vector3.zero;
            // Falls back to curPosition when the transform is gone.
            try { return a.tr != null ? a.tr.position : (Vector3)a.curPosition; }
            catch { return Vector3.zero; }
        }
    }
}
