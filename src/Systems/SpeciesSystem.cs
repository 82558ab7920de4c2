/*
 * Classifies agents as zombie, robot or animal from game flags and names, and turns that class
 * into multipliers read by perception, reactions and morale. Each helper falls back to 1 or false
 * for null agents or when the matching logic setting is off, so callers can apply results without
 * checking. The counters record a per-class census until Clear.
 */
using System;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Systems
{
    public static class SpeciesSystem
    {
        public static int ZombiesManaged;
        public static int RobotsManaged;
        public static int AnimalsManaged;

        public static void Clear() { ZombiesManaged = 0; RobotsManaged = 0; AnimalsManaged = 0; }

        public static bool IsZombie(Agent a)
        {
            if (a == null) return false;
            // The field read is wrapped so that an exception reads as not a zombie.
            try { return a.zombified; } catch { return false; }
        }

        public static bool IsRobot(Agent a)
        {
            if (a == null) return false;
            // An empty mech also counts as a robot.
            try { return a.killerRobot || a.mechEmpty; } catch { return false; }
        }

        public static bool IsAnimal(Agent a)
        {
            if (a == null) return false;
            try
            {
                string n = a.agentName;
                if (string.IsNullOrEmpty(n)) return false;
                // Matching is exact and case-sensitive on agentName.
                switch (n)
                {
                    case "Gorilla":
                    case "Alien":
                    case "Werewolf":
                    case "GhostGuardian":
                    case "Bear":
                    case "Wolf":
                    case "Dog":
                    case "Cat":
                    case "Rat":
                        return true;
                }
                return false;
            }
            catch { return false; }
        }

        public static float SightScaleFor(Agent a)
        {
            if (a == null) return 1f;
            if (S.ZombieLogicEnabled.V && IsZombie(a)) return S.ZombieSightScale.V;
            return 1f;
        }

        public static float HearingScaleFor(Agent a)
        {
            if (a == null) return 1f;
            if (S.ZombieLogicEnabled.V && IsZombie(a)) return S.ZombieHearingScale.V;
            return 1f;
        }

        public static bool IgnoresMorale(Agent a)
        {
            if (a == null) return false;
            if (S.ZombieLogicEnabled.V && S.ZombiesNeverFlee.V && IsZombie(a)) return true;
            // Both the logic switch and the specific ignore flag must be on.
            if (S.RobotLogicEnabled.V && S.RobotsIgnoreMorale.V && IsRobot(a)) return true;
            return false;
        }

        public static float ReactionScaleFor(Agent a)
        {
            if (a == null) return 1f;
            // Robots are checked first, so an agent that is both robot and zombie gets the robot
            // bonus.
            if (S.RobotLogicEnabled.V && IsRobot(a)) return S.RobotReactionBonus.V;
            // The reaction delay is divided by this, so 0.7 makes zombies about 43% slower.
            if (S.ZombieLogicEnabled.V && IsZombie(a)) return 0.7f; // slow, spacey
            return 1f;
        }

        public static float AccuracyScaleFor(Agent a)
        {
            if (a == null) return 1f;
            if (S.RobotLogicEnabled.V && IsRobot(a)) return S.RobotAccuracyBonus.V;
            return 1f;
        }

        public static float PersistenceScaleFor(Agent a)
        {
            if (a == null) return 1f;
            if (S.RobotLogicEnabled.V && IsRobot(a)) return S.RobotTrackingPersistence.V;
            if (S.ZombieLogicEnabled.V && IsZombie(a)) return S.ZombieRelentlessness.V;
            return 1f;
        }

        public static float AnimalAggressionFor(Agent a)
        {
            if (!S.AnimalLogicEnabled.V || !IsAnimal(a)) return 1f;
            float f = S.AnimalAggression.V;
            int pack = 0;
            try
            {
                GameController gc = GameRefs.GC;
                if (gc != null && gc.agentList != null)
                {
                    // Stops after four packmates, though the formula below already reaches its
                    // limit at three.
                    for (int i = 0; i < gc.agentList.Count && pack < 4; i++)
                    {
                        Agent o = gc.agentList[i];
                        if (!Util.Alive(o) || o.agentID == a.agentID) continue;
                        if (!IsAnimal(o) || o.agentName != a.agentName) continue;
                        // Packmates are living animals with the same agentName within 8 units.
                        if (Util.DistSq(Util.Pos(a), Util.Pos(o)) > 8f * 8f) continue;
                        pack++;
                    }
                }
            }
            catch { }
            // The bonus grows linearly and reaches full strength at three packmates. For example,
            // aggression 1.2, pack bonus 1.5 and two packmates give 1.2 × (1 + 0.5 × 2/3) = 1.6.
            if (pack > 0) f *= 1f + (S.AnimalPackBonus.V - 1f) * Util.Clamp01(pack / 3f);
            return f;
        }

        // Swarm radius: zombies swarm. Others just get the normal ally pull.
        public static float SwarmRadiusFor(Agent a)
        {
            // IsZombie returns false for null, so a null agent gets the group radius.
            if (S.ZombieLogicEnabled.V && IsZombie(a)) return S.ZombieSwarmRadius.V;
            return S.GroupAlertRadius.V;
        }

        public static void Census(Agent a)
        {
            // Classes are checked in order, so each agent lands in at most one counter.
            if (IsZombie(a)) ZombiesManaged++;
            else if (IsRobot(a)) RobotsManaged++;
            else if (IsAnimal(a)) AnimalsManaged++;
        }
    }
}
