/*
 * Rations line-of-sight checks per frame and path requests per cycle. Both caps are scaled by a
 * factor that combines a smoothed frame-time adaptation with the chosen performance profile.
 * BeginFrame is keyed on Time.frameCount, so extra calls in the same frame do nothing, and it
 * should run before TakeLosCheck in each frame. BeginCycle resets only the path count.
 * AttentionFor applies the same scale to per-agent attention.
 */
using UnityEngine; using UngodlyStreetsOfRogueAI.Cfg; using UngodlyStreetsOfRogueAI.Core;
namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class Budget
    {
        private static int _frame = -1;
        private static int _losThisFrame = 0;
        private static int _pathsThisCycle = 0;
        private static float _smoothedFrameMs = 16f;
        private static float _scale = 1f;
        private static float _adaptive = 1f;    // the frame-rate part of the scale, before the profile
        public static float Scale { get { return _scale; } }
        public static float SmoothedFrameMs { get { return _smoothedFrameMs; } }
        public static int LosChecksThisFrame { get { return _losThisFrame; } }
        public static void BeginFrame()
        {
            int f = Time.frameCount; if (f == _frame) return;
            _frame = f; _losThisFrame = 0;
            float dt = Time.unscaledDeltaTime * 1000f;
            // A 6% exponential moving average. Zero deltas and deltas of a second or more are
            // ignored so pauses and hitches don't skew it.
            if (dt > 0f && dt < 1000f) _smoothedFrameMs = Mathf.Lerp(_smoothedFrameMs, dt, 0.06f);
            if (!S.AdaptiveThrottling.V) { _scale = ProfileScale(); return; }
            // Target FPS below 20 is treated as 20, so the target frame time is at most 50 ms.
            float target = 1000f / Mathf.Max(20f, S.AdaptiveTargetFps.V);
            // Example: a target of 60 fps is 16.67 ms. A smoothed 25 ms then gives want = 0.667,
            // never less than 0.25.
            float want = _smoothedFrameMs <= target ? 1f : Mathf.Clamp(target / _smoothedFrameMs, 0.25f, 1f);
            // The scale drops quickly (0.15 per frame) when frames are slow and recovers slowly
            // (0.03 per frame).
            float rate = want < _adaptive ? 0.15f : 0.03f;
            _adaptive = Mathf.Clamp(Mathf.Lerp(_adaptive, want, rate), 0.25f, 1f);
            _scale = _adaptive * ProfileScale();
        }
        public static void BeginCycle() { _pathsThisCycle = 0; }
        private static float ProfileScale()
        {
            switch (S.Performance.V)
            {
                case PerfProfile.Off: return 1.0f;
                case PerfProfile.Light: return 0.92f;
                case PerfProfile.Balanced: return 0.8f;
                case PerfProfile.Aggressive: return 0.55f;
            }
            return 1f;
        }
        public static bool TakeLosCheck()
        {
            // At least 5 checks are always allowed. Example: MaxLosChecksPerFrame 40 × scale 0.8
            // gives 32.
            int cap = Mathf.Max(5, Mathf.RoundToInt(S.MaxLosChecksPerFrame.V * _scale));
            if (_losThisFrame >= cap) return false;
            _losThisFrame++; return true;
        }
        public static bool TakePathRequest()
        {
            // At least one path request per cycle is always allowed.
            int cap = Mathf.Max(1, Mathf.RoundToInt(S.MaxRepathsPerCycle.V * _scale));
            if (_pathsThisCycle >= cap) return false;
            _pathsThisCycle++; return true;
        }
        /// <summary>
        /// The offscreen and far throttles multiply together. Distance is measured to the nearest
        /// player, and the whole list is checked when there is more than one player. Example: 0.5 ×
        /// 0.5 × scale 0.8 gives 0.2, clamped to the range 0.05 to 1.
        /// </summary>
        public static float AttentionFor(Agent a)
        {
            if (a == null) return 0f;
            float mult = 1f;
            try
            {
                if (!a.onCamera) mult *= Mathf.Clamp(S.OffscreenThrottle.V, 0.05f, 1f);
                GameController gc = GameRefs.GC;
                if (gc != null && gc.playerAgent != null)
                {
                    float far = S.FarAgentDistance.V;
                    float d = Util.DistSq(Util.Pos(a), Util.Pos(gc.playerAgent));
                    if (gc.playerAgentList != null && gc.playerAgentList.Count > 1)
                        for (int i = 0; i < gc.playerAgentList.Count; i++)
                        {
                            Agent p = gc.playerAgentList[i]; if (p == null) continue;
                            float dd = Util.DistSq(Util.Pos(a), Util.Pos(p));
                            if (dd < d) d = dd;
                        }
                    if (d > far * far) mult *= Mathf.Clamp(S.FarAgentThrottle.V, 0.05f, 1f);
                }
            }
            catch { }
            return Mathf.Clamp(mult * _scale, 0.05f, 1f);
        }
        /// <summary>
        /// Restores the starting state, including the assumed 16 ms frame time.
        /// </summary>
        public static void Clear() { _frame = -1; _losThisFrame = 0; _pathsThisCycle = 0; _smoothedFrameMs = 16f; _scale = 1f; _adaptive = 1f; }
    }
}
