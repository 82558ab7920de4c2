/*
 * Answers whether two agents are allied or hostile from the game's relationship codes and faction
 * config. Each result is memoized by the ordered pair of agent ids, and BeginCycle empties both
 * caches so results refresh each cycle. It also gives ally weights, role checks by agent name,
 * whether an alert reaches a listener under the group-response setting, and nearby ally counts.
 * Exceptions are caught and give false or 0.
 */
using System; using System.Collections.Generic; using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg; using UngodlyStreetsOfRogueAI.Core;
namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class FactionSystem
    {
        /// <summary>
        /// Keys are ordered, so (a,b) and (b,a) are cached separately; each relationship is read
        /// from a's side.
        /// </summary>
        private static readonly Dictionary<long, bool> _alliedCache = new Dictionary<long, bool>(512);
        private static readonly Dictionary<long, bool> _hostileCache = new Dictionary<long, bool>(512);
        /// <summary>
        /// Hits and misses from both caches share these counters.
        /// </summary>
        public static int CacheHits, CacheMisses;
        public static void Clear() { _alliedCache.Clear(); _hostileCache.Clear(); CacheHits = 0; CacheMisses = 0; }
        public static void BeginCycle() { _alliedCache.Clear(); _hostileCache.Clear(); }
        /// <summary>
        /// a goes in the high 32 bits and b in the low 32. The uint cast stops a negative b from
        /// sign-extending over a's bits. For example, a=1 and b=-1 gives 0x00000001FFFFFFFF.
        /// </summary>
        private static long Key(int a, int b) { return (((long)a) << 32) | (uint)b; }
        public static bool AreAllied(Agent a, Agent b)
        {
            if (a == null || b == null) return false;
            // The self check comes before the FactionLogicEnabled check, so an agent counts as its
            // own ally even when faction logic is off.
            if (a == b) return true;
            // With faction logic off the result is false and is not cached.
            if (!S.FactionLogicEnabled.V) return false;
            long k;
            try { k = Key(a.agentID, b.agentID); bool cachedV; if (_alliedCache.TryGetValue(k, out cachedV)) { CacheHits++; return cachedV; } }
            catch { return false; }
            CacheMisses++;
            bool v = ComputeAllied(a, b);
            _alliedCache[k] = v;
            return v;
        }
        private static bool ComputeAllied(Agent a, Agent b)
        {
            try
            {
                if (a.relationships == null) return false;
                switch (a.relationships.GetRelCode(b))
                {
                    case relStatus.Own: return true;
                    case relStatus.Friend: return true;
                    // Example: loyalty 0.5 makes Friendly agents allies but not Dislike ones.
                    // Dislike needs AlliesDefendAllies and a loyalty of at least 0.6.
                    case relStatus.Friendly: return S.FactionLoyalty.V >= 0.35f;
                    case relStatus.Dislike: return S.AlliesDefendAllies.V && S.FactionLoyalty.V >= 0.6f;
                    default: return false;
                }
            }
            catch { return false; }
        }
        /// <summary>
        /// Unlike AreAllied, this ignores FactionLogicEnabled. Enemy is always hostile, and Hate
        /// counts only when relHate reaches HostilityThreshold.
        /// </summary>
        public static bool AreHostile(Agent a, Agent b)
        {
            if (a == null || b == null) return false;
            if (a == b) return false;
            long k;
            try { k = Key(a.agentID, b.agentID); bool cachedV; if (_hostileCache.TryGetValue(k, out cachedV)) { CacheHits++; return cachedV; } }
            catch { return false; }
            CacheMisses++;
            bool v = false;
            try
            {
                if (a.relationships != null)
                {
                    relStatus code = a.relationships.GetRelCode(b);
                    v = code == relStatus.Enemy;
                    if (!v && code == relStatus.Hate)
                    {
                        Relationship r = a.relationships.GetRelationship(b);
                        if (r != null && r.relHate >= S.HostilityThreshold.V) v = true;
                    }
                }
            }
            catch { v = false; }
            // The result is cached even when it came from the exception fallback.
            _hostileCache[k] = v;
            return v;
        }
        /// <summary>
        /// Weights are not cached. They scale with FactionLoyalty, from 1.0 for Own down to 0.4 for
        /// Dislike.
        /// </summary>
        public static float AllyWeight(Agent a, Agent b)
        {
            if (a == null || b == null) return 0f;
            if (!S.FactionLogicEnabled.V) return 0f;
            try
            {
                if (a.relationships == null) return 0f;
                switch (a.relationships.GetRelCode(b))
                {
                    case relStatus.Own: return 1.0f * S.FactionLoyalty.V;
                    case relStatus.Friend: return 0.85f * S.FactionLoyalty.V;
                    case relStatus.Friendly: return 0.7f * S.FactionLoyalty.V;
                    case relStatus.Dislike: return 0.4f * S.FactionLoyalty.V;
                    default: return 0f;
                }
            }
            catch { return 0f; }
        }
        /// <summary>
        /// True if the enforcer flag is set or the agent name matches one of the listed role names.
        /// </summary>
        public static bool IsEnforcer(Agent a)
        {
            if (a == null) return false;
            try
            {
                if (a.enforcer) return true;
                string n = a.agentName;
                if (string.IsNullOrEmpty(n)) return false;
                return n == "Cop" || n == "Cop2" || n == "Soldier" || n == "SupercopMech" || n == "Guard" || n == "Warden" || n == "Agent" || n == "Assassin";
            }
            catch { return false; }
        }
        public static bool IsGangMember(Agent a)
        {
            if (a == null) return false;
            try
            {
                string n = a.agentName;
                if (string.IsNullOrEmpty(n)) return false;
                return n == "Gangbanger" || n == "Crepe" || n == "Mafia" || n == "Thief"
                    || n == "Cannibal" || n == "Vampire" || n == "Zombie"
                    || n == "Slavemaster" || n == "Bouncer" || n == "UpperCruster";
            }
            catch { return false; }
        }
        /// <summary>
        /// NearbyOnly and WholeFaction both reduce to AreAllied here, and distance is not checked
        /// in this method. WholeGang also requires both agents to be enforcers or to share an
        /// agentName.
        /// </summary>
        public static bool AlertReaches(Agent caller, Agent listener)
        {
            if (caller == null || listener == null) return false;
            switch (S.GroupResponseSetting.V)
            {
                case GroupResponse.EveryoneForThemselves: return false;
                case GroupResponse.NearbyOnly: return AreAllied(caller, listener);
                case GroupResponse.WholeGang:
                    if (!AreAllied(caller, listener)) return false;
                    try { if (IsEnforcer(caller) && IsEnforcer(listener)) return true;
                          return caller.agentName == listener.agentName; }
                    catch { return false; }
                case GroupResponse.WholeFaction: return AreAllied(caller, listener);
            }
            return false;
        }
        /// <summary>
        /// Counting stops at 24 allies. Because it goes through AreAllied it fills the allied
        /// cache, and if an exception is thrown it returns whatever was counted so far.
        /// </summary>
        public static int CountAllies(Agent a, float radius)
        {
            if (a == null) return 0;
            int n = 0;
            try
            {
                GameController gc = GameRefs.GC; if (gc == null || gc.agentList == null) return 0;
                float r2 = radius * radius;
                Vector3 pos = Util.Pos(a);
                List<Agent> list = gc.agentList;
                for (int i = 0; i < list.Count; i++)
                {
                    // The self skip uses reference equality, unlike the agentID checks elsewhere.
                    Agent o = list[i]; if (o == null) continue; if (o == a) continue;
                    if (!Util.Alive(o)) continue;
                    if (Util.DistSq(pos, Util.Pos(o)) > r2) continue;
                    if (AreAllied(a, o)) { n++; if (n >= 24) break; }
                }
            }
            catch { }
            return n;
        }
    }
}
