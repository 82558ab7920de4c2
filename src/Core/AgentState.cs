/*
 * Holds one agent's AI state as plain public fields, grouped into perception, combat, action
 * gates, evasion, cover and morale, movement, retreat, search, alert propagation, temperament and
 * scheduling caches, which other code reads and writes directly. Objects are reused: Reset binds
 * one to a new Agent and id, advances Generation and returns every other field to the value its
 * initializer gives. Most time fields hold Time.time stamps or deadlines that Reset puts at 0,
 * while the -1 ids and the 1f morale and scales are the neutral starting values.
 */
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;

namespace UngodlyStreetsOfRogueAI.Core
{
    /// <summary>
    /// Per-agent tactical memory. A pooled object: <see cref="Generation"/> lets callers detect
    /// reuse (IDs alone recycle), and <see cref="Reset"/> clears everything without allocating.
    /// </summary>
    public class AgentState
    {
        /// <summary>
        /// Set only by Reset; the same id can later belong to an unrelated agent, so compare
        /// Generation as well.
        /// </summary>
        public int AgentId;
        public Agent Agent;
        /// <summary>
        /// Never cleared, only incremented by Reset: a new object starts at 0 and its first Reset
        /// makes it 1, so a caller that stored (AgentId, Generation) sees a mismatch once the
        /// object is reset for another agent.
        /// </summary>
        public int Generation;

        // perception
        public float Suspicion;               // 0..1 awareness-of-trouble meter
        public float LastStimulusTime;        // last real sight/hit/alert (Time.time)
        public Vector3 LastSuspiciousPosition;
        public bool HasSuspiciousPosition;
        public bool Alerted;                  // current target state
        public float AlertedAtTime;           // time of FIRST alert this life (the "at your last known position" tier)
        public float ReactionReadyTime;       // earliest Time.time this unit may shoot
        public bool Startled;                 // first-alert delay still running

        // combat
        public Agent CurrentTarget;
        /// <summary>
        /// -1 marks no target, the value Reset restores together with CurrentTarget = null.
        /// </summary>
        public int CurrentTargetId = -1;
        public float CurrentTargetScore;
        public float LastTargetSwitchTime;
        public float NextShotTime;
        /// <summary>
        /// Reset zeroes the burst count and its end time together, so no burst carries over to the
        /// next agent.
        /// </summary>
        public int BurstShotsRemaining;
        public float BurstEndTime;

        // action gates
        public float NextActionTime;
        public float NextConsumableTime;
        public float NextAbilityTime;
        public float NextWeaponSwapTime;

        // block / dodge / strafe
        public bool IsBlocking;
        public float BlockUntil;
        public float NextBlockTime;
        public bool IsDodging;
        public float DodgeUntil;
        public float NextDodgeTime;
        public bool IsStrafing;
        public float StrafeUntil;
        public int StrafeDirection = 1;

        // cover / peek / break
        public bool InCover;
        public Vector3 CoverPosition;
        public bool HasCoverPosition;
        public float CoverStateUntil;
        public bool PeekingOut;
        /// <summary>
        /// Starts full at 1f and is restored to 1f by Reset, together with clearing Broken and
        /// BrokenUntil.
        /// </summary>
        public float Morale = 1f;
        public bool Broken;
        public float BrokenUntil;

        // movement
        public Vector3 LastPosition;
        public float StuckSince;
        public bool Stuck;
        public float NextRepathTime;
        public float NextRepositionTime;
        public Vector3 DesiredOffset;

        // retreat
        public bool Retreating;
        public float RetreatUntil;
        public Vector3 RetreatTarget;

        // search
        public bool Searching;
        public float SearchUntil;
        public int SearchAttemptsUsed;
        public Vector3 SearchTarget;
        /// <summary>
        /// Reset clears both earlier search points along with SearchTarget and SearchAttemptsUsed.
        /// </summary>
        public Vector3 SearchPrevious1;
        public Vector3 SearchPrevious2;

        // alert propagation (blackboard mirror)
        public float LastAlertBroadcastTime;
        public float AlertReceivedAtTime;     // time of the alert this unit is currently responding to
        public bool PendingAlertResponse;     // a heard alert has yet to produce a response tier
        public Vector3 PendingAlertPosition;

        // temperament
        public Temperament Temperament = Temperament.Adaptive;
        /// <summary>
        /// Reset clears this flag and puts Temperament back to Adaptive with all three personal
        /// scales at 1f, so a reused object reports no temperament assigned.
        /// </summary>
        public bool TemperamentAssigned;
        public float PersonalReactionScale = 1f;
        public float PersonalAccuracyScale = 1f;
        public float PersonalAggressionScale = 1f;

        // scheduling / perf bookkeeping
        public int LastFullCycle = -1;
        public float LastThinkTime;           // game time of the last work queued for this agent
        public int CachedLosChecks;
        public float CachedThreatScore;
        public float CachedThreatTime;
        /// <summary>
        /// -1, with CachedThreatScore and CachedThreatTime at 0, marks the threat cache as holding
        /// no subject.
        /// </summary>
        public int CachedThreatSubjectId = -1;

        /// <summary>
        /// Assigns the agent and id, bumps Generation, then writes every other field back to its
        /// initializer value; it only assigns fields and Vector3 values, so it allocates nothing. A
        /// field added to this class must be reset here too, or its value from the previous agent
        /// survives the reuse.
        /// </summary>
        public void Reset(Agent agent, int agentId)
        {
            Agent = agent;
            AgentId = agentId;
            Generation++;
            Suspicion = 0f;
            LastStimulusTime = 0f;
            LastSuspiciousPosition = Vector3.zero;
            HasSuspiciousPosition = false;
            Alerted = false;
            AlertedAtTime = 0f;
            ReactionReadyTime = 0f;
            Startled = false;
            CurrentTarget = null;
            CurrentTargetId = -1;
            CurrentTargetScore = 0f;
            LastTargetSwitchTime = 0f;
            NextShotTime = 0f;
            BurstShotsRemaining = 0;
            BurstEndTime = 0f;
            NextActionTime = 0f;
            NextConsumableTime = 0f;
            NextAbilityTime = 0f;
            NextWeaponSwapTime = 0f;
            IsBlocking = false;
            BlockUntil = 0f;
            NextBlockTime = 0f;
            IsDodging = false;
            DodgeUntil = 0f;
            NextDodgeTime = 0f;
            IsStrafing = false;
            StrafeUntil = 0f;
            StrafeDirection = 1;
            InCover = false;
            CoverPosition = Vector3.zero;
            HasCoverPosition = false;
            CoverStateUntil = 0f;
            PeekingOut = false;
            Morale = 1f;
            Broken = false;
            BrokenUntil = 0f;
            LastPosition = Vector3.zero;
            StuckSince = 0f;
            Stuck = false;
            NextRepathTime = 0f;
            NextRepositionTime = 0f;
            DesiredOffset = Vector3.zero;
            Retreating = false;
            RetreatUntil = 0f;
            RetreatTarget = Vector3.zero;
            Searching = false;
            SearchUntil = 0f;
            SearchAttemptsUsed = 0;
            SearchTarget = Vector3.zero;
            SearchPrevious1 = Vector3.zero;
            SearchPrevious2 = Vector3.zero;
            LastAlertBroadcastTime = 0f;
            AlertReceivedAtTime = 0f;
            PendingAlertResponse = false;
            PendingAlertPosition = Vector3.zero;
            Temperament = Temperament.Adaptive;
            TemperamentAssigned = false;
            PersonalReactionScale = 1f;
            PersonalAccuracyScale = 1f;
            PersonalAggressionScale = 1f;
            LastFullCycle = -1;
            LastThinkTime = 0f;
            CachedLosChecks = 0;
            CachedThreatScore = 0f;
            CachedThreatTime = 0f;
            CachedThreatSubjectId = -1;
        }
    }
}
