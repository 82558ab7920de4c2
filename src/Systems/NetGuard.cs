using System;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    // Decides whether the mod is allowed to run a given agent in a networked game,
    // and what to do about agents owned by remote players.
    public static class NetGuard
    {
        /// <summary>
        /// Any failure while reading the game state counts as single-player.
        /// </summary>
        public static bool InNetworkedGame
        {
            get
            {
                GameController gc = GameRefs.GC;
                if (gc == null) return false;
                try { return gc.multiplayerMode; } catch { return false; }
            }
        }

        /// <summary>
        /// Single-player is always the authority; in multiplayer only the server is, and on error
        /// the answer is no.
        /// </summary>
        public static bool IsAuthority
        {
            get
            {
                GameController gc = GameRefs.GC;
                if (gc == null) return false;
                try
                {
                    if (!gc.multiplayerMode) return true;
                    return gc.serverPlayer; // the host/server
                }
                catch { return false; }
            }
        }

        public static bool PluginMayRun()
        {
            if (!InNetworkedGame) return true;
            switch (S.NetPolicySetting.V)
            {
                case NetPolicy.StandDownInMultiplayer: return false;
                case NetPolicy.RunEverywhere: return true;
                case NetPolicy.ServerAuthoritative:
                // Unknown policies fall through to server-authoritative.
                default: return !S.ServerOnlyDecisions.V || IsAuthority;
            }
        }

        // Can this particular agent be driven by us right now?
        public static bool MayControl(Agent a)
        {
            if (a == null) return false;
            try
            {
                // Networked player avatars: movement/fire sync is fragile, keep hands off.
                if (a.isPlayer > 0 && !a.outOfControl)
                {
                    if (S.SkipRemotePlayers.V) return false;
                    if (!a.localPlayer) return false;
                }

                if (!InNetworkedGame) return true;

                if (S.SkipWhenClientOwns.V || S.RespectClientControl.V)
                {
                    // An agent the client is steering is skipped unless the client has lost
                    // control of it.
                    if (a.objectMultPlayfield != null && a.objectMultPlayfield.clientHasControl && !a.clientOutOfControl)
                        return false;
                }

                if (S.NetPolicySetting.V == NetPolicy.RunEverywhere) return true;
                if (S.ServerOnlyDecisions.V && !IsAuthority) return false;
                return true;
            }
            catch { return false; }
        }

        // True when the agent is farther than the proximity budget from every player.
        public static bool ShouldTrimForNetwork(Agent a)
        {
            if (!InNetworkedGame) return false;
            // Conservative mode trims every agent, wherever the players are.
            if (S.ConservativeNetMode.V) return true;
            try
            {
                GameController gc = GameRefs.GC;
                if (gc == null || gc.playerAgentList == null) return false;
                float budget = S.NetProximityBudget.V;
                float nearest = float.MaxValue;
                for (int i = 0; i < gc.playerAgentList.Count; i++)
                {
                    Agent pl = gc.playerAgentList[i];
                    if (pl == null) continue;
                    float d = Util.DistSq(Util.Pos(a), Util.Pos(pl));
                    if (d < nearest) nearest = d;
                }
                // If there are no players, nearest stays at its maximum and the agent is trimmed.
                return nearest > budget * budget;
            }
            catch { return false; }
        }

        // Update rate scale used in networked games.
        public static float RateScale()
        {
            if (!InNetworkedGame) return 1f;
            // In single-player the throttle is ignored; otherwise it is kept between 0.25 and 4.
            return Util.Clamp(S.NetUpdateThrottle.V, 0.25f, 4f);
        }
    }
}
