/*
 * Declares every setting of the plugin as a public static Opt field, grouped into sections, and
 * creates all of them in Build from a BepInEx ConfigFile. Build clears All, then constructs each
 * option with the file, a Tab member, a numbered section title, a key, a default, a minimum and
 * maximum for numbers, a short label and a description. Register only appends to All, so All ends
 * up in the order registration happens, not the order of these field declarations. Build must run
 * before any field is read, because until then each field holds only its type's default. Its last
 * step assigns VerboseLogging.V to Core.Log.Verbose.
 */
using System;
using System.Collections.Generic;
using BepInEx.Configuration;

namespace UngodlyStreetsOfRogueAI.Cfg
{
    /// <summary>
    /// The settings themselves. One public static <see cref="Opt{T}"/> per setting,
    /// declared in <see cref="Build"/>, which is also the single place every setting's
    /// default, range and plain-English description lives.
    /// </summary>
    public static class S
    {
        // ========================= General ==========================
        public static Opt<bool> MasterEnable, VerboseLogging,
            DisableInTutorial, DisableInLevelEditor, DisableInHomeBase;
        /// <summary>
        /// Enum-typed option whose default, AgentScope.Everyone, is set in Build. BepInEx writes
        /// enum values to the file by member name, so renaming an AgentScope member leaves an
        /// already-saved value that no longer matches any member.
        /// </summary>
        public static Opt<AgentScope> Scope;
        /// <summary>
        /// The field is called Profile, but Build saves it under the key "SkillProfile". The key
        /// string, not the field name, decides which line of the config file it binds to.
        /// </summary>
        public static Opt<SkillProfile> Profile;
        /// <summary>
        /// These two get opposite defaults in Build: followers are upgraded out of the box (true),
        /// mind-controlled characters are not (false).
        /// </summary>
        public static Opt<bool> AffectPlayerFollowers, AffectMindControlled;

        // ========================= Skill ============================
        public static Opt<float> SkillCompetence, SkillReactionSpeed, SkillAccuracy,
            SkillMemory, SkillDiscipline, SkillMistakeChance;

        // ========================= Perception =======================
        public static Opt<bool> PerceptionEnabled;
        /// <summary>
        /// Nine multipliers, fractions and caps for sight. Their ranges differ: the scales run from
        /// 0.25, the penalties stop at 0.9, and SightRangeMax spans 4 to 60 world units.
        /// </summary>
        public static Opt<float> SightRangeScale, SightConeScale, SightRangeMax, DarknessSightPenalty,
            MovingTargetBonus, SprintingTargetBonus, CrouchedTargetPenalty, MuzzleFlashBonus,
            PeripheralPenalty;
        /// <summary>
        /// The only int in Perception, declared from 1 to 30, so its minimum still allows one sight
        /// check per cycle. The separate per-frame cap across all characters is
        /// MaxLosChecksPerFrame in the Budget section.
        /// </summary>
        public static Opt<int> LosChecksPerCycle;

        // ========================= Hearing ==========================
        public static Opt<bool> HearingEnabled;
        /// <summary>
        /// Hearing mixes multipliers such as GunshotHearingBonus (0.5 to 4), an absolute cap
        /// (HearingRangeMax, 4 to 70 units) and a surviving fraction (HearingThroughWalls, 0 to 1).
        /// </summary>
        public static Opt<float> HearingRangeScale, HearingRangeMax, GunshotHearingBonus,
            ExplosionHearingBonus, FootstepHearingScale, HearingThroughWalls, NoiseMemorySeconds;

        // ========================= Awareness ========================
        public static Opt<bool> ThreatAccumulationEnabled;
        /// <summary>
        /// SuspiciousThreshold is declared from 0.05 to 1 and AwareThreshold from 0.2 to 2. Because
        /// the ranges overlap, the declarations alone do not keep the suspicious level below the
        /// aware level.
        /// </summary>
        public static Opt<float> AttentionRate, AttentionFalloff, SuspiciousThreshold,
            AwareThreshold, UnawareDelaySeconds;
        /// <summary>
        /// A single bool that switches sighting sharing on. The range and delay below only matter
        /// when it is on, according to its own description.
        /// </summary>
        public static Opt<bool> ShareSightingsWithAllies;
        /// <summary>
        /// The range is in world units (2 to 40, default 12) and the delay in seconds (0 to 5,
        /// default 0.6).
        /// </summary>
        public static Opt<float> SightingShareRange, SightingShareDelay;

        // ========================= Targeting ========================
        public static Opt<bool> TargetingEnabled;
        /// <summary>
        /// The Setting suffix keeps the bare name TargetPolicy free for the enum. Inside S, a field
        /// named TargetPolicy would be found before the type, and TargetPolicy.HighestThreat in
        /// Build would then refer to the field and not compile.
        /// </summary>
        public static Opt<TargetPolicy> TargetPolicySetting;
        /// <summary>
        /// TargetSwitchThreshold and FocusFireBonus have a declared floor of 1, so they can only
        /// favour the current target or the focused one. TargetStickiness and PlayerTargetBias can
        /// go below 1.
        /// </summary>
        public static Opt<float> TargetSwitchThreshold, TargetStickiness, TargetSwitchCooldown,
            PlayerTargetBias, FocusFireBonus;
        /// <summary>
        /// Both default to true in Build.
        /// </summary>
        public static Opt<bool> PreferArmedTargets, PreferWoundedTargets;
        /// <summary>
        /// An int declared from 1 to 16 with a default of 4. The declared floor of 1 means at least
        /// one attacker per target is always permitted.
        /// </summary>
        public static Opt<int> MaxAttackersPerTarget;

        // ========================= Threat model =====================
        public static Opt<bool> ThreatModelEnabled;
        /// <summary>
        /// The five From* weights all allow 0, which removes that factor entirely.
        /// ThreatMemoryDecay's floor is 0.01, so decay can be slowed but never stopped.
        /// OutnumberedThreshold starts at 1, the ratio of even numbers.
        /// </summary>
        public static Opt<float> ThreatFromHealth, ThreatFromWeapon, ThreatFromDistance,
            ThreatFromAllies, ThreatFromReputation, ThreatMemoryDecay, OutnumberedThreshold;

        // ========================= Behaviour ========================
        public static Opt<bool> BehaviourEnabled;
        /// <summary>
        /// The five *DesireScale options share a range of 0.1 to 5 with a neutral value of 1.
        /// GoalHysteresis starts at 1, so it can only add resistance. GoalCommitSeconds is a time
        /// in seconds, not a multiplier.
        /// </summary>
        public static Opt<float> BattleDesireScale, FleeDesireScale, InvestigateDesireScale,
            JobDesireScale, WanderDesireScale, GoalHysteresis, GoalCommitSeconds;

        // ========================= Temperament ======================
        public static Opt<Temperament> DefaultTemperament;
        /// <summary>
        /// Saved under the key "FromPersonality" in the "09 - Temperament" section.
        /// </summary>
        public static Opt<bool> TemperamentFromPersonality;
        /// <summary>
        /// The four *Weight options are relative shares, each from 0 to 5. The two *Seconds options
        /// are durations. Their defaults are 1.4 for the pause and 9 for the chase.
        /// </summary>
        public static Opt<float> PassiveWeight, CautiousWeight, AggressiveWeight, CowardWeight,
            CautiousSeconds, ChaseSeconds;
        /// <summary>
        /// Defaults to false. When it is on, its description makes ChaseSeconds irrelevant.
        /// </summary>
        public static Opt<bool> InfiniteChase;

        // ========================= Aggression =======================
        public static Opt<float> AggressionScale, GrudgeGainScale, GrudgeDecayScale,
            ProvocationSensitivity;
        /// <summary>
        /// Defaults to false, so carrying grudges to the next level is opt-in.
        /// </summary>
        public static Opt<bool> RememberBetweenLevels;
        /// <summary>
        /// A hate level from 1 to 30 with a default of 5. It is saved under the key "HostilityAt",
        /// not the field name.
        /// </summary>
        public static Opt<float> HostilityThreshold;

        // ========================= Combat ===========================
        public static Opt<bool> CombatEnabled;
        /// <summary>
        /// All three are multipliers with neutral 1. Their floors are 0.3, 0.3 and 0.25, so none
        /// can reach zero.
        /// </summary>
        public static Opt<float> EngageDistanceScale, PreferredRangeScale, CombatUpdateRate;
        /// <summary>
        /// Saved as "UseActions". Its description ties the Blocking, Dodging and Strafing sections
        /// to this switch.
        /// </summary>
        public static Opt<bool> UseCombatActions;
        /// <summary>
        /// CombatMistakeChance is saved under the key "MistakeChance", the same key
        /// SkillMistakeChance uses in "02 - Skill". This is allowed because BepInEx only needs a
        /// key to be unique within its section.
        /// </summary>
        public static Opt<float> ActionCooldownSeconds, CombatMistakeChance;

        // ========================= Gunplay ==========================
        public static Opt<bool> GunplayEnabled;
        /// <summary>
        /// BurstMinShots and BurstMaxShots are shot counts stored as floats, so the file can hold a
        /// fractional value such as 2.5. The chance options run from 0 to 1.
        /// FriendlyFireConeDegrees is an angle from 1 to 60.
        /// </summary>
        public static Opt<float> GunAccuracyScale, GunLeadPrediction, BurstMinShots,
            BurstMaxShots, BurstPauseSeconds, FiringDelaySeconds, SuppressiveFireChance,
            FriendlyFireConeDegrees, ReloadInCoverChance;
        /// <summary>
        /// Defaults to true. FriendlyFireConeDegrees sets how wide this check reaches.
        /// </summary>
        public static Opt<bool> CheckFriendlyFireLine;

        // ========================= Melee ============================
        public static Opt<bool> MeleeEnabled;
        /// <summary>
        /// ApproachSpeed is a multiplier (0.3 to 3). SwingDelay is in seconds (0 to 2). The two
        /// chances and DisengageHealth are fractions from 0 to 1.
        /// </summary>
        public static Opt<float> MeleeApproachSpeed, MeleeSwingDelay, MeleeFeintChance,
            MeleeCircleChance, MeleeDisengageHealth;
        /// <summary>
        /// Saved under the key "GangUp" and defaults to true.
        /// </summary>
        public static Opt<bool> MeleeGangUp;

        // ========================= Manoeuvre ========================
        public static Opt<bool> ManoeuvreEnabled;
        /// <summary>
        /// AdvanceAggression and RetreatCaution are multipliers. RepositionInterval is in seconds
        /// (0.5 to 15). FlankWidth is in world units (1 to 20). The two chances run from 0 to 1.
        /// </summary>
        public static Opt<float> AdvanceAggression, RetreatCaution, RepositionInterval,
            FlankChance, FlankWidth, CornerPeekChance;
        /// <summary>
        /// Defaults to true. CornerPeekChance in the same section covers the related peeking
        /// behaviour.
        /// </summary>
        public static Opt<bool> UseDoorways;

        // ========================= Blocking =========================
        public static Opt<bool> BlockingEnabled;
        /// <summary>
        /// Odds is a chance from 0 to 1. DetectRadius is in world units. MaxAngle is in degrees
        /// from 10 to 180. LengthSeconds is the time the guard stays up.
        /// </summary>
        public static Opt<float> BlockOdds, BlockDetectRadius, BlockMaxAngle,
            BlockLengthSeconds;
        /// <summary>
        /// An int percentage from 0 to 100, so a block is stored as whole percent steps only.
        /// </summary>
        public static Opt<int> BlockMitigationPercent;

        // ========================= Dodging ==========================
        public static Opt<bool> DodgingEnabled;
        /// <summary>
        /// Shaped like the blocking floats, plus DodgeDistance (0.2 to 6 units) and a cooldown (0.1
        /// to 10 seconds). The cooldown's floor stops it from reaching zero.
        /// </summary>
        public static Opt<float> DodgeOdds, DodgeDetectRadius, DodgeMaxAngle,
            DodgeDistance, DodgeCooldownSeconds;

        // ========================= Strafing =========================
        public static Opt<bool> StrafingEnabled;
        /// <summary>
        /// StrafeLengthMin (0.1 to 8) and StrafeLengthMax (0.2 to 12) overlap, so a saved minimum
        /// can exceed the saved maximum. StrafeOnlyWithinRange is a distance, not a chance.
        /// </summary>
        public static Opt<float> StrafeOdds, StrafeLengthMin, StrafeLengthMax,
            StrafeSpeedScale, StrafeOnlyWithinRange;

        // ========================= Cover ============================
        public static Opt<CoverStance> CoverStanceSetting;
        /// <summary>
        /// Four of these come in min/max pairs (hide and peek) with overlapping ranges.
        /// CoverHealthTrigger is a health fraction from 0 to 1. This section has no Enabled bool;
        /// the stance enum is its only non-numeric option.
        /// </summary>
        public static Opt<float> CoverSearchRadius, CoverMinDistance, CoverMaxTravel,
            CoverHideSecondsMin, CoverHideSecondsMax, CoverPeekSecondsMin, CoverPeekSecondsMax,
            CoverHealthTrigger;

        // ========================= Retreat ==========================
        public static Opt<bool> RetreatEnabled;
        /// <summary>
        /// RetreatHealthPercent is a fraction from 0 to 1 despite its name. RetreatDistance is in
        /// world units. RegroupSeconds is a time. ReturnToFightChance is a probability.
        /// </summary>
        public static Opt<float> RetreatHealthPercent, RetreatDistance, RegroupSeconds,
            ReturnToFightChance;
        /// <summary>
        /// Both default to true. Their keys are "ToAllies" and "HealsUp".
        /// </summary>
        public static Opt<bool> RetreatToAllies, RetreatHealsUp;

        // ========================= Morale ===========================
        public static Opt<bool> MoraleEnabled;
        /// <summary>
        /// Every option except MoraleStart is limited to 0 to 1. MoraleStart can go up to 3, so a
        /// high start takes several losses before reaching the break point.
        /// </summary>
        public static Opt<float> MoraleStart, MoraleLossPerAllyDown, MoraleLossPerWound,
            MoraleGainPerKill, MoraleRecoveryRate, MoraleBreakPoint, MoraleLeaderBonus;

        // ========================= Flee =============================
        public static Opt<float> FleeSecondsMin, FleeSecondsMax, FleeSpeedBonus,
            FleeUpdateInterval, CorneredFightBackChance;
        /// <summary>
        /// This section has no Enabled switch of its own. These two bools and the float timings
        /// above are its only options.
        /// </summary>
        public static Opt<bool> FleeCallsForHelp, FleeTowardsExits;

        // ========================= Group tactics ====================
        public static Opt<GroupResponse> GroupResponseSetting;
        /// <summary>
        /// GroupAlertRadius (2 to 50) and SurroundSpacing (0.5 to 10) are distances.
        /// GroupAlertDelay is in seconds. LeaderFollowDistance is a spacing from 1 to 15 units.
        /// </summary>
        public static Opt<float> GroupAlertRadius, GroupAlertDelay, SurroundSpacing,
            LeaderFollowDistance;
        /// <summary>
        /// An int from 1 to 30 with a default of 6. Its description names both a difficulty role
        /// and a performance role.
        /// </summary>
        public static Opt<int> MaxRespondersPerCall;
        /// <summary>
        /// Both default to true. Their keys are "Surround" and "CoveringFire".
        /// </summary>
        public static Opt<bool> SurroundTarget, CoveringFire;

        // ========================= Gangs ============================
        public static Opt<bool> GangCoordination, GangDefendsTerritory;
        /// <summary>
        /// GangLoyaltyScale is a multiplier. GangTerritoryRadius is a distance that can reach 60.
        /// GangReinforceDelay is in seconds and allows 0.
        /// </summary>
        public static Opt<float> GangLoyaltyScale, GangTerritoryRadius, GangReinforceDelay;

        // ========================= Backup ===========================
        public static Opt<bool> BackupEnabled, BackupPersistsAfterDeath;
        /// <summary>
        /// BackupCallRadius (2 to 60, default 18) is declared separately from GroupAlertRadius,
        /// whose default is 14.
        /// </summary>
        public static Opt<float> BackupCallRadius, BackupResponseChance, BackupArrivalDelay;

        // ========================= Enforcers ========================
        public static Opt<bool> EnforcerLogicEnabled, EnforcerCallsLockdown;
        /// <summary>
        /// EnforcerPursuitSeconds reaches up to 90 seconds, the longest time limit in the file. The
        /// other three are a multiplier, a 0 to 1 preference and a memory multiplier.
        /// </summary>
        public static Opt<float> EnforcerVigilanceScale, EnforcerPursuitSeconds,
            EnforcerArrestPreference, EnforcerCrimeMemory;

        // ========================= Investigation =====================
        public static Opt<bool> InvestigationEnabled, InvestigateBodies,
            InvestigateOpenDoors, InvestigateBrokenThings;
        /// <summary>
        /// Radius is in world units (2 to 40). Seconds runs from 1 to 60. Curiosity is a multiplier
        /// with neutral 1.
        /// </summary>
        public static Opt<float> InvestigateRadius, InvestigateSeconds, InvestigateCuriosity;

        // ========================= Search ===========================
        public static Opt<SearchStyle> SearchStyleSetting;
        /// <summary>
        /// An int from 1 to 12 with a default of 4, the count of places checked.
        /// </summary>
        public static Opt<int> SearchAttempts;
        /// <summary>
        /// SearchGiveUpSeconds can be up to 90 seconds. The radius and spacing are world-unit
        /// distances.
        /// </summary>
        public static Opt<float> SearchRadius, SearchGiveUpSeconds, SearchSpreadSpacing;
        /// <summary>
        /// Defaults to true and is saved under the key "RemembersRoutes".
        /// </summary>
        public static Opt<bool> SearchRemembersRoutes;

        // ========================= Suspicion ========================
        public static Opt<bool> SuspicionEnabled;
        /// <summary>
        /// Two rates, one disguise chance from 0 to 1, and two sensitivity multipliers.
        /// WeaponSightSuspicion allows 0, which turns that factor off.
        /// </summary>
        public static Opt<float> SuspicionBuildRate, SuspicionDecayRate, DisguiseSeeThroughChance,
            TrespassSensitivity, WeaponSightSuspicion;

        // ========================= Patrol ===========================
        public static Opt<bool> PatrolEnabled, PatrolRandomises;
        /// <summary>
        /// Speed (0.3 to 2.5), pause in seconds (0 to 20), and a look-around chance from 0 to 1.
        /// </summary>
        public static Opt<float> PatrolSpeedScale, PatrolPauseSeconds, PatrolLookAroundChance;

        // ========================= Wander ===========================
        public static Opt<bool> WanderEnabled, WanderStaysHome;
        /// <summary>
        /// WanderPauseMin (0 to 20) and WanderPauseMax (0.5 to 40) overlap. WanderHomeLeash (2 to
        /// 60, default 18) is a separate limit from WanderRadius (default 12).
        /// </summary>
        public static Opt<float> WanderRadius, WanderPauseMin, WanderPauseMax, WanderHomeLeash;

        // ========================= Jobs =============================
        public static Opt<bool> JobsEnabled, ResumeJobAfterCombat;
        /// <summary>
        /// JobInterruptThreshold has a floor of 0.5, unlike the 0.1 floor of most scale options.
        /// ResumeJobDelay allows 0.
        /// </summary>
        public static Opt<float> JobFocusScale, JobInterruptThreshold, ResumeJobDelay;

        // ========================= Property =========================
        public static Opt<bool> PropertyDefenceEnabled, OwnersCallEnforcers;
        /// <summary>
        /// PropertyAlertRadius is in world units. TrespassGraceSeconds allows 0, which makes
        /// trespass count immediately.
        /// </summary>
        public static Opt<float> PropertyAlertRadius, TrespassGraceSeconds;
        /// <summary>
        /// An int from 0 to 6. The 0 floor allows no warnings at all.
        /// </summary>
        public static Opt<int> TrespassStrikesAllowed;

        // ========================= Crime ============================
        public static Opt<bool> CrimeReactionEnabled, BystandersPanic;
        /// <summary>
        /// Two distances, one probability, and TattleSpeedScale as a multiplier from 0.3 to 3.
        /// </summary>
        public static Opt<float> CrimeWitnessRadius, TattleChance, TattleSpeedScale,
            PanicSpreadRadius;

        // ========================= Theft ============================
        public static Opt<bool> TheftEnabled, ThievesFleeAfterTheft;
        /// <summary>
        /// TheftChance is a probability. TheftBoldness and PickpocketAwareness are multipliers with
        /// neutral 1.
        /// </summary>
        public static Opt<float> TheftChance, TheftBoldness, PickpocketAwareness;

        // ========================= Loadout ==========================
        public static Opt<bool> LoadoutLogicEnabled, PreferRangedAtRange, PreferMeleeUpClose;
        /// <summary>
        /// WeaponSwapDistance is in world units (1 to 20). WeaponSwapCooldown is in seconds.
        /// ArmourAwareness allows 0, which removes its effect.
        /// </summary>
        public static Opt<float> WeaponSwapDistance, WeaponSwapCooldown, ArmourAwareness;

        // ========================= Items ============================
        public static Opt<bool> ItemUseEnabled, AvoidOwnThrowables;
        /// <summary>
        /// ThrowableMinRange (0.5 to 15) and ThrowableMaxRange (2 to 30) overlap. The two chances
        /// are probabilities.
        /// </summary>
        public static Opt<float> ThrowableUseChance, ThrowableMinRange, ThrowableMaxRange,
            TrapUseChance;

        // ========================= Pickups ==========================
        public static Opt<bool> PickupsEnabled, PickupDuringCombat;
        /// <summary>
        /// WeaponPickupRadius is a distance. PickupDetour is from 0 to 1. PickupUpgradeThreshold
        /// has a floor of 1, so it never accepts a worse item.
        /// </summary>
        public static Opt<float> WeaponPickupRadius, PickupDetour, PickupUpgradeThreshold;

        // ========================= Consumables =======================
        public static Opt<bool> ConsumablesEnabled;
        /// <summary>
        /// HealthItemThreshold is a health fraction. The two chances are probabilities.
        /// ConsumableCooldown runs from 0.5 to 60 seconds.
        /// </summary>
        public static Opt<float> HealthItemThreshold, ConsumableUseChance, DrugUseChance,
            ConsumableCooldown;

        // ========================= Pathing ==========================
        public static Opt<bool> PathingEnabled, PathAroundAllies;
        /// <summary>
        /// RepathInterval and StuckDetectSeconds are times. StuckNudgeStrength is a multiplier.
        /// AllySpacing is a distance from 0.2 to 5 units.
        /// </summary>
        public static Opt<float> RepathInterval, StuckDetectSeconds, StuckNudgeStrength,
            AllySpacing;
        /// <summary>
        /// An int from 1 to 40 with a default of 8. It caps route requests per cycle across
        /// characters.
        /// </summary>
        public static Opt<int> MaxRepathsPerCycle;

        // ========================= Avoidance ========================
        public static Opt<bool> AvoidanceEnabled, AvoidExplosives, AvoidFire, AvoidElectrified,
            AvoidWater;
        /// <summary>
        /// AvoidanceRadius (0.5 to 12) and ExplosiveAvoidRadius (1 to 15) are separate distances.
        /// AvoidanceStrength is a multiplier.
        /// </summary>
        public static Opt<float> AvoidanceRadius, AvoidanceStrength, ExplosiveAvoidRadius;

        // ========================= Danger ===========================
        public static Opt<bool> DangerLogicEnabled, DangerBlocksPathing;
        /// <summary>
        /// DangerMemorySeconds is saved under the key "MemorySeconds", the same key used in "04 -
        /// Hearing". The sections differ, so they do not collide.
        /// </summary>
        public static Opt<float> DangerFleeScale, DangerMemorySeconds, DangerShareRadius;

        // ========================= Doors ============================
        public static Opt<bool> DoorLogicEnabled, CloseDoorsBehind, BreakLockedDoors;
        /// <summary>
        /// Both options are fractions from 0 to 1: a chance to open a door and a commitment level
        /// needed to break one.
        /// </summary>
        public static Opt<float> DoorOpenChance, DoorBreakThreshold;

        // ========================= Reactions ========================
        public static Opt<bool> ReactionsEnabled, ReactToBeingAimedAt;
        /// <summary>
        /// ReactionDelayMin (0 to 2) and ReactionDelayMax (0 to 4) overlap. The two chances are
        /// probabilities.
        /// </summary>
        public static Opt<float> ReactionDelayMin, ReactionDelayMax, StartleChance,
            FlinchOnHitChance;

        // ========================= Chatter ==========================
        public static Opt<bool> ChatterEnabled, ChatterOnSpot, ChatterOnFlee, ChatterOnKill;
        /// <summary>
        /// A multiplier from 0.1 to 3 with neutral 1.
        /// </summary>
        public static Opt<float> ChatterFrequency;

        // ========================= Factions =========================
        public static Opt<bool> FactionLogicEnabled, FactionsShareGrudges, AlliesDefendAllies;
        /// <summary>
        /// FactionLoyalty is a multiplier. NeutralInterventionChance is a probability.
        /// </summary>
        public static Opt<float> FactionLoyalty, NeutralInterventionChance;

        // ========================= Zombies ==========================
        public static Opt<bool> ZombieLogicEnabled, ZombiesNeverFlee;
        /// <summary>
        /// The sight and hearing scales are multipliers relative to a living character. Their
        /// defaults, 0.6 and 1.6, deliberately sit on opposite sides of 1.
        /// </summary>
        public static Opt<float> ZombieSightScale, ZombieHearingScale, ZombieSwarmRadius,
            ZombieRelentlessness;

        // ========================= Robots ===========================
        public static Opt<bool> RobotLogicEnabled, RobotsIgnoreMorale;
        /// <summary>
        /// RobotAccuracyBonus and RobotReactionBonus have a floor of 0.5, so they can make robots
        /// worse but only down to half.
        /// </summary>
        public static Opt<float> RobotAccuracyBonus, RobotReactionBonus,
            RobotTrackingPersistence;

        // ========================= Animals ==========================
        public static Opt<bool> AnimalLogicEnabled;
        /// <summary>
        /// AnimalFlightDistance is a distance. AnimalPackBonus has a floor of 1, so a pack never
        /// lowers confidence.
        /// </summary>
        public static Opt<float> AnimalAggression, AnimalFlightDistance, AnimalPackBonus;

        // ========================= Special ==========================
        public static Opt<bool> SpecialAbilityUse, ShopkeeperDefence, BartenderCalmsFights;
        /// <summary>
        /// SpecialAbilityChance is a probability. SpecialAbilityCooldown runs from 0.5 to 90
        /// seconds.
        /// </summary>
        public static Opt<float> SpecialAbilityChance, SpecialAbilityCooldown;

        // ========================= Multiplayer ======================
        public static Opt<NetPolicy> NetPolicySetting;
        /// <summary>
        /// All three default to true in Build.
        /// </summary>
        public static Opt<bool> ServerOnlyDecisions, RespectClientControl, SyncGoalChanges;
        /// <summary>
        /// A multiplier from 0.25 to 4, used during networked play according to its description.
        /// </summary>
        public static Opt<float> NetUpdateThrottle;

        // ========================= Net safety =======================
        public static Opt<bool> SkipWhenClientOwns, SkipRemotePlayers, ConservativeNetMode;
        /// <summary>
        /// A distance from 4 to 60 with a default of 18. It is stored in the "51 - Net safety"
        /// section.
        /// </summary>
        public static Opt<float> NetProximityBudget;

        // ========================= Performance ======================
        public static Opt<PerfProfile> Performance;
        /// <summary>
        /// An int from 4 to 400 with a default of 40, the widest int range in the file.
        /// </summary>
        public static Opt<int> MaxAgentsPerCycle;
        /// <summary>
        /// The two throttles are fractions from 0.05 to 1, so thinking is never cut to zero.
        /// FarAgentDistance is the distance (6 to 80) at which FarAgentThrottle applies.
        /// </summary>
        public static Opt<float> OffscreenThrottle, FarAgentThrottle, FarAgentDistance;
        /// <summary>
        /// Defaults to true and is saved as "SkipDormant".
        /// </summary>
        public static Opt<bool> SkipDormantAgents;

        // ========================= Budget ===========================
        public static Opt<float> FrameBudgetMs, AdaptiveTargetFps;
        /// <summary>
        /// CacheLifetimeCycles is an int from 1 to 30 counted in thinking cycles.
        /// MaxLosChecksPerFrame is an int from 5 to 500 counted per frame.
        /// </summary>
        public static Opt<int> CacheLifetimeCycles, MaxLosChecksPerFrame;
        /// <summary>
        /// Defaults to true. AdaptiveTargetFps sets the rate this throttling aims to hold.
        /// </summary>
        public static Opt<bool> AdaptiveThrottling;

        // ========================= Diagnostics ======================
        public static Opt<bool> ShowStatusBadge, ShowLiveReadout, LogGoalChanges,
            LogPatchResults, SafeMode;

        // ========================= Interface ========================
        public static Opt<UnityEngine.KeyCode> GuiHotkey;
        /// <summary>
        /// A scale from 0.5 to 2.5 with neutral 1.
        /// </summary>
        public static Opt<float> PanelScale;
        /// <summary>
        /// All three default to true and are saved as "ShowHelp", "PauseWhileOpen" and
        /// "BlockInputWhileOpen".
        /// </summary>
        public static Opt<bool> ShowHelpInPanel, PauseGameWhileOpen, BlockGameInputWhileOpen;

        /// <summary>Every declared option in declaration order. Populated by <see cref="Register"/>.</summary>
        public static readonly List<IOpt> All = new List<IOpt>();

        /// <summary>Called from <see cref="Opt{T}"/>'s constructor so the panel needs no list to keep updated by hand.</summary>
        internal static void Register(IOpt o) => All.Add(o);

        /// <summary>
        /// Declare every setting. This is the single source of truth for the config file,
        /// the panel and the defaults.
        /// </summary>
        public static void Build(ConfigFile f)
        {
            // Clearing first means a second call to Build starts All afresh instead of adding a
            // second copy of every option after the first set.
            All.Clear();

            // ============================ General ============================
            MasterEnable = new Opt<bool>(f, Tab.General, "01 - General", "MasterEnable", true,
                "Master switch",
                "Turns the whole AI replacement on or off without uninstalling anything. Off means every character in the city thinks exactly the way the unmodified game makes them think - handy for comparing the two back to back, or for a run where you want the vanilla balance.");

            // Enum and bool options pass no minimum or maximum. The constructor takes file, tab,
            // section, key, default, label and description. Numeric options add a minimum and
            // maximum after the default.
            Scope = new Opt<AgentScope>(f, Tab.General, "01 - General", "Scope", AgentScope.Everyone,
                "Who gets the new brain",
                "Everyone upgrades every character on the level. HostilesOnly upgrades only people who already want to hurt somebody, so shopkeepers and civilians stay predictable while fights get much harder. NonPlayerOnly leaves anyone you are controlling or mind-controlling alone. EnforcersAndGangs upgrades only cops, soldiers and gang members - the people you were going to fight anyway.");

            // Saved under the key "SkillProfile", not "Profile". Changing this string would leave
            // any value saved under the old key unread, and the option would start from
            // SkillProfile.Hardened again.
            Profile = new Opt<SkillProfile>(f, Tab.General, "01 - General", "SkillProfile", SkillProfile.Hardened,
                "Difficulty preset",
                "A one-click competence level. Pushover makes people slow to notice you and quick to panic. Streetwise is close to the stock game. Hardened is the intended experience - they aim properly, they use cover and they call for help. Ruthless makes them fast, accurate and coordinated. Nightmare is deliberately unfair. Pick Custom and the preset stops overwriting your own numbers on the other tabs.");

            // Each of the three Disable* switches defaults to true, so out of the box the plugin
            // stays out of the tutorial, the level editor and the home base.
            DisableInTutorial = new Opt<bool>(f, Tab.General, "01 - General", "DisableInTutorial", true,
                "Stand down in the tutorial",
                "The tutorial is scripted around characters behaving in specific, dumb ways at specific moments. Leave this on unless you enjoy watching the tutorial break.");

            // Same tab, section and default as the tutorial switch; only the key and text differ.
            DisableInLevelEditor = new Opt<bool>(f, Tab.General, "01 - General", "DisableInLevelEditor", true,
                "Stand down in the level editor",
                "When you are building a level you generally want test characters that behave the same way every time you press play. Leave this on for predictable testing, turn it off if you are specifically designing around the new AI.");

            // The key "DisableInHomeBase" matches the field name exactly, as with the other two
            // Disable* switches.
            DisableInHomeBase = new Opt<bool>(f, Tab.General, "01 - General", "DisableInHomeBase", true,
                "Stand down in the home base",
                "The hub between runs has no combat in it, so there is nothing for the AI to do there and no reason to spend frame time on it.");

            // Defaults to true, unlike AffectMindControlled just below, which defaults to false.
            AffectPlayerFollowers = new Opt<bool>(f, Tab.General, "01 - General", "AffectPlayerFollowers", true,
                "Upgrade your own followers",
                "On, anybody following you gets the same upgraded brain - they take cover, focus fire and stop walking into your line of fire. Off, they keep the stock follower behaviour, which is simpler and easier to predict but noticeably worse in a firefight.");

            // The lone false default among the General scope switches, so mind-controlled
            // characters are left alone until a user opts in.
            AffectMindControlled = new Opt<bool>(f, Tab.General, "01 - General", "AffectMindControlled", false,
                "Upgrade mind-controlled characters",
                "Mind control hands you direct authority over somebody else's body, and layering an independent decision-maker on top of that fights your inputs. Off is strongly recommended.");

            // Built last in its section even though its field is declared second, so All lists it
            // after AffectMindControlled. Build reads it again at its very end, once every option
            // has been constructed.
            VerboseLogging = new Opt<bool>(f, Tab.General, "01 - General", "VerboseLogging", false,
                "Verbose logging",
                "Writes a great deal of detail to the BepInEx console about what every character is deciding and why. Genuinely useful when something looks wrong and you want to report it, genuinely a performance cost when it is on. Leave it off for normal play.");

            // ============================= Skill =============================
            SkillCompetence = new Opt<float>(f, Tab.Skill, "02 - Skill", "Competence", 1f, 0.1f, 3f,
                "Overall competence",
                "A single multiplier over how well everybody plays. Below 1 they make more bad reads, hesitate longer and give up sooner. Above 1 they position better, commit harder and punish mistakes faster. This scales several other systems at once, so it is the fastest way to move the whole difficulty without touching thirty sliders.");

            // Declared from 0.1 to 4, one step wider at the top than the other skill multipliers'
            // 3. With neutral 1, the 0.5 in its text halves the speed and 2 doubles it.
            SkillReactionSpeed = new Opt<float>(f, Tab.Skill, "02 - Skill", "ReactionSpeed", 1f, 0.1f, 4f,
                "Reaction speed",
                "How quickly somebody acts once they have noticed you. At 0.5 there is a visible beat where they look startled and you can get a shot in first. At 2 they are already shooting by the time you register that they saw you. This is the single biggest contributor to how fair a fight feels.");

            // Saved as "Accuracy" in "02 - Skill". The Gunplay option GunAccuracyScale is a
            // separate entry, saved as "AccuracyScale" in "12 - Gunplay".
            SkillAccuracy = new Opt<float>(f, Tab.Skill, "02 - Skill", "Accuracy", 1f, 0.1f, 3f,
                "Shooting accuracy",
                "Scales how tightly gunfire lands on where they were actually aiming. Low values produce a lot of near misses and chipped walls, which makes ranged fights survivable but scrappy. High values mean anybody with a gun is a genuine threat at range and you cannot simply walk down a corridor at them.");

            // Same 0.1 to 3 range as Competence and Accuracy. The 0.1 floor keeps the multiplier
            // above zero, so memory can be shortened but not removed.
            SkillMemory = new Opt<float>(f, Tab.Skill, "02 - Skill", "Memory", 1f, 0.1f, 3f,
                "Memory",
                "How long somebody holds on to what they know - where they last saw you, who hurt them, which door you went through. Low values mean you can break line of sight and be forgotten quickly. High values mean they keep hunting the right room long after you left it, and grudges follow you across the level.");

            // Same 0.1 to 3 range and neutral default 1 as the other skill multipliers.
            SkillDiscipline = new Opt<float>(f, Tab.Skill, "02 - Skill", "Discipline", 1f, 0.1f, 3f,
                "Discipline",
                "How well people hold their nerve and their formation. High discipline means they keep their spacing, do not all charge at once, and keep shooting when a friend goes down. Low discipline produces messy, panicky fights where a group falls apart the moment things go badly for them.");

            // A per-decision probability capped at 0.6 rather than 1. At the default 0.08, about 8
            // of every 100 decisions would be affected. The key "MistakeChance" appears again in
            // "11 - Combat"; BepInEx only needs keys to be unique within a section.
            SkillMistakeChance = new Opt<float>(f, Tab.Skill, "02 - Skill", "MistakeChance", 0.08f, 0f, 0.60f,
                "Deliberate mistakes",
                "The chance per decision that somebody does something slightly wrong on purpose - checks the wrong room, steps out at a bad moment, reloads when they should be shooting. A small amount of this is what stops perfect AI from feeling robotic. Set it to 0 for machine-precise opponents.");

            // ========================== Perception ===========================
            PerceptionEnabled = new Opt<bool>(f, Tab.Perception, "03 - Perception", "Enabled", true,
                "Replace eyesight",
                "The stock game gives everybody one fixed sight range and one fixed cone, and whether they see you is a straight yes or no. This replaces that with a model that weighs distance, darkness, whether you are moving, whether you are crouched and whether you just fired a gun. Off, everybody uses the stock check and every other setting on this tab does nothing.");

            // The default 1.15 reaches 15% past neutral. For example, a 15-unit base becomes
            // 17.25, still under the 22-unit SightRangeMax declared two entries below.
            SightRangeScale = new Opt<float>(f, Tab.Perception, "03 - Perception", "SightRangeScale", 1.15f, 0.25f, 3f,
                "Sight range",
                "Multiplies how far people can see. Below 1 you can operate at a distance and pick people off before they know you exist. Above 1 you get spotted crossing open ground, and long sightlines down a street become genuinely dangerous. 1 is the stock distance.");

            // Declared from 0.25 to 2. For example, at the top of the range a 90-degree cone would
            // be doubled to 180 degrees.
            SightConeScale = new Opt<float>(f, Tab.Perception, "03 - Perception", "SightConeScale", 1f, 0.25f, 2f,
                "Field of view",
                "Multiplies how wide the arc in front of somebody counts as looking. Narrow it and flanking works beautifully - you can walk past somebody's shoulder. Widen it towards 2 and they have close to full awareness around them, which makes sneaking up on anybody nearly impossible.");

            // A cap in world units from 4 to 60 with a default of 22, applied after the other
            // bonuses according to its text. For example, a 20-unit sight at scale 1.15 gives 23,
            // which would be cut back to 22.
            SightRangeMax = new Opt<float>(f, Tab.Perception, "03 - Perception", "SightRangeMax", 22f, 4f, 60f,
                "Hard sight ceiling",
                "An absolute cap in world units on how far anybody can see, applied after every other bonus. This exists so that stacking darkness bonuses and muzzle-flash bonuses can never accidentally produce a character who sees across the entire level. Lower it for a claustrophobic, close-quarters city.");

            // Saved as "DarknessPenalty". It is a fraction removed, 0 to 0.9 and never 1, so
            // darkness cannot take away all sight. At the default 0.45, a 20-unit range in the
            // dark becomes 11.
            DarknessSightPenalty = new Opt<float>(f, Tab.Perception, "03 - Perception", "DarknessPenalty", 0.45f, 0f, 0.90f,
                "Darkness penalty",
                "How much of their sight range people lose in unlit areas. At 0 the dark does nothing and stealth in shadow is pointless. At 0.9 an unlit room is close to total concealment, which makes shooting out the lights a real tactic rather than a cosmetic one.");

            // Ranges from 0 to 1.5; 0 removes movement from the sight calculation altogether.
            MovingTargetBonus = new Opt<float>(f, Tab.Perception, "03 - Perception", "MovingTargetBonus", 0.25f, 0f, 1.5f,
                "Movement gives you away",
                "How much easier you are to spot while walking. Raise this and standing still behind a crate genuinely hides you while strolling across a lobby does not. At 0 movement is irrelevant and there is no reason ever to stop.");

            // Saved as "SprintingBonus", shorter than the field name. It is described as adding on
            // top of MovingTargetBonus, so the defaults 0.25 plus 0.5 would give 0.75 for a
            // sprinting target.
            SprintingTargetBonus = new Opt<float>(f, Tab.Perception, "03 - Perception", "SprintingBonus", 0.5f, 0f, 2f,
                "Sprinting gives you away more",
                "An additional penalty on top of the movement one for moving at full speed. High values make the decision between crossing a room quickly and crossing it quietly a real one.");

            // Saved as "CrouchedPenalty". Like the other penalties in this section, it stops at
            // 0.9.
            CrouchedTargetPenalty = new Opt<float>(f, Tab.Perception, "03 - Perception", "CrouchedPenalty", 0.3f, 0f, 0.90f,
                "Staying low helps",
                "How much harder you are to see while crouched or behind low cover. High values reward patient, low-profile movement; at 0 posture does not matter at all.");

            // Default 0.8 with a ceiling of 3, the highest ceiling among the perception bonuses
            // and penalties. SightRangeMax still caps the final distance.
            MuzzleFlashBonus = new Opt<float>(f, Tab.Perception, "03 - Perception", "MuzzleFlashBonus", 0.8f, 0f, 3f,
                "Firing gives away your position",
                "How much easier you are to see for a moment after firing an unsuppressed weapon. This is what stops a gun from being a free, consequence-less way to solve every room - shoot once in a crowded street with this high and everybody knows exactly where you are.");

            // Ranges from 0 to 0.9 with a default of 0.35. At 0, the edge of the cone has no
            // falloff.
            PeripheralPenalty = new Opt<float>(f, Tab.Perception, "03 - Perception", "PeripheralPenalty", 0.35f, 0f, 0.90f,
                "Edge-of-vision penalty",
                "Things at the very edge of somebody's cone are harder to notice than things straight ahead. Raise this and approaching from a wide angle genuinely works even inside their field of view; at 0 the cone is a hard edge with no falloff, which is what the stock game does.");

            // An int from 1 to 30 with a default of 6. For example, ten characters at six raycasts
            // each would use exactly the default global cap of 60 in MaxLosChecksPerFrame.
            LosChecksPerCycle = new Opt<int>(f, Tab.Perception, "03 - Perception", "LosChecksPerCycle", 6, 1, 30,
                "Sight checks per think",
                "How many separate line-of-sight tests one character may run in a single thinking cycle. Each test is a physics raycast, and raycasts are the most expensive thing this plugin does. Higher values mean people track several threats at once accurately; lower values keep the frame time down on busy levels at the cost of occasionally missing somebody.");

            // ============================ Hearing ============================
            HearingEnabled = new Opt<bool>(f, Tab.Hearing, "04 - Hearing", "Enabled", true,
                "Replace hearing",
                "The stock game has a simple noise radius that either reaches somebody or does not. This replaces it with graded hearing where the type of sound, the distance and the walls in between all matter. Off, the stock noise system runs untouched and nothing else on this tab applies.");

            // Saved under the generic key "RangeScale", which is unique only because it sits in
            // "04 - Hearing".
            HearingRangeScale = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "RangeScale", 1.2f, 0.25f, 3f,
                "Hearing range",
                "Multiplies how far sound carries to an NPC's ears. Above 1, breaking a window on one side of a building brings people from the other side. Below 1, noise is a local problem you can get away with.");

            // Default 26, range 4 to 70 world units. Its upper bound is higher than sight's 60.
            HearingRangeMax = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "RangeMax", 26f, 4f, 70f,
                "Hard hearing ceiling",
                "The absolute maximum distance in world units at which any sound can be heard, applied after all bonuses. Keeps a loud explosion from waking up the entire level when the gunshot and explosion bonuses are both turned up.");

            // At the default 1.6, a noise that reaches 10 units would reach 16 as a gunshot, still
            // under the 26-unit ceiling.
            GunshotHearingBonus = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "GunshotBonus", 1.6f, 0.5f, 4f,
                "Gunshots carry further",
                "How much further gunfire travels compared to an ordinary noise. This is the main reason to carry a silenced weapon or a melee option - with this high, one unsuppressed shot pulls in everybody within a couple of rooms.");

            // At the default 2.5, a 10-unit noise reaches 25. If HearingRangeScale's 1.2
            // multiplies it as well, that becomes 30 and HearingRangeMax cuts it to 26.
            ExplosionHearingBonus = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "ExplosionBonus", 2.5f, 0.5f, 6f,
                "Explosions carry much further",
                "The same idea for explosions. High values make demolition a decision with consequences rather than a free solution, because everybody in the district now knows roughly where you are.");

            // Its floor is 0, unlike RangeScale's 0.25, so footsteps alone can be silenced
            // completely.
            FootstepHearingScale = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "FootstepScale", 0.8f, 0f, 3f,
                "Footsteps are audible",
                "How far your own footsteps carry. At 0 you move in total silence and can walk up behind anybody. High values mean you have to think about approaching a guard from behind a wall, because they can hear you coming through it.");

            // The fraction that survives a wall, from 0 to 1. For example, at 0.5 a sound that
            // would reach 20 units reaches 10 beyond one wall.
            HearingThroughWalls = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "ThroughWalls", 0.5f, 0f, 1f,
                "Sound through walls",
                "The fraction of a sound's range that survives passing through a solid wall. At 0 walls are perfect soundproofing and a closed room is completely private. At 1 walls do nothing and sound travels as if the building were open plan.");

            // Saved as "MemorySeconds", from 1 to 60 seconds. The same key appears in "41 -
            // Danger" without conflict because the sections differ.
            NoiseMemorySeconds = new Opt<float>(f, Tab.Hearing, "04 - Hearing", "MemorySeconds", 8f, 1f, 60f,
                "How long a noise is remembered",
                "How long somebody keeps investigating a sound after it stops. Short values mean a distraction buys you a couple of seconds. Long values mean throwing something across a room commits that guard to the wrong end of the building for a good while.");

            // =========================== Awareness ===========================
            ThreatAccumulationEnabled = new Opt<bool>(f, Tab.Awareness, "05 - Awareness", "Enabled", true,
                "Gradual awareness",
                "Instead of flipping instantly from unaware to hunting you, characters build up suspicion over time and calm back down when nothing more happens. This is the single biggest change to how stealth feels - you get a window where somebody is looking your way and has not committed yet.");

            // Neutral at 1. The range of 0.1 to 5 gives a 50-fold span between the slowest and
            // fastest build-up.
            AttentionRate = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "AttentionRate", 1f, 0.1f, 5f,
                "How fast suspicion builds",
                "How quickly seeing or hearing something pushes somebody towards full alert. Low values give you a long grace period to break contact. High values mean a glimpse is nearly as good as being seen outright.");

            // Shares AttentionRate's range of 0.1 to 5, so build-up and fade can be set to mirror
            // each other.
            AttentionFalloff = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "AttentionFalloff", 1f, 0.1f, 5f,
                "How fast suspicion fades",
                "How quickly somebody relaxes once nothing further happens. High values make breaking line of sight an effective reset. Low values mean once you have spooked a room it stays spooked for a long time.");

            // The default 0.45 against AwareThreshold's default of 1 leaves a gap of 0.55 between
            // looking around and actively hunting.
            SuspiciousThreshold = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "SuspiciousThreshold", 0.45f, 0.05f, 1f,
                "Suspicious at",
                "How much accumulated suspicion it takes before somebody stops what they were doing and starts looking around. Lower it and people get twitchy at the slightest thing; raise it and they need real evidence before they break from their routine.");

            // Declared from 0.2 to 2. Values below SuspiciousThreshold are accepted by these
            // declarations, which closes the gap completely.
            AwareThreshold = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "AwareThreshold", 1f, 0.2f, 2f,
                "Fully alerted at",
                "How much suspicion it takes to go from looking around to actively hunting. The gap between this and the suspicious threshold is your window to get out of sight - widen it for a more forgiving stealth game.");

            // Saved as "UnawareDelay", from 0.5 to 30 seconds. Its floor is above zero, so some
            // delay always applies.
            UnawareDelaySeconds = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "UnawareDelay", 5f, 0.5f, 30f,
                "Calm-down delay",
                "How long somebody stays keyed up after losing track of a threat before their suspicion starts draining. Long values mean a room stays dangerous for a while after a scare, which discourages immediately walking back in.");

            // Saved as "ShareSightings". ShareRange and ShareDelay below are described as
            // depending on it.
            ShareSightingsWithAllies = new Opt<bool>(f, Tab.Awareness, "05 - Awareness", "ShareSightings", true,
                "People tell each other",
                "When somebody spots you, nearby allies find out too. This is what turns a group into a group rather than several individuals who happen to be standing together. Turning it off makes it possible to pick off a patrol one at a time.");

            // Saved as "ShareRange", in world units from 2 to 40 with a default of 12.
            SightingShareRange = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "ShareRange", 12f, 2f, 40f,
                "How far word travels",
                "The distance in world units over which one person's sighting reaches their allies. Small values keep alerts local so you can isolate people. Large values mean spotting one guard effectively spots you to the whole floor.");

            // Saved as "ShareDelay". Its floor of 0 allows the same-frame group reaction that its
            // text warns against.
            SightingShareDelay = new Opt<float>(f, Tab.Awareness, "05 - Awareness", "ShareDelay", 0.6f, 0f, 5f,
                "Delay before word spreads",
                "How long it takes for that shout to reach the others. At 0 the whole group reacts on the same frame, which looks artificial. A short delay produces a much more natural cascade as heads turn one after another.");

            // =========================== Targeting ===========================
            TargetingEnabled = new Opt<bool>(f, Tab.Targeting, "06 - Targeting", "Enabled", true,
                "Replace target selection",
                "The stock game largely picks whoever it hates most and is closest. This replaces that with a weighted decision that considers how dangerous each candidate is, how exposed they are and who is currently shooting at friends. Off, stock selection runs and this tab does nothing.");

            // Uses TargetPolicySetting so that TargetPolicy here still names the enum. Inside S, a
            // field called TargetPolicy would be found first, and TargetPolicy.HighestThreat would
            // refer to that field and fail to compile.
            TargetPolicySetting = new Opt<TargetPolicy>(f, Tab.Targeting, "06 - Targeting", "Policy", TargetPolicy.HighestThreat,
                "How a target is chosen",
                "Closest is simple and predictable. HighestThreat means they go for whoever can hurt them most, which usually means you and your best weapon. WeakestFirst means they finish off wounded people first, which is brutal in a group fight. MostExposed punishes standing in the open. BiggestGrudge means they chase whoever wronged them personally, even past easier targets.");

            // A ratio with a floor of 1. At the default 1.35, a current target scoring 10 is only
            // replaced by a candidate scoring above 13.5, going by its own description.
            TargetSwitchThreshold = new Opt<float>(f, Tab.Targeting, "06 - Targeting", "SwitchThreshold", 1.35f, 1f, 4f,
                "How much better a new target must be",
                "A new candidate has to score this many times higher than the current one before somebody will turn away from the fight they are already in. At 1 they switch constantly and spin in circles between two threats. High values mean once they have picked you, they stay picked.");

            // Declared from 0.5 to 4. Unlike the switch threshold, it can go below 1 and count
            // against the current target.
            TargetStickiness = new Opt<float>(f, Tab.Targeting, "06 - Targeting", "Stickiness", 1.2f, 0.5f, 4f,
                "Loyalty to the current target",
                "An extra score bonus given to whoever they are already fighting. This works with the switch threshold to stop target flip-flopping, and it is what makes a pursuer feel like it has actually decided to chase you.");

            // In seconds from 0 to 10; 0 removes the time limit and leaves only the scores to
            // decide.
            TargetSwitchCooldown = new Opt<float>(f, Tab.Targeting, "06 - Targeting", "SwitchCooldown", 1.5f, 0f, 10f,
                "Minimum seconds between switches",
                "A hard floor on how often somebody may change their mind about who to attack, regardless of scores. This is the safety net against pathological flip-flopping when two threats are almost exactly equal.");

            // Defaults to true and is saved as "PreferArmed".
            PreferArmedTargets = new Opt<bool>(f, Tab.Targeting, "06 - Targeting", "PreferArmed", true,
                "Go for armed people first",
                "Someone holding a gun gets prioritised over someone holding nothing. Realistic and dangerous - it means drawing a weapon in a crowd makes you the centre of attention.");

            // Defaults to true and is saved as "PreferWounded".
            PreferWoundedTargets = new Opt<bool>(f, Tab.Targeting, "06 - Targeting", "PreferWounded", true,
                "Finish off the wounded",
                "Badly hurt targets get a priority bonus. This is the difference between a fight you can retreat from and one where dropping low means everybody turns to look at you.");

            // Saved as "PlayerBias", from 0.25 to 4. Values below 1 make a player less attractive
            // than an equal NPC.
            PlayerTargetBias = new Opt<float>(f, Tab.Targeting, "06 - Targeting", "PlayerBias", 1.15f, 0.25f, 4f,
                "How much they prefer you",
                "A direct multiplier on how attractive a player-controlled character is as a target. Below 1 they treat you as just another body in the fight and will happily attack NPCs instead. Above 1 they come for you specifically, which is more dramatic but less believable.");

            // Its floor of 1 means it only ever adds. For example, at 1.25 a target scoring 8 that
            // allies already attack would score 10.
            FocusFireBonus = new Opt<float>(f, Tab.Targeting, "06 - Targeting", "FocusFireBonus", 1.25f, 1f, 3f,
                "Pile onto one target",
                "A bonus applied to whoever their allies are already attacking, which makes a group concentrate rather than spread out over everybody in the room. High values are lethal - a gang will drop one person entirely before looking at the next.");

            // An int from 1 to 16 with a default of 4, saved as "MaxAttackers".
            MaxAttackersPerTarget = new Opt<int>(f, Tab.Targeting, "06 - Targeting", "MaxAttackers", 4, 1, 16,
                "Cap on attackers per person",
                "How many characters may commit to the same target at once. Beyond this, extras look for somebody else or hold back. This stops the comedy scenario where twenty people pile into one doorway trying to hit the same person, and it keeps fights readable.");

            // =========================== Threat model ========================
            ThreatModelEnabled = new Opt<bool>(f, Tab.ThreatModel, "07 - Threat model", "Enabled", true,
                "Score how dangerous people are",
                "Builds a running estimate of how much of a threat each candidate represents, which feeds target choice, the decision to fight or run, and morale. Off, everything falls back to raw distance and the stock hate value.");

            // Saved as "FromHealth", from 0 to 3. At 0, health plays no part in the threat score.
            ThreatFromHealth = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "FromHealth", 1f, 0f, 3f,
                "Weight of their health",
                "How much somebody's remaining health counts towards how dangerous they look. High values mean a healthy opponent is respected and a nearly dead one is treated as finishable.");

            // Its default of 1.4 is the largest of the five From* weights (1, 1.4, 1, 1 and 0.8),
            // and its ceiling of 4 is also the highest.
            ThreatFromWeapon = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "FromWeapon", 1.4f, 0f, 4f,
                "Weight of their weapon",
                "How much what somebody is holding counts. Turn this up and drawing a rocket launcher visibly changes how a room reacts to you; turn it down and they treat a shotgun the same as a banana.");

            // Saved as "FromDistance", from 0 to 3 with neutral 1.
            ThreatFromDistance = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "FromDistance", 1f, 0f, 3f,
                "Weight of how close they are",
                "How much proximity contributes to perceived danger. High values make people deal with whatever is right in front of them first, even if something worse is across the room.");

            // Saved as "FromAllies". Its description links it to the outnumbered check at the end
            // of this section.
            ThreatFromAllies = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "FromAllies", 1f, 0f, 3f,
                "Weight of their backup",
                "How much somebody's nearby friends add to how dangerous they seem. This is what makes a lone NPC think twice about picking a fight with a group, and it drives the outnumbered check.");

            // Saved as "FromReputation", with a default of 0.8, the lowest of the five weights.
            ThreatFromReputation = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "FromReputation", 0.8f, 0f, 3f,
                "Weight of what you have done",
                "How much your track record on this level counts. With this up, killing your way through a district makes the survivors treat you as a serious problem rather than as another pedestrian.");

            // Its floor is 0.01 rather than 0, so threat estimates can be made to fade slowly but
            // never stop fading.
            ThreatMemoryDecay = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "MemoryDecay", 0.35f, 0.01f, 2f,
                "How fast threat estimates fade",
                "How quickly an old assessment stops counting. Fast decay means people constantly re-evaluate and can be surprised repeatedly. Slow decay means once they have decided you are dangerous, they treat you that way for the rest of the level.");

            // Saved as "OutnumberedAt". Read as a ratio with the default 1.8, five against three
            // (1.67) would not yet count as outnumbered, while six against three (2.0) would.
            OutnumberedThreshold = new Opt<float>(f, Tab.ThreatModel, "07 - Threat model", "OutnumberedAt", 1.8f, 1f, 6f,
                "Outnumbered when the odds hit",
                "How much larger the other side has to be before somebody considers themselves outnumbered and starts thinking about cover, backup or leaving. At 1 they panic at the slightest disadvantage; at 6 they will cheerfully fight a crowd alone.");

            // ============================ Behaviour ==========================
            BehaviourEnabled = new Opt<bool>(f, Tab.Behaviour, "08 - Behaviour", "Enabled", true,
                "Reweight what people choose to do",
                "Streets of Rogue decides what a character does next by scoring every possible goal and taking the best one. This tab reweights that auction. Off, the stock weights are used untouched.");

            // Saved as "BattleScale". Its default of 1.2 tilts the scoring towards fighting before
            // any other setting is changed.
            BattleDesireScale = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "BattleScale", 1.2f, 0.1f, 5f,
                "Appetite for a fight",
                "Multiplies how attractive attacking somebody looks compared to everything else they could be doing. Above 1 people commit to fights they would previously have walked away from. Below 1 the city is much more willing to leave you alone.");

            // Saved as "FleeScale". The Danger section reuses the same key for DangerFleeScale,
            // which is allowed because the section differs.
            FleeDesireScale = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "FleeScale", 1f, 0.1f, 5f,
                "Appetite for running away",
                "The same for fleeing. Turn this up and wounded people break off constantly, which makes fights chase-heavy. Turn it down and everybody fights to the death, which is simpler but less interesting.");

            // Saved as "InvestigateScale". Its default of 1.3 is the highest among the five desire
            // scales.
            InvestigateDesireScale = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "InvestigateScale", 1.3f, 0.1f, 5f,
                "Appetite for checking things out",
                "How strongly a strange noise or an out-of-place body pulls somebody away from their routine. High values make the city feel attentive and make distractions powerful; low values make people incurious and easy to work around.");

            // Saved as "JobScale", from 0.1 to 5 with neutral 1.
            JobDesireScale = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "JobScale", 1f, 0.1f, 5f,
                "Appetite for doing their job",
                "How much people prioritise whatever they were put on the level to do - guarding, serving, patrolling - against reacting to you. High values make for a busier, more indifferent city that takes more to disturb.");

            // Saved as "WanderScale", from 0.1 to 5 with neutral 1.
            WanderDesireScale = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "WanderScale", 1f, 0.1f, 5f,
                "Appetite for wandering",
                "How much idle characters move around when they have nothing better to do. High values make streets feel alive but make guard positions less reliable. Low values keep people where you left them.");

            // Saved as "Hysteresis", with a floor of 1. For example, at 1.25 a current plan
            // scoring 4 is kept until an alternative scores more than 5.
            GoalHysteresis = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "Hysteresis", 1.25f, 1f, 4f,
                "Resistance to changing plans",
                "How much better a new plan has to score before somebody abandons what they are already doing. This is the cure for characters who twitch between two decisions on alternate frames. High values produce stubborn, committed behaviour that occasionally looks stupid; low values produce responsive behaviour that occasionally looks manic.");

            // Saved as "CommitSeconds", from 0 to 10 seconds. At 0, only Hysteresis guards against
            // rapid switching.
            GoalCommitSeconds = new Opt<float>(f, Tab.Behaviour, "08 - Behaviour", "CommitSeconds", 1.2f, 0f, 10f,
                "Minimum time on a plan",
                "A hard floor in seconds on how long somebody sticks with a decision before reconsidering, regardless of scores. Works alongside resistance above as the final defence against decision thrash.");

            // =========================== Temperament =========================
            DefaultTemperament = new Opt<Temperament>(f, Tab.Temperament, "09 - Temperament", "Default", Temperament.Adaptive,
                "Default temperament",
                "The Emerald-style personality everybody starts with. Passive means they never start anything. Cautious means they size you up before committing. Aggressive means they close immediately. Coward means they run at the first sign of trouble. Adaptive picks whichever fits the situation, and is the most believable.");

            // Defaults to true. When it is off, its description says every character falls back to
            // the Default entry above it.
            TemperamentFromPersonality = new Opt<bool>(f, Tab.Temperament, "09 - Temperament", "FromPersonality", true,
                "Derive it from who they are",
                "Uses the character's own job and traits to pick their temperament, so a soldier is aggressive and a shopkeeper is cautious, instead of everybody sharing one setting. Off, everybody uses the default above.");

            // A relative share from 0 to 5. With the four defaults summing to 4.9, Passive's 1
            // works out to about 20% if the shares are normalised by their total.
            PassiveWeight = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "PassiveWeight", 1f, 0f, 5f,
                "How common Passive is",
                "The relative share of the population that ends up passive when temperament is being assigned automatically. Raise it for a city full of people who genuinely will not fight you.");

            // At 1.5 out of a total of 4.9, Cautious would be about 31% if the weights are
            // normalised.
            CautiousWeight = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "CautiousWeight", 1.5f, 0f, 5f,
                "How common Cautious is",
                "The share that hesitates and assesses before engaging. This is the temperament that produces the best-looking fights, because the pause reads as thinking.");

            // At 1.6 out of 4.9, Aggressive is the largest share at about 33%, on the same
            // normalised reading.
            AggressiveWeight = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "AggressiveWeight", 1.6f, 0f, 5f,
                "How common Aggressive is",
                "The share that closes immediately and does not stop. Raise this for a hostile, fast-moving city where trouble arrives quickly.");

            // At 0.8 out of 4.9, Coward is about 16%. Setting all four weights to 0 is permitted
            // by their ranges.
            CowardWeight = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "CowardWeight", 0.8f, 0f, 5f,
                "How common Coward is",
                "The share that runs rather than fights. A few of these make crowds behave believably when violence breaks out; too many and every fight turns into a chase.");

            // In seconds from 0 to 12. A value of 0 removes the sizing-up pause entirely.
            CautiousSeconds = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "CautiousSeconds", 1.4f, 0f, 12f,
                "Length of the sizing-up pause",
                "How long a cautious character watches you before deciding to attack. This is your window to defuse, hide or shoot first. Long values make cautious enemies feel almost polite; 0 removes the pause entirely.");

            // In seconds from 1 to 60. The floor of 1 keeps at least a brief chase.
            ChaseSeconds = new Opt<float>(f, Tab.Temperament, "09 - Temperament", "ChaseSeconds", 9f, 1f, 60f,
                "How long they chase",
                "How long somebody keeps pursuing after losing sight of you before giving up and going back to what they were doing. Short values make breaking line of sight a reliable escape; long values mean you have to actually leave the area.");

            // Defaults to false. When it is on, its description makes ChaseSeconds above
            // irrelevant.
            InfiniteChase = new Opt<bool>(f, Tab.Temperament, "09 - Temperament", "InfiniteChase", false,
                "Never give up",
                "Once somebody is hunting you they hunt you until one of you is dead. This is a genuinely different game - there is no escaping a fight you started, only winning or leaving the level. Off is strongly recommended for normal play.");

            // ============================ Aggression =========================
            AggressionScale = new Opt<float>(f, Tab.Aggression, "10 - Aggression", "Scale", 1.15f, 0.1f, 4f,
                "Overall aggression",
                "A blanket multiplier on how readily the whole city turns hostile. This scales grudge accumulation, how quickly annoyance becomes violence, and how far people will go to act on it.");

            // Saved as "GrudgeGain", from 0.1 to 5, with a default of 1.2.
            GrudgeGainScale = new Opt<float>(f, Tab.Aggression, "10 - Aggression", "GrudgeGain", 1.2f, 0.1f, 5f,
                "How fast grudges build",
                "How quickly wronging somebody turns into real hatred. Above 1, bumping into a cop twice is a mistake. Below 1 the city is forgiving and you can be clumsy without consequences.");

            // Saved as "GrudgeDecay". Its floor of 0.05 means grudges can be made to fade very
            // slowly, but they always fade.
            GrudgeDecayScale = new Opt<float>(f, Tab.Aggression, "10 - Aggression", "GrudgeDecay", 1f, 0.05f, 5f,
                "How fast grudges fade",
                "How quickly people cool off if you leave them alone. High values let you walk away from a bad start; low values mean the level remembers everything you did in it.");

            // Saved as "Provocation", a multiplier from 0.1 to 4.
            ProvocationSensitivity = new Opt<float>(f, Tab.Aggression, "10 - Aggression", "Provocation", 1f, 0.1f, 4f,
                "Sensitivity to being provoked",
                "How much minor offences count - shoving, stealing, waving a weapon around, walking somewhere you should not. High values make the city touchy and reactive; low values mean only real violence registers.");

            // Defaults to false and is saved as "RememberBetweenLevels".
            RememberBetweenLevels = new Opt<bool>(f, Tab.Aggression, "10 - Aggression", "RememberBetweenLevels", false,
                "Grudges survive the lift",
                "Characters who make it to the next floor remember what you did to them on the last one. Thematically excellent, mechanically punishing - a bad first floor follows you down.");

            // Saved as "HostilityAt", from 1 to 30 with a default of 5. Together with
            // GrudgeGainScale, it sets how many offences lead to an attack.
            HostilityThreshold = new Opt<float>(f, Tab.Aggression, "10 - Aggression", "HostilityAt", 5f, 1f, 30f,
                "Hostile once hate reaches",
                "How much accumulated ill-will it takes before somebody stops being merely annoyed and starts actually attacking. Lower it for a hair-trigger city, raise it for one where people put up with a lot before snapping.");

            // ============================= Combat ============================
            CombatEnabled = new Opt<bool>(f, Tab.Combat, "11 - Combat", "Enabled", true,
                "Replace combat behaviour",
                "Takes over how characters position, approach and disengage while fighting. Off, the stock combat routine runs and the gunplay, melee, manoeuvre, blocking, dodging and strafing tabs all do nothing.");

            // Saved as "EngageDistance", a multiplier from 0.3 to 3.
            EngageDistanceScale = new Opt<float>(f, Tab.Combat, "11 - Combat", "EngageDistance", 1f, 0.3f, 3f,
                "Engagement distance",
                "Multiplies the range at which people commit to a fight rather than continuing to close. Above 1 they start shooting from further out and fights happen at range; below 1 everybody piles in close.");

            // Saved as "PreferredRange", from 0.3 to 3. Its text says it is also scaled by the
            // weapon held.
            PreferredRangeScale = new Opt<float>(f, Tab.Combat, "11 - Combat", "PreferredRange", 1f, 0.3f, 3f,
                "Preferred fighting distance",
                "How far somebody tries to stay from their target once engaged, scaled by what they are holding. Above 1 produces kiting and careful spacing; below 1 produces aggressive, in-your-face fights.");

            // Saved as "UpdateRate", from 0.25 to 3. The 0.25 floor means combat thinking can be
            // slowed to a quarter of normal at most.
            CombatUpdateRate = new Opt<float>(f, Tab.Combat, "11 - Combat", "UpdateRate", 1f, 0.25f, 3f,
                "Combat thinking rate",
                "How often a fighting character re-evaluates its position and options. Higher is sharper and more reactive but costs more frame time on levels with a lot of simultaneous fighting.");

            // Saved as "UseActions". It turns on the repertoire of actions configured in the
            // Blocking, Dodging and Strafing sections.
            UseCombatActions = new Opt<bool>(f, Tab.Combat, "11 - Combat", "UseActions", true,
                "Use combat actions",
                "Enables the Emerald-style repertoire of blocks, dodges, strafes and repositioning rather than simply walking at the target and attacking. This is what makes individual fights feel like fights rather than collisions.");

            // Saved as "ActionCooldown", from 0.1 to 8 seconds.
            ActionCooldownSeconds = new Opt<float>(f, Tab.Combat, "11 - Combat", "ActionCooldown", 1.1f, 0.1f, 8f,
                "Seconds between combat actions",
                "The minimum gap between one special move and the next. Short values produce constantly juking opponents that are hard to hit and slightly exhausting to fight. Long values make each dodge feel like a moment.");

            // Same key, "MistakeChance", and same 0 to 0.6 range as the Skill option, but a
            // default of 0.1 instead of 0.08.
            CombatMistakeChance = new Opt<float>(f, Tab.Combat, "11 - Combat", "MistakeChance", 0.1f, 0f, 0.60f,
                "Combat mistakes",
                "The chance a fighting character does something suboptimal - steps the wrong way, swings early, breaks cover badly. This is what leaves you openings. At 0 they play perfectly and fights become attrition tests.");

            // =========================== Gunplay =============================
            GunplayEnabled = new Opt<bool>(f, Tab.Gunplay, "12 - Gunplay", "Enabled", true,
                "Replace shooting behaviour",
                "Adds aim error, target leading, burst discipline and friendly-fire checks to how NPCs use guns. Off, they shoot exactly the way the stock game makes them shoot and nothing else on this tab applies.");

            // Saved as "AccuracyScale", from 0.1 to 3. It is a separate entry from the Skill
            // section's Accuracy.
            GunAccuracyScale = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "AccuracyScale", 1f, 0.1f, 3f,
                "Aim tightness",
                "How closely shots land to where they were aimed. At 0.1 they spray wildly and ranged fights are survivable at almost any distance. At 3 they hit what they point at, and standing still in the open with a rifleman looking at you is fatal.");

            // Saved as "LeadPrediction", from 0 to 2. Its text names 1 as the exact lead, so
            // values between 1 and 2 over-lead.
            GunLeadPrediction = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "LeadPrediction", 0.7f, 0f, 2f,
                "Leading a moving target",
                "How much they aim ahead of where you are moving. At 0 you can simply strafe sideways and every shot misses behind you, which is the classic way to trivialise a shooter. At 1 they lead correctly. Above 1 they over-lead, which is its own exploitable pattern.");

            // A shot count stored as a float from 1 to 20, so the file may hold a fractional value
            // such as 2.5.
            BurstMinShots = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "BurstMin", 2f, 1f, 20f,
                "Shortest burst",
                "The fewest rounds fired before pausing. Small values produce careful, tapping fire; combined with a long pause this is what makes a marksman feel like a marksman.");

            // Declared from 1 to 40, overlapping BurstMin's 1 to 20. A saved BurstMin above
            // BurstMax is not prevented by these declarations.
            BurstMaxShots = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "BurstMax", 5f, 1f, 40f,
                "Longest burst",
                "The most rounds fired in one go. Large values produce a wall of fire that is genuinely frightening to cross but empties magazines fast, which gives you reload windows to push into.");

            // Saved as "BurstPause", from 0 to 4 seconds. At 0, no pause is left between bursts.
            BurstPauseSeconds = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "BurstPause", 0.55f, 0f, 4f,
                "Pause between bursts",
                "How long they hold fire between bursts. This is your window to move. Short values produce nearly continuous fire and pin you completely; long values make firefights a rhythm of pushing forward during gaps.");

            // Saved as "FiringDelay", from 0 to 3 seconds with a default of 0.28.
            FiringDelaySeconds = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "FiringDelay", 0.28f, 0f, 3f,
                "Delay before the first shot",
                "How long between acquiring a target and actually pulling the trigger. This is the single most important fairness setting in the whole plugin - it is the moment you get to react to being spotted. Set it to 0 and getting seen means getting shot on the same frame.");

            // Saved as "SuppressiveFire", a probability from 0 to 1.
            SuppressiveFireChance = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "SuppressiveFire", 0.3f, 0f, 1f,
                "Shooting at where you hid",
                "The chance somebody keeps firing at the cover you ducked behind rather than waiting for you to reappear. This stops cover from being an absolute safe space and encourages you to keep moving.");

            // Defaults to true and is saved as "CheckFriendlyFire".
            CheckFriendlyFireLine = new Opt<bool>(f, Tab.Gunplay, "12 - Gunplay", "CheckFriendlyFire", true,
                "Hold fire when a friend is in the way",
                "NPCs check whether an ally is standing in their firing line and hold rather than shooting through them. This is what stops a gang from wiping itself out in a corridor, and it creates real openings when they have to reposition to get a clear shot.");

            // Saved as "FriendlyFireCone", from 1 to 60 degrees. If the width is split evenly
            // about the aim line, the default of 12 means 6 degrees on each side.
            FriendlyFireConeDegrees = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "FriendlyFireCone", 12f, 1f, 60f,
                "How wide that check is",
                "The angular width of the cone they check for friends before firing. Wide values make them very cautious and produce a lot of holding fire and shuffling; narrow values mean they only hold when somebody is directly in front of the muzzle.");

            // Saved as "ReloadInCover", a probability from 0 to 1 with a default of 0.65.
            ReloadInCoverChance = new Opt<float>(f, Tab.Gunplay, "12 - Gunplay", "ReloadInCover", 0.65f, 0f, 1f,
                "Reload behind cover",
                "The chance somebody breaks off to reload somewhere safe rather than standing in the open doing it. High values make them frustratingly competent; low values give you the classic reload punish window.");

            // ============================= Melee =============================
            MeleeEnabled = new Opt<bool>(f, Tab.Melee, "13 - Melee", "Enabled", true,
                "Replace melee behaviour",
                "Adds approach control, swing timing, feints and circling to hand-to-hand fighting. Off, melee characters use the stock walk-up-and-hit routine.");

            // Saved as "ApproachSpeed", from 0.3 to 3 with a default of 1.1.
            MeleeApproachSpeed = new Opt<float>(f, Tab.Melee, "13 - Melee", "ApproachSpeed", 1.1f, 0.3f, 3f,
                "How fast they close",
                "How quickly a melee attacker covers the ground between you and them. High values make knife-carriers genuinely alarming and hard to keep at range; low values give you time to draw something better.");

            // Saved as "SwingDelay", from 0 to 2 seconds. At 0, the wind-up is removed.
            MeleeSwingDelay = new Opt<float>(f, Tab.Melee, "13 - Melee", "SwingDelay", 0.22f, 0f, 2f,
                "Wind-up before swinging",
                "The pause between arriving in range and actually attacking. This is the tell that lets you block, dodge or back off. Reducing it to 0 makes melee attackers hit the instant they touch you.");

            // Saved as "FeintChance", a probability with a default of 0.18.
            MeleeFeintChance = new Opt<float>(f, Tab.Melee, "13 - Melee", "FeintChance", 0.18f, 0f, 1f,
                "Fake attacks",
                "The chance of stepping in and pulling back rather than committing, to bait out your block. This makes melee duels a read rather than a timing test. High values make them exhausting to fight honestly.");

            // Saved as "CircleChance", a probability with a default of 0.35.
            MeleeCircleChance = new Opt<float>(f, Tab.Melee, "13 - Melee", "CircleChance", 0.35f, 0f, 1f,
                "Circling",
                "The chance a melee attacker moves around you rather than straight at you, looking for an angle. This is what stops melee fights from being two people standing still hitting each other.");

            // A health fraction. For example, at the default 0.25 a fighter with 100 maximum
            // health would break away at 25. At 0, they never disengage.
            MeleeDisengageHealth = new Opt<float>(f, Tab.Melee, "13 - Melee", "DisengageHealth", 0.25f, 0f, 1f,
                "Back off when this hurt",
                "The health fraction at which a melee fighter breaks away rather than trading further. At 0 they never back off and fight to the death; at 1 they disengage at the first scratch.");

            // Defaults to true and is saved as "GangUp".
            MeleeGangUp = new Opt<bool>(f, Tab.Melee, "13 - Melee", "GangUp", true,
                "Melee attackers coordinate",
                "Multiple melee attackers space themselves around a target instead of queueing up behind one another. This makes being surrounded genuinely dangerous rather than a formality, and it is what a group of knife-carrying gang members should feel like.");

            // =========================== Manoeuvre =========================
            ManoeuvreEnabled = new Opt<bool>(f, Tab.Manoeuvre, "14 - Manoeuvre", "Enabled", true,
                "Positional movement",
                "Enables advancing, falling back, flanking and using doorways as fighting positions rather than moving in a straight line towards the target. Off, movement in combat is the stock direct approach.");

            // A multiplier from 0.1 to 3 with neutral 1.
            AdvanceAggression = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "AdvanceAggression", 1f, 0.1f, 3f,
                "Willingness to push forward",
                "How readily somebody closes distance when they think they have the advantage. High values produce relentless pressure that never lets you rest; low values produce opponents content to hold their ground and shoot.");

            // Same range and default as AdvanceAggression, so pushing forward and giving ground
            // start out balanced.
            RetreatCaution = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "RetreatCaution", 1f, 0.1f, 3f,
                "Willingness to give ground",
                "How readily somebody backs off when losing. High values make fights fluid, with people trading ground back and forth. Low values mean whoever is losing stays and loses.");

            // Saved as "RepositionInterval", from 0.5 to 15 seconds. The floor means a reposition
            // is considered at most twice a second.
            RepositionInterval = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "RepositionInterval", 2.6f, 0.5f, 15f,
                "Seconds between repositions",
                "How often somebody in a firefight decides to move somewhere better. Short values produce constant motion that is hard to track and hard to hit. Long values keep people planted where you can predict them.");

            // A probability with a default of 0.4.
            FlankChance = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "FlankChance", 0.4f, 0f, 1f,
                "Attempts to flank",
                "The chance somebody tries to come at you from the side rather than straight on. This is what stops you from holding a single corridor forever, and it makes fighting a group a positioning problem rather than an aiming one.");

            // A sideways distance in world units, from 1 to 20, with a default of 5.5.
            FlankWidth = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "FlankWidth", 5.5f, 1f, 20f,
                "How wide a flank goes",
                "How far out to the side a flanking route swings in world units. Wide flanks take longer but come from genuinely unexpected angles; narrow ones are quicker but easier to see coming.");

            // Defaults to true and is saved as "UseDoorways".
            UseDoorways = new Opt<bool>(f, Tab.Manoeuvre, "14 - Manoeuvre", "UseDoorways", true,
                "Fight from doorways",
                "NPCs recognise doorways and corners as strong positions and use them for cover while shooting. This makes buildings much harder to clear and rewards using explosives or a different entrance.");

            // Saved as "CornerPeek", a probability with a default of 0.45.
            CornerPeekChance = new Opt<float>(f, Tab.Manoeuvre, "14 - Manoeuvre", "CornerPeek", 0.45f, 0f, 1f,
                "Peeking around corners",
                "The chance somebody edges out from behind a corner to look or shoot rather than sitting still behind it. High values make them keep pressure on you from cover; low values let you wait them out.");

            // =========================== Blocking ============================
            BlockingEnabled = new Opt<bool>(f, Tab.Blocking, "15 - Blocking", "Enabled", true,
                "NPCs can block",
                "Lets characters raise a guard against incoming melee and projectiles, taking reduced damage. This is lifted straight from the Emerald combat-action model and it is what makes armed melee enemies feel like they know what they are doing.");

            // Saved under the key "Odds", which Dodging and Strafing also use in their own
            // sections.
            BlockOdds = new Opt<float>(f, Tab.Blocking, "15 - Blocking", "Odds", 0.4f, 0f, 1f,
                "Chance to block",
                "How often a block actually triggers when the conditions allow one. At 1 every incoming attack that could be blocked is blocked, which makes melee against them nearly pointless. Around 0.4 gives you a fight where you have to create openings.");

            // Saved as "DetectRadius", from 0.5 to 10 world units. Dodging reuses the key with a
            // different range.
            BlockDetectRadius = new Opt<float>(f, Tab.Blocking, "15 - Blocking", "DetectRadius", 2.6f, 0.5f, 10f,
                "How close an attack must be",
                "The distance in world units at which they notice an incoming melee attack in time to react. Large values mean they see everything coming; small values mean fast approaches get through.");

            // Degrees from 10 to 180 off the facing direction. If measured to either side, 180
            // would cover every direction.
            BlockMaxAngle = new Opt<float>(f, Tab.Blocking, "15 - Blocking", "MaxAngle", 70f, 10f, 180f,
                "Blocking arc",
                "How far off their facing an attack can come from and still be blocked. Narrow arcs make attacking from the side or behind reliably effective. Wide arcs mean they cover themselves from almost any direction.");

            // Saved as "LengthSeconds", from 0.1 to 4 seconds.
            BlockLengthSeconds = new Opt<float>(f, Tab.Blocking, "15 - Blocking", "LengthSeconds", 0.9f, 0.1f, 4f,
                "How long a block holds",
                "How long the guard stays up once raised. Long blocks are safe but leave them unable to attack, which is your window. Short blocks are harder to bait out.");

            // An int percentage. For example, at the default 55 a 20-damage hit has 11 absorbed
            // (20 × 55 / 100) and 9 taken.
            BlockMitigationPercent = new Opt<int>(f, Tab.Blocking, "15 - Blocking", "MitigationPercent", 55, 0, 100,
                "Damage stopped by a block",
                "The percentage of incoming damage a successful block absorbs. At 100 blocked attacks do nothing at all and you must go around the guard. At 0 blocking is purely cosmetic.");

            // ============================ Dodging ============================
            DodgingEnabled = new Opt<bool>(f, Tab.Dodging, "16 - Dodging", "Enabled", true,
                "NPCs can dodge",
                "Lets characters sidestep incoming attacks entirely rather than absorbing them. Off, they stand and take whatever you throw.");

            // Saved as "Odds" in "16 - Dodging", from 0 to 1 with a default of 0.3.
            DodgeOdds = new Opt<float>(f, Tab.Dodging, "16 - Dodging", "Odds", 0.3f, 0f, 1f,
                "Chance to dodge",
                "How often a dodge triggers when one is possible. This has a bigger effect on how a fight feels than almost anything else on this tab - high values produce slippery opponents you have to corner rather than simply out-damage.");

            // Saved as "DetectRadius", from 0.5 to 12 world units, a wider range than blocking's
            // 0.5 to 10.
            DodgeDetectRadius = new Opt<float>(f, Tab.Dodging, "16 - Dodging", "DetectRadius", 3.2f, 0.5f, 12f,
                "How close a threat must be",
                "The distance at which an incoming attack or projectile registers in time to dodge. Large values give them time to react to things fired from across a room.");

            // Saved as "MaxAngle", from 10 to 180 degrees, with a default of 65 against blocking's
            // 70.
            DodgeMaxAngle = new Opt<float>(f, Tab.Dodging, "16 - Dodging", "MaxAngle", 65f, 10f, 180f,
                "Dodging arc",
                "How far off their facing an attack can come from and still be dodged. As with blocking, this is what makes attacking from behind worthwhile.");

            // Saved as "Distance", in world units from 0.2 to 6.
            DodgeDistance = new Opt<float>(f, Tab.Dodging, "16 - Dodging", "Distance", 1.5f, 0.2f, 6f,
                "How far a dodge moves them",
                "The distance covered by one sidestep. Long dodges take them right out of your line but leave them out of position; short ones are subtle and keep the pressure on.");

            // Saved as "Cooldown", from 0.1 to 10 seconds. The floor stops dodges from being
            // chained with no gap.
            DodgeCooldownSeconds = new Opt<float>(f, Tab.Dodging, "16 - Dodging", "Cooldown", 1.6f, 0.1f, 10f,
                "Seconds between dodges",
                "The minimum gap between one dodge and the next, so nobody can chain them indefinitely. Short cooldowns produce opponents that are genuinely difficult to land anything on.");

            // ============================ Strafing ===========================
            StrafingEnabled = new Opt<bool>(f, Tab.Strafing, "17 - Strafing", "Enabled", true,
                "NPCs strafe",
                "Lets characters move sideways while keeping their weapon pointed at you, rather than only ever moving where they are looking. This is the difference between a firefight and two people standing in a corridor.");

            // Saved as "Odds" in "17 - Strafing", with a default of 0.45.
            StrafeOdds = new Opt<float>(f, Tab.Strafing, "17 - Strafing", "Odds", 0.45f, 0f, 1f,
                "Chance to strafe",
                "How often a strafe triggers when in a stand-off. High values produce constantly circling opponents; low values leave them mostly static and much easier to hit.");

            // Saved as "LengthMin", from 0.1 to 8 seconds.
            StrafeLengthMin = new Opt<float>(f, Tab.Strafing, "17 - Strafing", "LengthMin", 0.8f, 0.1f, 8f,
                "Shortest strafe",
                "The minimum time in seconds a strafe lasts once it starts. Very short strafes look like nervous twitching rather than deliberate movement.");

            // Saved as "LengthMax", from 0.2 to 12 seconds. Because the two ranges overlap,
            // LengthMin can be saved above LengthMax.
            StrafeLengthMax = new Opt<float>(f, Tab.Strafing, "17 - Strafing", "LengthMax", 2.2f, 0.2f, 12f,
                "Longest strafe",
                "The maximum time a strafe lasts. Long strafes cover real ground and can take them behind cover or around your flank as a side effect.");

            // Saved as "SpeedScale". The Patrol section uses the same key with a different range.
            StrafeSpeedScale = new Opt<float>(f, Tab.Strafing, "17 - Strafing", "SpeedScale", 0.85f, 0.2f, 2f,
                "Strafe speed",
                "How fast they move sideways compared to forwards. Above 1 they slide sideways faster than they walk, which looks wrong but is very hard to hit. Below 1 strafing is a real commitment of time.");

            // Saved as "OnlyWithinRange", a distance from 1 to 30 despite being a float like the
            // chances around it.
            StrafeOnlyWithinRange = new Opt<float>(f, Tab.Strafing, "17 - Strafing", "OnlyWithinRange", 9f, 1f, 30f,
                "Only strafe within this range",
                "Beyond this distance they walk normally instead of strafing, because sidestepping at long range achieves nothing and looks strange. Lower it to keep strafing to genuinely close encounters.");

            // ============================= Cover =============================
            CoverStanceSetting = new Opt<CoverStance>(f, Tab.Cover, "18 - Cover", "Stance", CoverStance.UseWhenShot,
                "When to use cover",
                "Ignore means they never take cover, as in the stock game. UseWhenShot means they duck behind something once rounds start landing near them. UseWhenOutgunned means they only bother when losing. UseAggressively means they move between cover constantly, which is the hardest to fight and the most expensive to run.");

            // Saved as "SearchRadius" in "18 - Cover". The Search section stores its own radius
            // under the key "Radius".
            CoverSearchRadius = new Opt<float>(f, Tab.Cover, "18 - Cover", "SearchRadius", 9f, 2f, 30f,
                "How far they look for cover",
                "The radius searched for something to hide behind. Large values mean they will cross a room to reach good cover; small values keep them fighting where they are unless something is immediately to hand.");

            // Saved as "MinDistance", from 0.5 to 12 world units.
            CoverMinDistance = new Opt<float>(f, Tab.Cover, "18 - Cover", "MinDistance", 2.5f, 0.5f, 12f,
                "Minimum distance from the threat",
                "Cover closer to you than this is rejected, because hiding behind a crate you are standing next to is not cover. Raising this pushes their fighting positions further away and lengthens engagements.");

            // Saved as "MaxTravel", from 1 to 30. Its default of 11 is above the SearchRadius
            // default of 9.
            CoverMaxTravel = new Opt<float>(f, Tab.Cover, "18 - Cover", "MaxTravel", 11f, 1f, 30f,
                "How far they will travel to cover",
                "The furthest they will run to reach a position. Large values produce dramatic sprints across open ground, which are also excellent opportunities to shoot them.");

            // Saved as "HideMin", from 0.1 to 10 seconds.
            CoverHideSecondsMin = new Opt<float>(f, Tab.Cover, "18 - Cover", "HideMin", 1.2f, 0.1f, 10f,
                "Shortest time behind cover",
                "The minimum time spent hidden before considering popping out. Short values produce a fast peek rhythm you have to pre-aim for.");

            // Saved as "HideMax", from 0.2 to 20 seconds, overlapping HideMin's range.
            CoverHideSecondsMax = new Opt<float>(f, Tab.Cover, "18 - Cover", "HideMax", 2.8f, 0.2f, 20f,
                "Longest time behind cover",
                "The maximum time spent hidden. Long values mean they can be waited out; combined with suppressive fire, this is the setting that decides who controls the pace of a firefight.");

            // Saved as "PeekMin", from 0.1 to 8 seconds.
            CoverPeekSecondsMin = new Opt<float>(f, Tab.Cover, "18 - Cover", "PeekMin", 0.9f, 0.1f, 8f,
                "Shortest exposure when peeking",
                "The minimum time they stay exposed when they lean out to shoot. Short values give you a very small window to punish, which is brutal but fair if the timing is readable.");

            // Saved as "PeekMax", from 0.2 to 12 seconds, overlapping PeekMin's range.
            CoverPeekSecondsMax = new Opt<float>(f, Tab.Cover, "18 - Cover", "PeekMax", 2.1f, 0.2f, 12f,
                "Longest exposure when peeking",
                "The maximum exposure time. Long peeks give you plenty of opportunity and make cover-based enemies much easier to deal with.");

            // A health fraction from 0 to 1. At 0, its text says only the stance decides when to
            // take cover.
            CoverHealthTrigger = new Opt<float>(f, Tab.Cover, "18 - Cover", "HealthTrigger", 0.6f, 0f, 1f,
                "Take cover below this health",
                "The health fraction below which taking cover becomes a priority regardless of the stance setting above. At 1 they treat cover as important from full health; at 0 only the stance setting decides.");

            // =========================== Retreat =========================
            RetreatEnabled = new Opt<bool>(f, Tab.Retreat, "19 - Retreat", "Enabled", true,
                "Fighting withdrawals",
                "Lets a losing character pull back deliberately rather than either dying in place or panicking outright. This is distinct from fleeing - a retreating NPC still faces you and can come back.");

            // Saved as "HealthPercent" but stored as a fraction from 0 to 1. For example, the
            // default 0.3 means 30 out of 100 health.
            RetreatHealthPercent = new Opt<float>(f, Tab.Retreat, "19 - Retreat", "HealthPercent", 0.3f, 0f, 1f,
                "Pull back below this health",
                "The health fraction that triggers a withdrawal. High values make fights very stop-start as people constantly disengage; low values mean they only leave when nearly dead.");

            // Saved as "Distance" in "19 - Retreat", from 1 to 30 world units.
            RetreatDistance = new Opt<float>(f, Tab.Retreat, "19 - Retreat", "Distance", 8f, 1f, 30f,
                "How far they pull back",
                "The distance they try to put between themselves and the fight. Short retreats keep them in the room and reachable; long ones take them out of the engagement entirely.");

            // Defaults to true and is saved as "ToAllies".
            RetreatToAllies = new Opt<bool>(f, Tab.Retreat, "19 - Retreat", "ToAllies", true,
                "Fall back onto friends",
                "Retreating characters head towards their allies rather than in a random safe direction. This is tactically correct and considerably more dangerous for you, because chasing a wounded enemy walks you into their group.");

            // Defaults to true and is saved as "HealsUp".
            RetreatHealsUp = new Opt<bool>(f, Tab.Retreat, "19 - Retreat", "HealsUp", true,
                "Use healing while retreating",
                "They use whatever medical items they are carrying once safely out of the fight. This is what makes chasing a fleeing enemy worthwhile - let them go and they come back at full health.");

            // From 0.5 to 40 seconds with a default of 5.
            RegroupSeconds = new Opt<float>(f, Tab.Retreat, "19 - Retreat", "RegroupSeconds", 5f, 0.5f, 40f,
                "How long they stay away",
                "How long a withdrawn character waits before considering re-engaging. Short values produce constant waves of returning enemies; long values let you finish other business first.");

            // Saved as "ReturnChance", a probability. At 0, its text says a retreat becomes
            // permanent.
            ReturnToFightChance = new Opt<float>(f, Tab.Retreat, "19 - Retreat", "ReturnChance", 0.6f, 0f, 1f,
                "Chance they come back",
                "How likely a withdrawn character is to return rather than stay gone. At 1 nobody ever truly leaves a fight; at 0 a retreat is permanent and you can drive people off for good.");

            // =========================== Morale ==========================
            MoraleEnabled = new Opt<bool>(f, Tab.Morale, "20 - Morale", "Enabled", true,
                "Morale system",
                "Gives every character a running nerve value that rises and falls with what happens around them, and which decides whether they hold, break or rout. Off, nobody tracks morale and only raw health decides whether they run.");

            // Saved as "Start", from 0.1 to 3. The other morale values are capped at 1, so a start
            // above 1 can absorb more losses.
            MoraleStart = new Opt<float>(f, Tab.Morale, "20 - Morale", "Start", 1f, 0.1f, 3f,
                "Starting nerve",
                "How much nerve everybody begins with. High values produce a stubborn city that takes a lot of pressure before anybody breaks; low values mean crowds scatter easily.");

            // Worked through with the defaults: starting at 1, two allies lost at 0.28 each leave
            // 0.44, which is still above the 0.3 break point.
            MoraleLossPerAllyDown = new Opt<float>(f, Tab.Morale, "20 - Morale", "LossPerAllyDown", 0.28f, 0f, 1f,
                "Nerve lost when a friend drops",
                "How much watching an ally die costs. This is the setting that turns a well-placed first kill into a psychological weapon - drop the biggest gang member and the rest may lose their nerve entirely.");

            // Continuing that example, one wound at 0.12 drops 0.44 to 0.32, and a second drops it
            // to 0.20, below the break point.
            MoraleLossPerWound = new Opt<float>(f, Tab.Morale, "20 - Morale", "LossPerWound", 0.12f, 0f, 1f,
                "Nerve lost when hurt",
                "How much taking damage personally costs. High values mean chip damage is a viable way to break somebody without killing them.");

            // A kill at the default 0.22 would lift that 0.20 back to 0.42, above the break point
            // again.
            MoraleGainPerKill = new Opt<float>(f, Tab.Morale, "20 - Morale", "GainPerKill", 0.22f, 0f, 1f,
                "Nerve gained from a kill",
                "How much winning restores. High values create momentum swings where a group that gets a kill surges forward, which makes fights feel like they have a tide.");

            // At 0.08 per second, the 0.20 in the example would climb back above the 0.3 break
            // point after about 1.25 seconds.
            MoraleRecoveryRate = new Opt<float>(f, Tab.Morale, "20 - Morale", "RecoveryRate", 0.08f, 0f, 1f,
                "Nerve recovered per second",
                "How fast nerve returns when nothing bad is happening. Fast recovery means broken enemies rally quickly; slow recovery means once you have shattered a group they stay shattered.");

            // Saved as "BreakPoint", from 0 to 1. At 0, nerve has to run out entirely before
            // anyone breaks.
            MoraleBreakPoint = new Opt<float>(f, Tab.Morale, "20 - Morale", "BreakPoint", 0.3f, 0f, 1f,
                "Break below this nerve",
                "The nerve level at which somebody stops fighting effectively and starts trying to leave. Raise it for a jumpy city, lower it for one that fights to the last.");

            // Saved as "LeaderBonus", from 0 to 1 with a default of 0.25.
            MoraleLeaderBonus = new Opt<float>(f, Tab.Morale, "20 - Morale", "LeaderBonus", 0.25f, 0f, 1f,
                "Steadying effect of a leader",
                "How much nerve a nearby gang leader or officer adds to everybody around them. This makes killing the leader first a genuinely correct tactic rather than a cosmetic one.");

            // =========================== Flee ============================
            FleeSecondsMin = new Opt<float>(f, Tab.Flee, "21 - Flee", "SecondsMin", 3f, 0.5f, 30f,
                "Shortest panic",
                "The minimum time somebody runs once they have broken. Short values mean fleeing characters keep stopping and turning around, which looks indecisive.");

            // Saved as "SecondsMax", from 1 to 60, overlapping SecondsMin's 0.5 to 30. The pair is
            // not ordered by these declarations.
            FleeSecondsMax = new Opt<float>(f, Tab.Flee, "21 - Flee", "SecondsMax", 8f, 1f, 60f,
                "Longest panic",
                "The maximum time spent running. Long values send panicking civilians right across the level, which spreads the alarm a long way.");

            // Saved as "SpeedBonus", with a floor of 1, so fleeing is never slower than normal.
            // The ceiling of 2 allows double speed.
            FleeSpeedBonus = new Opt<float>(f, Tab.Flee, "21 - Flee", "SpeedBonus", 1.15f, 1f, 2f,
                "Speed boost while fleeing",
                "How much faster people move when genuinely frightened. Above 1 you cannot casually catch a runner and have to commit or let them go. At 1 they run at normal speed and are easy to chase down.");

            // Defaults to true and is saved as "CallsForHelp".
            FleeCallsForHelp = new Opt<bool>(f, Tab.Flee, "21 - Flee", "CallsForHelp", true,
                "Runners raise the alarm",
                "Fleeing characters shout as they go, alerting everybody they pass. This is what makes letting one person escape genuinely costly, and it is the main argument for silencing witnesses quickly.");

            // Defaults to true and is saved as "TowardsExits".
            FleeTowardsExits = new Opt<bool>(f, Tab.Flee, "21 - Flee", "TowardsExits", true,
                "Run towards the exits",
                "They flee towards doors and level exits rather than in a blind direction. Much more sensible-looking, and it means you can predict and cut off a runner rather than simply losing them.");

            // Saved as "UpdateInterval", from 0.2 to 8 seconds.
            FleeUpdateInterval = new Opt<float>(f, Tab.Flee, "21 - Flee", "UpdateInterval", 1.2f, 0.2f, 8f,
                "How often a runner re-plans",
                "How frequently a fleeing character picks a new escape direction. Frequent updates produce evasive, hard-to-corner runners; infrequent ones produce predictable straight lines.");

            // Saved as "CorneredFightBack", a probability with a default of 0.55.
            CorneredFightBackChance = new Opt<float>(f, Tab.Flee, "21 - Flee", "CorneredFightBack", 0.55f, 0f, 1f,
                "Cornered animals bite",
                "The chance somebody with nowhere left to run turns and fights instead of cowering. High values mean chasing a runner into a dead end is dangerous; at 0 they simply cower and can be executed at leisure.");

            // ======================== Group tactics ==========================
            GroupResponseSetting = new Opt<GroupResponse>(f, Tab.GroupTactics, "22 - Group tactics", "Response", GroupResponse.NearbyOnly,
                "Who responds to a fight",
                "EveryoneForThemselves means nobody helps anybody, as in the stock game. NearbyOnly brings in whoever is close enough to notice. WholeGang brings the entire gang regardless of distance. WholeFaction brings everybody who shares an allegiance, which on a busy level can mean a very large number of people at once.");

            // Saved as "AlertRadius", from 2 to 50. The Property section reuses the key for its
            // own radius.
            GroupAlertRadius = new Opt<float>(f, Tab.GroupTactics, "22 - Group tactics", "AlertRadius", 14f, 2f, 50f,
                "How far a call for help reaches",
                "The distance a fight pulls in reinforcements from. Large values mean starting anything anywhere brings the neighbourhood; small values keep fights contained to one room.");

            // Saved as "AlertDelay", from 0 to 6 seconds.
            GroupAlertDelay = new Opt<float>(f, Tab.GroupTactics, "22 - Group tactics", "AlertDelay", 0.8f, 0f, 6f,
                "Delay before help starts moving",
                "How long between the call and the response. A short delay makes reinforcements feel telepathic; a longer one gives you a window to finish the current fight before the next wave arrives.");

            // An int from 1 to 30 with a default of 6, saved as "MaxResponders".
            MaxRespondersPerCall = new Opt<int>(f, Tab.GroupTactics, "22 - Group tactics", "MaxResponders", 6, 1, 30,
                "Cap on responders",
                "How many characters may answer one call for help. This is both a difficulty control and a performance control - a level where forty people all path to the same spot is a frame-rate problem as well as an unwinnable fight.");

            // Defaults to true and is saved as "Surround". SurroundSpacing below sets the gaps.
            SurroundTarget = new Opt<bool>(f, Tab.GroupTactics, "22 - Group tactics", "Surround", true,
                "Spread out around you",
                "Attackers distribute themselves around their target instead of converging on one side. Tactically correct and much harder to fight, because you can no longer retreat down a corridor and take them one at a time.");

            // Saved as "SurroundSpacing", from 0.5 to 10 world units.
            SurroundSpacing = new Opt<float>(f, Tab.GroupTactics, "22 - Group tactics", "SurroundSpacing", 2.2f, 0.5f, 10f,
                "Spacing when surrounding",
                "How far apart they stand while encircling. Wide spacing makes them harder to catch with one explosion, which is a direct counter to grenades. Tight spacing keeps the pressure on but makes area damage devastating.");

            // Defaults to true and is saved as "CoveringFire".
            CoveringFire = new Opt<bool>(f, Tab.GroupTactics, "22 - Group tactics", "CoveringFire", true,
                "Cover each other's movement",
                "Some hold and shoot while others move up. This is genuine fire-and-manoeuvre and it is the hardest thing in this plugin to fight, because there is never a moment when nobody is shooting at you.");

            // From 1 to 15 world units with a default of 3.5.
            LeaderFollowDistance = new Opt<float>(f, Tab.GroupTactics, "22 - Group tactics", "LeaderFollowDistance", 3.5f, 1f, 15f,
                "How closely they follow a leader",
                "The spacing kept behind a gang leader or officer. Tight formations look disciplined and die to explosives; loose ones are more resilient but slower to concentrate.");

            // ============================= Gangs =============================
            GangCoordination = new Opt<bool>(f, Tab.Gangs, "23 - Gangs", "Coordination", true,
                "Gangs act as units",
                "Gang members share targets, spacing and alerts with each other specifically, on top of the general group rules. Off, a gang is just several individuals wearing the same colour.");

            // Saved as "Loyalty". The Factions section uses the same key for FactionLoyalty.
            GangLoyaltyScale = new Opt<float>(f, Tab.Gangs, "23 - Gangs", "Loyalty", 1.3f, 0.1f, 4f,
                "Gang loyalty",
                "How strongly gang members respond when one of their own is attacked. High values mean touching one member brings all of them; low values mean they will watch a colleague die without moving.");

            // From 2 to 60 world units with a default of 16.
            GangTerritoryRadius = new Opt<float>(f, Tab.Gangs, "23 - Gangs", "TerritoryRadius", 16f, 2f, 60f,
                "Size of gang turf",
                "The radius around a gang's usual position that they consider theirs. Large values mean you provoke them by walking down the street; small values keep them to their own building.");

            // Saved as "DefendTerritory", which is shorter than the field name.
            GangDefendsTerritory = new Opt<bool>(f, Tab.Gangs, "23 - Gangs", "DefendTerritory", true,
                "They defend their turf",
                "Gang members react to intruders inside their territory even without direct provocation. This makes gang areas genuinely no-go zones rather than places full of people who happen to be hostile once you hit them.");

            // From 0 to 10 seconds. At 0, the rest of the gang responds at the same moment.
            GangReinforceDelay = new Opt<float>(f, Tab.Gangs, "23 - Gangs", "ReinforceDelay", 1.6f, 0f, 10f,
                "Delay before the rest arrive",
                "How long it takes the rest of the gang to commit once one of them is in trouble. Short delays produce overwhelming simultaneous responses; longer ones let you deal with them in waves.");

            // ============================= Backup ============================
            BackupEnabled = new Opt<bool>(f, Tab.Backup, "24 - Backup", "Enabled", true,
                "Calling for backup",
                "Characters in trouble actively summon help rather than fighting alone until they die. Off, everybody fights whatever is in front of them with whoever happens to already be nearby.");

            // Saved as "CallRadius", from 2 to 60, with a default of 18 against the 14 of the
            // group AlertRadius.
            BackupCallRadius = new Opt<float>(f, Tab.Backup, "24 - Backup", "CallRadius", 18f, 2f, 60f,
                "How far a backup call carries",
                "The distance a call for help reaches. This is deliberately separate from the general alert radius, because a deliberate shout for help should carry further than the incidental noise of a fight.");

            // Saved as "ResponseChance" and applied per listener according to its text. For
            // example, at 0.75 about 3 of 4 listeners would come.
            BackupResponseChance = new Opt<float>(f, Tab.Backup, "24 - Backup", "ResponseChance", 0.75f, 0f, 1f,
                "Chance somebody answers",
                "How likely each character who hears a call is to actually come. At 1 everybody who can hear it drops everything and arrives; lower values produce a more realistic partial response where some people decide it is not their problem.");

            // Saved as "ArrivalDelay", from 0 to 10 seconds.
            BackupArrivalDelay = new Opt<float>(f, Tab.Backup, "24 - Backup", "ArrivalDelay", 1.2f, 0f, 10f,
                "Delay before they set off",
                "How long a responder takes to react and start moving. This is what gives reinforcement arrivals a natural stagger instead of everybody turning on the same frame.");

            // Defaults to true and is saved as "PersistsAfterDeath".
            BackupPersistsAfterDeath = new Opt<bool>(f, Tab.Backup, "24 - Backup", "PersistsAfterDeath", true,
                "Help keeps coming after the caller dies",
                "Responders continue to the scene even if whoever called them is already dead. Realistic and dangerous - killing the caller quickly does not cancel the response, so you still have to deal with what is on its way.");

            // ========================== Enforcers ===========================
            EnforcerLogicEnabled = new Opt<bool>(f, Tab.Enforcers, "25 - Enforcers", "Enabled", true,
                "Upgraded law enforcement",
                "Gives cops and soldiers their own layer of behaviour on top of everything else - vigilance, pursuit, arrest preference and lockdown decisions. Off, they behave like any other hostile character.");

            // Saved as "Vigilance", a multiplier from 0.1 to 4 with a default of 1.35.
            EnforcerVigilanceScale = new Opt<float>(f, Tab.Enforcers, "25 - Enforcers", "Vigilance", 1.35f, 0.1f, 4f,
                "How watchful they are",
                "Multiplies how readily enforcers notice crimes and suspicious behaviour compared to civilians. High values make committing anything in view of a cop nearly impossible; low values let you get away with a lot in plain sight.");

            // Saved as "PursuitSeconds", from 1 to 90, the widest time range in the file.
            EnforcerPursuitSeconds = new Opt<float>(f, Tab.Enforcers, "25 - Enforcers", "PursuitSeconds", 16f, 1f, 90f,
                "How long they chase",
                "How long enforcers keep hunting somebody after losing them. Long values mean committing a crime marks you for a serious stretch of the level; short values let you duck into a building and be forgotten.");

            // Defaults to true and is saved as "CallsLockdown".
            EnforcerCallsLockdown = new Opt<bool>(f, Tab.Enforcers, "25 - Enforcers", "CallsLockdown", true,
                "They can trigger lockdown",
                "Lets enforcers escalate to a full area lockdown when things get bad enough. Off, lockdowns only occur through the game's own scripted triggers, which makes police much less dangerous as a faction.");

            // Saved as "ArrestPreference", a fraction from 0 to 1.
            EnforcerArrestPreference = new Opt<float>(f, Tab.Enforcers, "25 - Enforcers", "ArrestPreference", 0.6f, 0f, 1f,
                "Arrest rather than shoot",
                "How strongly they prefer to arrest over opening fire. At 1 they almost always try to take you in, which is survivable but inconvenient. At 0 every police encounter is immediately a gunfight.");

            // Saved as "CrimeMemory", a multiplier from 0.1 to 5.
            EnforcerCrimeMemory = new Opt<float>(f, Tab.Enforcers, "25 - Enforcers", "CrimeMemory", 1.5f, 0.1f, 5f,
                "How long crimes are remembered",
                "Multiplies how long an enforcer holds on to the fact that you did something. High values mean a bad reputation follows you around the level even after you have escaped the original scene.");

            // ======================== Investigation =========================
            InvestigationEnabled = new Opt<bool>(f, Tab.Investigation, "26 - Investigation", "Enabled", true,
                "Investigate odd things",
                "Characters go and look at things that seem wrong - noises, bodies, doors that should not be open. This is what makes the city feel like it is paying attention. Off, only direct sightings matter.");

            // Saved as "Radius" in "26 - Investigation", from 2 to 40 world units.
            InvestigateRadius = new Opt<float>(f, Tab.Investigation, "26 - Investigation", "Radius", 13f, 2f, 40f,
                "How far they will go to look",
                "The distance somebody will travel to check something out. Large values pull guards a long way off their posts, which is exploitable in both directions - it opens gaps but also spreads awareness.");

            // Saved as "Seconds", from 1 to 60.
            InvestigateSeconds = new Opt<float>(f, Tab.Investigation, "26 - Investigation", "Seconds", 7f, 1f, 60f,
                "How long they investigate",
                "How long spent poking around the scene before giving up and returning. Long investigations keep guards out of position for a useful stretch; short ones barely buy you time.");

            // Saved as "Curiosity", a multiplier from 0.1 to 4.
            InvestigateCuriosity = new Opt<float>(f, Tab.Investigation, "26 - Investigation", "Curiosity", 1.2f, 0.1f, 4f,
                "How curious they are",
                "How strongly minor oddities pull people from their routine. Turn this up for a city where nothing goes unnoticed; turn it down for one where people mind their own business.");

            // Defaults to true and is saved as "Bodies".
            InvestigateBodies = new Opt<bool>(f, Tab.Investigation, "26 - Investigation", "Bodies", true,
                "They notice corpses",
                "Finding a dead body triggers an investigation and usually an alert. This is the single biggest change to stealth play - bodies become evidence you have to think about rather than scenery.");

            // Defaults to true and is saved as "OpenDoors".
            InvestigateOpenDoors = new Opt<bool>(f, Tab.Investigation, "26 - Investigation", "OpenDoors", true,
                "They notice doors left open",
                "A door that should be shut draws attention. Small detail, large effect on how careful you have to be moving through a building.");

            // Defaults to true and is saved as "BrokenThings".
            InvestigateBrokenThings = new Opt<bool>(f, Tab.Investigation, "26 - Investigation", "BrokenThings", true,
                "They notice broken property",
                "Smashed windows, broken machines and blown-open walls attract investigation. This makes forced entry a decision with consequences rather than a free shortcut.");

            // ============================= Search ============================
            SearchStyleSetting = new Opt<SearchStyle>(f, Tab.Search, "27 - Search", "Style", SearchStyle.Adaptive,
                "How they hunt for you",
                "StockBehaviour uses the game's own wander-near-the-last-position routine. LastKnownPosition is a focused sweep of where you were. SpreadOut sends a group to different places so they cover more ground. CutOffExits sends some to the doors instead of after you, which is the most dangerous. Adaptive picks based on how many of them there are.");

            // An int from 1 to 12 with a default of 4, saved as "Attempts".
            SearchAttempts = new Opt<int>(f, Tab.Search, "27 - Search", "Attempts", 4, 1, 12,
                "How many places they check",
                "How many separate locations somebody checks before giving up on finding you. More attempts means a more thorough sweep and a longer time hiding; fewer means you can wait them out quickly.");

            // Saved as "Radius" in "27 - Search", from 2 to 40.
            SearchRadius = new Opt<float>(f, Tab.Search, "27 - Search", "Radius", 11f, 2f, 40f,
                "How wide the search goes",
                "How far from your last known position they are willing to look. Wide searches find you in the next room; narrow ones keep them fixated on where you actually were.");

            // Saved as "GiveUpSeconds", from 1 to 90.
            SearchGiveUpSeconds = new Opt<float>(f, Tab.Search, "27 - Search", "GiveUpSeconds", 14f, 1f, 90f,
                "How long before they give up",
                "The total time spent searching before returning to normal duties. This is your hiding budget - it decides how long you have to stay still after breaking contact.");

            // Defaults to true and is saved as "RemembersRoutes".
            SearchRemembersRoutes = new Opt<bool>(f, Tab.Search, "27 - Search", "RemembersRoutes", true,
                "They do not check the same place twice",
                "Searchers remember where they have already looked and go somewhere new instead. This makes a search genuinely close in on you rather than wandering in circles, and it is what makes hiding in one spot indefinitely stop working.");

            // Saved as "SpreadSpacing", from 1 to 25 world units.
            SearchSpreadSpacing = new Opt<float>(f, Tab.Search, "27 - Search", "SpreadSpacing", 6f, 1f, 25f,
                "How far apart searchers spread",
                "The distance between search assignments when a group splits up. Wide spacing covers more ground but leaves each searcher alone and vulnerable, which is your opportunity to deal with them individually.");

            // =========================== Suspicion ==========================
            SuspicionEnabled = new Opt<bool>(f, Tab.Suspicion, "28 - Suspicion", "Enabled", true,
                "Suspicion of behaviour",
                "Separate from seeing you commit a crime, this tracks whether you look like you are up to something - wrong place, wrong clothes, weapon out. Off, only actual witnessed crimes matter.");

            // Saved as "BuildRate", from 0.1 to 5.
            SuspicionBuildRate = new Opt<float>(f, Tab.Suspicion, "28 - Suspicion", "BuildRate", 1f, 0.1f, 5f,
                "How fast suspicion builds",
                "How quickly looking wrong turns into being challenged. High values mean you cannot loiter anywhere you do not belong; low values let you take your time.");

            // Saved as "DecayRate", with the same range as BuildRate.
            SuspicionDecayRate = new Opt<float>(f, Tab.Suspicion, "28 - Suspicion", "DecayRate", 1f, 0.1f, 5f,
                "How fast suspicion fades",
                "How quickly people stop wondering about you once you behave normally again. High values let you talk your way out of things by simply leaving; low values mean first impressions stick.");

            // Saved as "SeeThroughDisguise" and applied per check. For example, at 0.15 a disguise
            // checked twice survives both checks with probability 0.85 × 0.85, about 72%.
            DisguiseSeeThroughChance = new Opt<float>(f, Tab.Suspicion, "28 - Suspicion", "SeeThroughDisguise", 0.15f, 0f, 1f,
                "Chance a disguise fails",
                "The per-check chance somebody realises you are not who you appear to be. At 0 disguises are perfect and permanent. Raise it and a disguise buys you time rather than safety, which makes those builds tenser and considerably harder.");

            // Saved as "TrespassSensitivity", from 0.1 to 4.
            TrespassSensitivity = new Opt<float>(f, Tab.Suspicion, "28 - Suspicion", "TrespassSensitivity", 1.2f, 0.1f, 4f,
                "Reaction to trespassing",
                "How strongly people react to you being somewhere private. High values mean walking into the wrong room is immediately a problem; low values mean owners barely care.");

            // Saved as "WeaponSight", from 0 to 4. At 0, a drawn weapon adds no suspicion.
            WeaponSightSuspicion = new Opt<float>(f, Tab.Suspicion, "28 - Suspicion", "WeaponSight", 1.4f, 0f, 4f,
                "Reaction to a drawn weapon",
                "How much openly carrying a weapon raises suspicion. High values mean holstering matters and you have to think about what you are visibly holding; at 0 nobody cares what is in your hands.");

            // ============================== Patrol ===========================
            PatrolEnabled = new Opt<bool>(f, Tab.Patrol, "29 - Patrol", "Enabled", true,
                "Improved patrolling",
                "Guards patrol with variable timing, look around at waypoints and occasionally break their route. Off, patrols follow the stock fixed loop, which is easy to time and trivial to slip past.");

            // Saved as "SpeedScale" in "29 - Patrol", from 0.3 to 2.5, a narrower range than the
            // Strafing option with the same key.
            PatrolSpeedScale = new Opt<float>(f, Tab.Patrol, "29 - Patrol", "SpeedScale", 1f, 0.3f, 2.5f,
                "Patrol speed",
                "How fast guards walk their route. Slow patrols give you long windows between passes; fast ones keep coming back before you have finished what you were doing.");

            // Saved as "PauseSeconds", from 0 to 20.
            PatrolPauseSeconds = new Opt<float>(f, Tab.Patrol, "29 - Patrol", "PauseSeconds", 2.4f, 0f, 20f,
                "Pause at each waypoint",
                "How long a guard stops at each point on their route. Long pauses create predictable safe windows elsewhere on the route; short ones keep them moving and harder to plan around.");

            // Defaults to true and is saved as "Randomises".
            PatrolRandomises = new Opt<bool>(f, Tab.Patrol, "29 - Patrol", "Randomises", true,
                "Routes vary",
                "Guards occasionally take their route in a different order or skip a point. This is what stops patrols from being a memorisable timing puzzle and forces you to actually watch them.");

            // Saved as "LookAround", a probability from 0 to 1.
            PatrolLookAroundChance = new Opt<float>(f, Tab.Patrol, "29 - Patrol", "LookAround", 0.5f, 0f, 1f,
                "Chance to look around",
                "How often a patrolling guard stops and sweeps their view rather than staring straight ahead. High values make following directly behind somebody a losing plan.");

            // ============================== Wander ===========================
            WanderEnabled = new Opt<bool>(f, Tab.Wander, "30 - Wander", "Enabled", true,
                "Improved wandering",
                "Idle characters move with more variety and purpose instead of drifting randomly. Mostly a liveliness feature, but it also affects how reliably you can predict where a civilian will be.");

            // Saved as "Radius" in "30 - Wander", from 2 to 50. Its default of 12 is smaller than
            // HomeLeash's default of 18.
            WanderRadius = new Opt<float>(f, Tab.Wander, "30 - Wander", "Radius", 12f, 2f, 50f,
                "How far they wander",
                "How far from their home position idle characters will drift. Large values make the streets busy and unpredictable; small values keep everybody roughly where the level put them.");

            // Saved as "PauseMin", from 0 to 20 seconds.
            WanderPauseMin = new Opt<float>(f, Tab.Wander, "30 - Wander", "PauseMin", 2f, 0f, 20f,
                "Shortest idle pause",
                "The minimum time spent standing still between wanders. Short pauses produce constantly milling crowds.");

            // Saved as "PauseMax", from 0.5 to 40. Its range overlaps PauseMin's.
            WanderPauseMax = new Opt<float>(f, Tab.Wander, "30 - Wander", "PauseMax", 6f, 0.5f, 40f,
                "Longest idle pause",
                "The maximum time standing still. Long pauses produce a calmer city and are slightly cheaper to run, since a stationary character needs less pathfinding.");

            // Defaults to true and is saved as "StaysHome".
            WanderStaysHome = new Opt<bool>(f, Tab.Wander, "30 - Wander", "StaysHome", true,
                "They stay near home",
                "Characters return to their own building or area rather than drifting across the level. Keeps shopkeepers in their shops and guards near their posts, which matters if you are planning around where people should be.");

            // Saved as "HomeLeash", from 2 to 60 world units.
            WanderHomeLeash = new Opt<float>(f, Tab.Wander, "30 - Wander", "HomeLeash", 18f, 2f, 60f,
                "How far from home before returning",
                "The distance at which a character decides they have gone too far and heads back. Short leashes keep everybody tightly in place; long ones let the city mix.");

            // ============================== Jobs =============================
            JobsEnabled = new Opt<bool>(f, Tab.Jobs, "31 - Jobs", "Enabled", true,
                "Job behaviour",
                "Characters keep doing whatever they were placed on the level to do, and go back to it afterwards. Off, jobs use stock behaviour and people are more easily permanently distracted.");

            // Saved as "FocusScale", from 0.1 to 4.
            JobFocusScale = new Opt<float>(f, Tab.Jobs, "31 - Jobs", "FocusScale", 1f, 0.1f, 4f,
                "How focused they are on work",
                "How strongly work competes with reacting to you. High values produce a city that carries on around a fight; low values mean everybody stops to watch or join in.");

            // Saved as "InterruptThreshold", from 0.5 to 5 with a default of 1.3.
            JobInterruptThreshold = new Opt<float>(f, Tab.Jobs, "31 - Jobs", "InterruptThreshold", 1.3f, 0.5f, 5f,
                "How much it takes to interrupt work",
                "How significant an event has to be before somebody abandons their job. High values mean a distant gunshot does not move them but a fight in the room does.");

            // Defaults to true and is saved as "ResumeAfter". ResumeJobDelay below sets the wait.
            ResumeJobAfterCombat = new Opt<bool>(f, Tab.Jobs, "31 - Jobs", "ResumeAfter", true,
                "Go back to work afterwards",
                "Once things calm down, characters return to their posts rather than standing where the fight ended. Considerably better looking, and it means a level does not permanently degrade into people milling about.");

            // Saved as "ResumeDelay", from 0 to 30 seconds.
            ResumeJobDelay = new Opt<float>(f, Tab.Jobs, "31 - Jobs", "ResumeDelay", 4f, 0f, 30f,
                "Delay before going back",
                "How long they wait after the danger passes before returning to work. Short values look unnaturally calm; longer ones leave a believable period of everybody standing around looking shaken.");

            // ============================ Property ===========================
            PropertyDefenceEnabled = new Opt<bool>(f, Tab.Property, "32 - Property", "Enabled", true,
                "Owners defend their property",
                "Shopkeepers and residents react to people in their space, taking their belongings or breaking their things. Off, property is effectively unowned as far as behaviour is concerned.");

            // Saved as "AlertRadius" in "32 - Property", from 1 to 40.
            PropertyAlertRadius = new Opt<float>(f, Tab.Property, "32 - Property", "AlertRadius", 10f, 1f, 40f,
                "How far an owner watches",
                "The distance from which an owner notices something happening on their property. Large values mean you cannot rob a shop from the far end of it.");

            // Saved as "GraceSeconds", from 0 to 20. At 0, trespass counts at once.
            TrespassGraceSeconds = new Opt<float>(f, Tab.Property, "32 - Property", "GraceSeconds", 3f, 0f, 20f,
                "Grace period for trespassing",
                "How long you can be somewhere you should not be before it counts. This is what lets you walk through a shop without immediately being challenged. Set it to 0 and stepping over a threshold is instantly an offence.");

            // An int from 0 to 6, saved as "StrikesAllowed". At 0, no warning is given.
            TrespassStrikesAllowed = new Opt<int>(f, Tab.Property, "32 - Property", "StrikesAllowed", 2, 0, 6,
                "Warnings before violence",
                "How many times somebody will tell you to get out before doing something about it. More strikes make the city forgiving and give you room to negotiate; 0 means the first offence is the last one.");

            // Defaults to true and is saved as "CallEnforcers".
            OwnersCallEnforcers = new Opt<bool>(f, Tab.Property, "32 - Property", "CallEnforcers", true,
                "Owners call the police",
                "Rather than attacking you themselves, property owners summon law enforcement. This turns a minor shoplifting incident into a much larger problem and is one of the main ways a quiet run goes wrong.");

            // ============================== Crime ============================
            CrimeReactionEnabled = new Opt<bool>(f, Tab.Crime, "33 - Crime", "Enabled", true,
                "Witnesses react to crime",
                "Bystanders who see something illegal respond to it rather than ignoring it. Off, only the victim reacts and the rest of the street carries on.");

            // Saved as "WitnessRadius", from 1 to 40 world units.
            CrimeWitnessRadius = new Opt<float>(f, Tab.Crime, "33 - Crime", "WitnessRadius", 12f, 1f, 40f,
                "How far a crime is witnessed",
                "The distance at which a bystander registers a crime. Large values mean doing anything in public is genuinely public; small values let you act as long as nobody is standing right there.");

            // A probability. For example, at 0.7 with three witnesses, the chance that none
            // reports is 0.3 × 0.3 × 0.3, which is 2.7%.
            TattleChance = new Opt<float>(f, Tab.Crime, "33 - Crime", "TattleChance", 0.7f, 0f, 1f,
                "Chance a witness reports you",
                "How likely somebody who saw something is to go and tell the authorities rather than keeping quiet. At 1 every witness is a problem you have to deal with; at 0 people see everything and say nothing.");

            // Saved as "TattleSpeed", a multiplier from 0.3 to 3.
            TattleSpeedScale = new Opt<float>(f, Tab.Crime, "33 - Crime", "TattleSpeed", 1.1f, 0.3f, 3f,
                "How fast they go and tell",
                "How quickly a witness reaches somebody to report to. High values leave you almost no time to silence them; low values give you a chase you can actually win.");

            // Defaults to true and is saved as "BystandersPanic".
            BystandersPanic = new Opt<bool>(f, Tab.Crime, "33 - Crime", "BystandersPanic", true,
                "Crowds panic",
                "Uninvolved characters scatter when violence breaks out nearby. This is largely atmospheric but it also gives away that something is happening, since a running crowd is visible from a long way off.");

            // Saved as "PanicSpread", from 1 to 30 world units.
            PanicSpreadRadius = new Opt<float>(f, Tab.Crime, "33 - Crime", "PanicSpread", 8f, 1f, 30f,
                "How far panic spreads",
                "How far the panic passes from one person to the next. Large values produce dramatic cascading stampedes across a whole street; small values keep it to the immediate area.");

            // ============================= Theft =============================
            TheftEnabled = new Opt<bool>(f, Tab.Theft, "34 - Theft", "Enabled", true,
                "Thieves steal from you",
                "Lets thief characters actively target your pockets rather than only stealing from NPCs. Off, they leave you alone entirely.");

            // Saved as "Chance" in "34 - Theft", a probability.
            TheftChance = new Opt<float>(f, Tab.Theft, "34 - Theft", "Chance", 0.5f, 0f, 1f,
                "How often they try",
                "How frequently a thief attempts a steal when the opportunity is there. High values make crowded areas genuinely hazardous to walk through with valuables.");

            // Saved as "Boldness", a multiplier from 0.1 to 3.
            TheftBoldness = new Opt<float>(f, Tab.Theft, "34 - Theft", "Boldness", 1f, 0.1f, 3f,
                "How brazen they are",
                "How willing thieves are to try it while being watched or while you are armed. High values produce absurdly confident pickpockets who will rob you mid-firefight.");

            // Defaults to true and is saved as "FleeAfter".
            ThievesFleeAfterTheft = new Opt<bool>(f, Tab.Theft, "34 - Theft", "FleeAfter", true,
                "They run afterwards",
                "A successful thief immediately sprints away rather than lingering. This is what makes catching one a real chase; off, they simply carry on and are easy to punish.");

            // Saved as "PickpocketAwareness", from 0.1 to 4. Its text says it covers theft between
            // NPCs as well.
            PickpocketAwareness = new Opt<float>(f, Tab.Theft, "34 - Theft", "PickpocketAwareness", 1.2f, 0.1f, 4f,
                "How well NPCs notice being robbed",
                "How likely a victim is to catch somebody in their pockets. This applies to NPC-on-NPC theft as well, so high values mean thief NPCs get caught by their own targets and start fights on their own.");

            // ============================ Loadout ============================
            LoadoutLogicEnabled = new Opt<bool>(f, Tab.Loadout, "35 - Loadout", "Enabled", true,
                "Sensible weapon choice",
                "Characters pick the right weapon for the range and situation rather than whatever they happened to start with. Off, they use stock weapon selection.");

            // Saved as "SwapDistance", from 1 to 20. It is a single boundary: ranged above it and
            // melee below it.
            WeaponSwapDistance = new Opt<float>(f, Tab.Loadout, "35 - Loadout", "SwapDistance", 4.5f, 1f, 20f,
                "Range at which they switch",
                "The distance below which somebody prefers a melee weapon and above which they prefer a gun. This directly controls how a fight transitions as you close - low values mean they keep shooting until you are on top of them.");

            // Saved as "SwapCooldown", from 0.1 to 15 seconds.
            WeaponSwapCooldown = new Opt<float>(f, Tab.Loadout, "35 - Loadout", "SwapCooldown", 2f, 0.1f, 15f,
                "Seconds between swaps",
                "The minimum gap between weapon changes, so nobody stands there flicking between a knife and a pistol as you walk back and forth. Raise it if you see indecisive swapping.");

            // Defaults to true and is saved as "PreferRanged".
            PreferRangedAtRange = new Opt<bool>(f, Tab.Loadout, "35 - Loadout", "PreferRanged", true,
                "Guns at distance",
                "They draw a firearm when the target is far away. Off, somebody with a pistol will happily try to punch you from across a room.");

            // Defaults to true and is saved as "PreferMelee".
            PreferMeleeUpClose = new Opt<bool>(f, Tab.Loadout, "35 - Loadout", "PreferMelee", true,
                "Melee up close",
                "They switch to a melee weapon when you are right next to them, which is both tactically correct and much more dangerous, since melee ignores the accuracy penalties that make close-range gunfire survivable.");

            // From 0 to 3. At 0, armour plays no part in weapon choice.
            ArmourAwareness = new Opt<float>(f, Tab.Loadout, "35 - Loadout", "ArmourAwareness", 1f, 0f, 3f,
                "They notice your armour",
                "How much your visible protection influences their weapon choice. High values mean wearing heavy armour causes them to reach for whatever ignores it, which makes armour a trade-off rather than a straight upgrade.");

            // ============================= Items =============================
            ItemUseEnabled = new Opt<bool>(f, Tab.Items, "36 - Items", "Enabled", true,
                "NPCs use items",
                "Lets characters use the throwables, traps and gadgets they are carrying instead of only their weapon. Off, an NPC with a grenade will never throw it.");

            // Saved as "ThrowableChance", a probability.
            ThrowableUseChance = new Opt<float>(f, Tab.Items, "36 - Items", "ThrowableChance", 0.35f, 0f, 1f,
                "Chance to throw something",
                "How often somebody with a throwable actually uses it when the situation suits. High values make hiding behind cover much less effective, since a grenade is the answer to cover.");

            // Saved as "ThrowableMinRange", from 0.5 to 15 world units.
            ThrowableMinRange = new Opt<float>(f, Tab.Items, "36 - Items", "ThrowableMinRange", 3f, 0.5f, 15f,
                "Closest they will throw",
                "Below this distance they will not throw, because they would catch the blast themselves. Lowering it produces reckless NPCs who blow themselves up, which is entertaining but not smart.");

            // Saved as "ThrowableMaxRange", from 2 to 30. Its range overlaps the minimum's, so the
            // window between them can be empty.
            ThrowableMaxRange = new Opt<float>(f, Tab.Items, "36 - Items", "ThrowableMaxRange", 11f, 2f, 30f,
                "Furthest they will throw",
                "The maximum range at which a throw is attempted. Large values mean grenades come at you from off-screen; small values keep them to genuinely close encounters.");

            // Defaults to true and is saved as "AvoidOwn".
            AvoidOwnThrowables = new Opt<bool>(f, Tab.Items, "36 - Items", "AvoidOwn", true,
                "They get clear of their own throwables",
                "Characters move away from grenades they or their allies threw. This is the difference between a gang that uses explosives well and a gang that kills itself with them.");

            // Saved as "TrapChance", a probability.
            TrapUseChance = new Opt<float>(f, Tab.Items, "36 - Items", "TrapChance", 0.25f, 0f, 1f,
                "Chance to set traps",
                "How often characters with traps deploy them, typically in doorways and chokepoints while waiting for you. High values make pushing into a defended area genuinely risky.");

            // ============================= Pickups ===========================
            PickupsEnabled = new Opt<bool>(f, Tab.Pickups, "37 - Pickups", "Enabled", true,
                "NPCs pick things up",
                "Characters grab weapons and useful items off the floor. Off, an unarmed NPC standing next to a shotgun will stay unarmed, which is what the stock game mostly does.");

            // Saved as "PickupRadius", from 0.5 to 20 world units.
            WeaponPickupRadius = new Opt<float>(f, Tab.Pickups, "37 - Pickups", "PickupRadius", 4.5f, 0.5f, 20f,
                "How far they will go for a weapon",
                "The distance somebody will detour to collect a weapon. Large values mean dropped guns are a liability - disarm somebody and they simply pick up the next one they see.");

            // Saved as "Detour", a fraction from 0 to 1.
            PickupDetour = new Opt<float>(f, Tab.Pickups, "37 - Pickups", "Detour", 0.6f, 0f, 1f,
                "Willingness to detour mid-fight",
                "How far out of their way they will go for an item while fighting. At 0 they only take things directly on their path; at 1 they will break off entirely to grab something better.");

            // Defaults to true and is saved as "DuringCombat".
            PickupDuringCombat = new Opt<bool>(f, Tab.Pickups, "37 - Pickups", "DuringCombat", true,
                "They rearm mid-fight",
                "An unarmed or badly armed character will grab a weapon in the middle of a fight. This makes disarming a temporary advantage rather than a permanent one and keeps fights dynamic.");

            // Saved as "UpgradeThreshold", with a floor of 1. For example, at 1.25 an item scoring
            // 10 is only replaced by one scoring above 12.5.
            PickupUpgradeThreshold = new Opt<float>(f, Tab.Pickups, "37 - Pickups", "UpgradeThreshold", 1.25f, 1f, 4f,
                "How much better an item must be",
                "How much of an improvement a weapon has to represent before they bother swapping. At 1 they change constantly for marginal gains; high values mean only a genuine upgrade interests them.");

            // =========================== Consumables =========================
            ConsumablesEnabled = new Opt<bool>(f, Tab.Consumables, "38 - Consumables", "Enabled", true,
                "NPCs use consumables",
                "Lets characters drink, eat and inject the things they are carrying. Off, an NPC with a pocket full of medkits will bleed out holding them.");

            // Saved as "HealthThreshold". For example, at 0.4 a character with 100 maximum health
            // heals at 40 or below.
            HealthItemThreshold = new Opt<float>(f, Tab.Consumables, "38 - Consumables", "HealthThreshold", 0.4f, 0f, 1f,
                "Heal below this health",
                "The health fraction at which somebody uses a healing item. High values mean they top up constantly and fights drag; low values mean they leave it too late and often die holding it.");

            // Saved as "UseChance", applied when the threshold is met according to its text.
            ConsumableUseChance = new Opt<float>(f, Tab.Consumables, "38 - Consumables", "UseChance", 0.6f, 0f, 1f,
                "Chance they actually use one",
                "How reliably they remember to use something when the conditions are met. Below 1 you get believable moments of panic where somebody forgets they had a medkit.");

            // Saved as "DrugChance", a probability with a default of 0.35.
            DrugUseChance = new Opt<float>(f, Tab.Consumables, "38 - Consumables", "DrugChance", 0.35f, 0f, 1f,
                "Chance they use combat drugs",
                "How often characters take stimulants mid-fight for a temporary edge. High values produce enemies that suddenly become much faster or tougher partway through an engagement, which is a genuine difficulty spike.");

            // Saved as "Cooldown", from 0.5 to 60 seconds. The floor stops uses from being chained
            // with no gap.
            ConsumableCooldown = new Opt<float>(f, Tab.Consumables, "38 - Consumables", "Cooldown", 6f, 0.5f, 60f,
                "Seconds between uses",
                "The minimum gap between consuming things, so nobody chains an entire inventory in one second. Low values combined with a well-stocked NPC produce a very frustrating fight.");

            // ============================= Pathing ===========================
            PathingEnabled = new Opt<bool>(f, Tab.Pathing, "39 - Pathing", "Enabled", true,
                "Improved movement and pathing",
                "Adds stuck detection, recovery nudges and ally spacing on top of the game's own pathfinder. This does not replace the pathfinder itself - it corrects the situations where it produces characters grinding against a wall or each other.");

            // Saved as "RepathInterval", from 0.1 to 5 seconds. Its text marks it as one of the
            // costlier options.
            RepathInterval = new Opt<float>(f, Tab.Pathing, "39 - Pathing", "RepathInterval", 0.75f, 0.1f, 5f,
                "Seconds between route updates",
                "How often somebody recalculates their route to a moving target. Frequent updates mean pursuers track you tightly around corners; infrequent updates mean you can lose them by changing direction. This is also one of the more expensive settings on a busy level.");

            // Saved as "StuckDetect", from 0.2 to 8 seconds.
            StuckDetectSeconds = new Opt<float>(f, Tab.Pathing, "39 - Pathing", "StuckDetect", 1.1f, 0.2f, 8f,
                "How long before counting as stuck",
                "How long a character must fail to make progress before the recovery logic steps in. Short values catch problems fast but occasionally interrupt legitimate slow movement; long values leave somebody visibly grinding against a doorframe for a moment first.");

            // Saved as "NudgeStrength", from 0.1 to 3. Its text names 1 as the tuned value.
            StuckNudgeStrength = new Opt<float>(f, Tab.Pathing, "39 - Pathing", "NudgeStrength", 1f, 0.1f, 3f,
                "How hard the unstick nudge is",
                "How firmly a stuck character is pushed clear. Too little and they stay stuck; too much and they visibly pop sideways, which looks worse than the original problem. 1 is tuned to be invisible in normal play.");

            // An int from 1 to 40 with a default of 8, saved as "MaxRepathsPerCycle".
            MaxRepathsPerCycle = new Opt<int>(f, Tab.Pathing, "39 - Pathing", "MaxRepathsPerCycle", 8, 1, 40,
                "Route requests per cycle",
                "A hard cap on how many characters may ask for a new route in a single thinking cycle. Pathfinding is the single most expensive operation in this game on a busy level, so this is the most direct performance control here. Lower it if you see stutter when a large fight starts.");

            // Defaults to true and is saved as "AroundAllies".
            PathAroundAllies = new Opt<bool>(f, Tab.Pathing, "39 - Pathing", "AroundAllies", true,
                "Route around each other",
                "Characters treat their allies as obstacles when planning a route rather than trying to walk through them. This is what stops the classic doorway pile-up where six people jam trying to get through a gap meant for one.");

            // Saved as "AllySpacing", from 0.2 to 5 world units.
            AllySpacing = new Opt<float>(f, Tab.Pathing, "39 - Pathing", "AllySpacing", 1.1f, 0.2f, 5f,
                "Personal space between allies",
                "How far apart characters try to stay while moving together. Wide spacing prevents jams and resists explosives but makes groups slow to get through doors; tight spacing is faster but clumps them into perfect grenade targets.");

            // ============================ Avoidance ==========================
            AvoidanceEnabled = new Opt<bool>(f, Tab.Avoidance, "40 - Avoidance", "Enabled", true,
                "Avoid hazards",
                "Characters steer around things that will hurt them instead of walking straight through. Off, they use the stock danger handling, which is considerably less careful.");

            // Saved as "Radius" in "40 - Avoidance", from 0.5 to 12.
            AvoidanceRadius = new Opt<float>(f, Tab.Avoidance, "40 - Avoidance", "Radius", 2.8f, 0.5f, 12f,
                "How wide a berth they give",
                "The distance kept from a known hazard. Large values make them very cautious and easy to herd, since you can effectively wall off an area with one hazard. Small values mean they clip the edges and sometimes take damage.");

            // Saved as "Strength", a multiplier from 0.1 to 3.
            AvoidanceStrength = new Opt<float>(f, Tab.Avoidance, "40 - Avoidance", "Strength", 1f, 0.1f, 3f,
                "How strongly they steer away",
                "How much a hazard bends their route. High values produce dramatic detours around anything dangerous; low values produce a slight lean that often is not enough.");

            // Defaults to true and is saved as "Explosives". ExplosiveAvoidRadius below sets its
            // distance.
            AvoidExplosives = new Opt<bool>(f, Tab.Avoidance, "40 - Avoidance", "Explosives", true,
                "Get away from explosives",
                "They scatter from live grenades, barrels and mines. This is the single most impactful avoidance setting, because it decides whether throwing a grenade into a group is an instant multi-kill or a way to break their formation.");

            // Saved as "ExplosiveRadius", from 1 to 15, with a default of 4.5, above the general
            // 2.8.
            ExplosiveAvoidRadius = new Opt<float>(f, Tab.Avoidance, "40 - Avoidance", "ExplosiveRadius", 4.5f, 1f, 15f,
                "How far they run from a blast",
                "How far they try to get from something about to explode. Large values mean grenades reliably scatter people without killing them; small values mean they do not clear the blast in time.");

            // Defaults to true and is saved as "Fire".
            AvoidFire = new Opt<bool>(f, Tab.Avoidance, "40 - Avoidance", "Fire", true,
                "Avoid fire",
                "They path around burning ground rather than through it. Off, you can kill a whole gang by setting one doorway alight and watching them queue into it.");

            // Defaults to true and is saved as "Electrified".
            AvoidElectrified = new Opt<bool>(f, Tab.Avoidance, "40 - Avoidance", "Electrified", true,
                "Avoid electrified water and floors",
                "They recognise electrified ground as lethal. This closes one of the game's more reliable exploits, where an electrified puddle deletes anybody who walks in after you.");

            // The only Avoid* switch that defaults to false, so plain water is not avoided unless
            // a user turns this on.
            AvoidWater = new Opt<bool>(f, Tab.Avoidance, "40 - Avoidance", "Water", false,
                "Avoid water entirely",
                "They treat all water as something to route around, not only when it is electrified. This makes them considerably more predictable and easier to funnel, so it is off by default - turn it on only if you want a much more cautious city.");

            // ============================= Danger ============================
            DangerLogicEnabled = new Opt<bool>(f, Tab.Danger, "41 - Danger", "Enabled", true,
                "Danger awareness",
                "Characters build a picture of where on the level it is currently unsafe to be and factor it into everything they decide. Off, they react only to hazards directly in front of them.");

            // Saved as "FleeScale" in "41 - Danger", from 0.1 to 4. It is a different entry from
            // the Behaviour section's FleeScale.
            DangerFleeScale = new Opt<float>(f, Tab.Danger, "41 - Danger", "FleeScale", 1.1f, 0.1f, 4f,
                "How strongly danger drives them away",
                "How much a dangerous area pushes people to leave. High values mean one explosion clears a whole street; low values mean they carry on around it.");

            // Saved as "MemorySeconds", from 1 to 90, a wider range than the Hearing entry with
            // the same key.
            DangerMemorySeconds = new Opt<float>(f, Tab.Danger, "41 - Danger", "MemorySeconds", 12f, 1f, 90f,
                "How long danger is remembered",
                "How long an area stays marked as unsafe after whatever made it unsafe has gone. Long values mean you can deny a room by making it briefly terrifying; short ones mean they come straight back.");

            // Saved as "ShareRadius", from 1 to 40 world units.
            DangerShareRadius = new Opt<float>(f, Tab.Danger, "41 - Danger", "ShareRadius", 12f, 1f, 40f,
                "How far danger warnings spread",
                "How far knowledge of a hazard travels between characters. Large values mean one person seeing a mine keeps the whole group away from it.");

            // Defaults to true and is saved as "BlocksPathing".
            DangerBlocksPathing = new Opt<bool>(f, Tab.Danger, "41 - Danger", "BlocksPathing", true,
                "Routes avoid dangerous ground",
                "Known danger is treated as an obstacle when planning routes, not just something to sidestep at the last second. This produces much smarter movement and is what makes area denial work as a tactic.");

            // ============================= Doors =============================
            DoorLogicEnabled = new Opt<bool>(f, Tab.Doors, "42 - Doors", "Enabled", true,
                "Door handling",
                "Characters open, close and occasionally break doors as part of pursuing and searching. Off, doors are handled by the stock logic, which mostly means they open them and leave them.");

            // Saved as "OpenChance", a probability with a default of 0.9.
            DoorOpenChance = new Opt<float>(f, Tab.Doors, "42 - Doors", "OpenChance", 0.9f, 0f, 1f,
                "Chance they open a closed door",
                "How readily somebody opens a door to check behind it while searching. High values mean closed doors do not hide you for long; low values mean shutting a door behind you is a real tactic.");

            // Defaults to false and is saved as "CloseBehind".
            CloseDoorsBehind = new Opt<bool>(f, Tab.Doors, "42 - Doors", "CloseBehind", false,
                "They close doors behind them",
                "Tidy, realistic, and a genuine tactical nuisance because it removes the trail of open doors you would otherwise use to track where everybody went. Off by default because most players find it more confusing than interesting.");

            // Defaults to true and is saved as "BreakLocked". DoorBreakThreshold below sets how
            // determined a character must be.
            BreakLockedDoors = new Opt<bool>(f, Tab.Doors, "42 - Doors", "BreakLocked", true,
                "They break through locked doors",
                "Rather than being permanently stopped by a locked door, a determined pursuer will smash it. This is what prevents locking yourself in a room from being an unbeatable strategy.");

            // Saved as "BreakThreshold", a fraction from 0 to 1.
            DoorBreakThreshold = new Opt<float>(f, Tab.Doors, "42 - Doors", "BreakThreshold", 0.7f, 0f, 1f,
                "How determined they must be",
                "How committed somebody has to be before they will break a door rather than go around. High values mean only a genuinely enraged pursuer does it; low values mean any mild curiosity ends with a broken door.");

            // =========================== Reactions ===========================
            ReactionsEnabled = new Opt<bool>(f, Tab.Reactions, "43 - Reactions", "Enabled", true,
                "Human reaction timing",
                "Puts a believable delay and a visible startle between something happening and the character acting on it. Off, reactions are instantaneous, which is both harder and less readable.");

            // Saved as "DelayMin", from 0 to 2 seconds.
            ReactionDelayMin = new Opt<float>(f, Tab.Reactions, "43 - Reactions", "DelayMin", 0.12f, 0f, 2f,
                "Fastest reaction",
                "The shortest possible delay between noticing and acting. This is the floor on how fast anybody can be, and setting it to 0 means the sharpest characters respond on the same frame they see you.");

            // Saved as "DelayMax", from 0 to 4. Its range overlaps DelayMin's, so the minimum can
            // be saved above the maximum.
            ReactionDelayMax = new Opt<float>(f, Tab.Reactions, "43 - Reactions", "DelayMax", 0.45f, 0f, 4f,
                "Slowest reaction",
                "The longest delay. The spread between this and the minimum is what makes reaction times feel human rather than uniform - some people are simply slower on the draw than others.");

            // Saved as "StartleChance", a probability.
            StartleChance = new Opt<float>(f, Tab.Reactions, "43 - Reactions", "StartleChance", 0.4f, 0f, 1f,
                "Chance of being startled",
                "How often a sudden surprise produces a visible flinch before the character acts. This is your free half-second when you catch somebody unaware, and it is what makes ambushes rewarding.");

            // Saved as "FlinchOnHit", a probability.
            FlinchOnHitChance = new Opt<float>(f, Tab.Reactions, "43 - Reactions", "FlinchOnHit", 0.35f, 0f, 1f,
                "Chance of flinching when hit",
                "How often taking damage briefly interrupts what they were doing. High values make sustained fire genuinely suppressive because they never get to finish an action; at 0 they shrug off hits without breaking stride.");

            // Defaults to true and is saved as "ReactToAiming".
            ReactToBeingAimedAt = new Opt<bool>(f, Tab.Reactions, "43 - Reactions", "ReactToAiming", true,
                "They notice being aimed at",
                "Characters react to having a weapon pointed at them before it is fired, by taking cover or drawing their own. This makes the moment before a fight tense, and it is what stops you from lining up a perfect shot at leisure.");

            // ============================= Chatter ===========================
            ChatterEnabled = new Opt<bool>(f, Tab.Chatter, "44 - Chatter", "Enabled", true,
                "Combat chatter",
                "Characters call out what they are doing - spotting you, running, getting a kill. This is largely flavour, but it is also genuinely useful information about what is happening off-screen.");

            // Saved as "Frequency", a multiplier from 0.1 to 3.
            ChatterFrequency = new Opt<float>(f, Tab.Chatter, "44 - Chatter", "Frequency", 1f, 0.1f, 3f,
                "How often they speak up",
                "How talkative everybody is. High values produce a very noisy, very readable battlefield; low values keep things quiet and make you rely on what you can see.");

            // Defaults to true and is saved as "OnSpot".
            ChatterOnSpot = new Opt<bool>(f, Tab.Chatter, "44 - Chatter", "OnSpot", true,
                "Shout when they see you",
                "They announce spotting you. Tactically this is a gift - it tells you the moment stealth has failed, which is often the difference between recovering and being surrounded.");

            // Defaults to true and is saved as "OnFlee". Its text links it to FleeCallsForHelp.
            ChatterOnFlee = new Opt<bool>(f, Tab.Chatter, "44 - Chatter", "OnFlee", true,
                "Shout when running",
                "Fleeing characters call out as they go. Combined with runners raising the alarm, this is what makes letting somebody escape feel consequential.");

            // Defaults to true and is saved as "OnKill".
            ChatterOnKill = new Opt<bool>(f, Tab.Chatter, "44 - Chatter", "OnKill", true,
                "Shout on a kill",
                "They react audibly to killing somebody. Mostly atmosphere, though in a large fight it does tell you that one of your allies has just gone down somewhere you cannot see.");

            // ============================= Factions ==========================
            FactionLogicEnabled = new Opt<bool>(f, Tab.Factions, "45 - Factions", "Enabled", true,
                "Faction relationships",
                "Characters act on who they are allied with and opposed to, rather than treating every relationship as individual. Off, the stock per-person relationship system runs alone.");

            // Saved as "Loyalty" in "45 - Factions", from 0.1 to 4.
            FactionLoyalty = new Opt<float>(f, Tab.Factions, "45 - Factions", "Loyalty", 1.2f, 0.1f, 4f,
                "How loyal factions are",
                "How strongly people act on their allegiance. High values mean attacking one member of a faction makes an enemy of all of them; low values mean allegiance is nominal and people mostly look after themselves.");

            // Defaults to true and is saved as "ShareGrudges".
            FactionsShareGrudges = new Opt<bool>(f, Tab.Factions, "45 - Factions", "ShareGrudges", true,
                "Grudges spread through a faction",
                "Wrong one member and the whole faction hears about it. This is the setting that decides whether a mistake is contained or whether it makes an entire organisation hostile for the rest of the level.");

            // Saved as "NeutralIntervention", a probability.
            NeutralInterventionChance = new Opt<float>(f, Tab.Factions, "45 - Factions", "NeutralIntervention", 0.2f, 0f, 1f,
                "Chance neutrals get involved",
                "How often somebody with no stake in a fight joins in anyway. Low values keep neutrals out of the way; high values produce chaotic street brawls that spread beyond the original participants.");

            // Defaults to true and is saved as "AlliesDefend".
            AlliesDefendAllies = new Opt<bool>(f, Tab.Factions, "45 - Factions", "AlliesDefend", true,
                "Allies protect each other",
                "Characters intervene when somebody they are allied with is attacked. This is what makes travelling with followers meaningful and what makes attacking anybody in a group a commitment.");

            // ============================= Zombies ===========================
            ZombieLogicEnabled = new Opt<bool>(f, Tab.Zombies, "46 - Zombies", "Enabled", true,
                "Zombie behaviour",
                "Gives the infected their own rules - poor eyesight, excellent hearing, no morale and relentless pursuit. Off, they use the same brain as everybody else, which makes them behave far too cleverly for what they are.");

            // Saved as "SightScale", from 0.1 to 3. Its default of 0.6 sits below neutral.
            ZombieSightScale = new Opt<float>(f, Tab.Zombies, "46 - Zombies", "SightScale", 0.6f, 0.1f, 3f,
                "Zombie eyesight",
                "How well the infected see, relative to a living person. Low values are the classic slow-shambling-until-it-notices-you experience; high values make them frighteningly alert.");

            // Saved as "HearingScale", from 0.1 to 4. Its default of 1.6 sits above neutral.
            ZombieHearingScale = new Opt<float>(f, Tab.Zombies, "46 - Zombies", "HearingScale", 1.6f, 0.1f, 4f,
                "Zombie hearing",
                "How well they hear. High values are what make noise the primary danger in a zombie outbreak, and what makes a silenced weapon or a melee option genuinely valuable.");

            // Saved as "SwarmRadius", from 2 to 50 world units.
            ZombieSwarmRadius = new Opt<float>(f, Tab.Zombies, "46 - Zombies", "SwarmRadius", 15f, 2f, 50f,
                "How far a swarm gathers from",
                "The distance over which the infected converge on one another's target. Large values produce genuine hordes pouring in from off-screen; small values keep encounters local and manageable.");

            // Saved as "Relentlessness", from 0.1 to 4.
            ZombieRelentlessness = new Opt<float>(f, Tab.Zombies, "46 - Zombies", "Relentlessness", 1.5f, 0.1f, 4f,
                "How persistently they pursue",
                "How long the infected keep coming after losing you. High values mean there is no shaking them and you must either fight or leave the area entirely.");

            // Defaults to true and is saved as "NeverFlee".
            ZombiesNeverFlee = new Opt<bool>(f, Tab.Zombies, "46 - Zombies", "NeverFlee", true,
                "The infected never run",
                "Zombies ignore morale and damage entirely and keep coming. Off, they can be frightened off like anybody else, which is thematically odd but does make a large outbreak survivable.");

            // ============================== Robots ===========================
            RobotLogicEnabled = new Opt<bool>(f, Tab.Robots, "47 - Robots", "Enabled", true,
                "Robot behaviour",
                "Gives machines their own rules - precise, tireless and immune to fear. Off, they think like people, which makes them much easier and considerably less unsettling.");

            // Saved as "AccuracyBonus", from 0.5 to 3 with a default of 1.35.
            RobotAccuracyBonus = new Opt<float>(f, Tab.Robots, "47 - Robots", "AccuracyBonus", 1.35f, 0.5f, 3f,
                "Robot accuracy",
                "How much better machines shoot than people. High values make any armed robot a serious problem that has to be handled with cover rather than reflexes.");

            // Saved as "ReactionBonus", from 0.5 to 4 with a default of 1.5.
            RobotReactionBonus = new Opt<float>(f, Tab.Robots, "47 - Robots", "ReactionBonus", 1.5f, 0.5f, 4f,
                "Robot reaction speed",
                "How much faster machines respond. This is the setting that makes robots frightening - a robot that reacts in a tenth of the time a person does cannot be caught off guard the same way.");

            // Defaults to true and is saved as "IgnoreMorale".
            RobotsIgnoreMorale = new Opt<bool>(f, Tab.Robots, "47 - Robots", "IgnoreMorale", true,
                "Machines have no nerve to break",
                "Robots are unaffected by morale, casualties or damage and never retreat. Off, they can be broken like anybody else, which is much easier but rather undercuts the point of a killer robot.");

            // Saved as "TrackingPersistence", from 0.1 to 4.
            RobotTrackingPersistence = new Opt<float>(f, Tab.Robots, "47 - Robots", "TrackingPersistence", 1.8f, 0.1f, 4f,
                "How long they track you",
                "How persistently a machine keeps hunting after losing contact. High values mean a robot that has decided to kill you will follow you across the level and cannot be shaken by breaking line of sight.");

            // ============================= Animals ===========================
            AnimalLogicEnabled = new Opt<bool>(f, Tab.Animals, "48 - Animals", "Enabled", true,
                "Animal behaviour",
                "Gives animals instinct-driven rules rather than human reasoning - flight distances, pack behaviour and territorial aggression. Off, a gorilla plans like a person, which is funnier but much less convincing.");

            // Saved as "Aggression", from 0.1 to 4 with neutral 1.
            AnimalAggression = new Opt<float>(f, Tab.Animals, "48 - Animals", "Aggression", 1f, 0.1f, 4f,
                "How aggressive animals are",
                "How readily animals attack rather than avoid. High values make the zoo and the sewers considerably more dangerous; low values mean most animals simply want to be left alone.");

            // Saved as "FlightDistance", from 0.5 to 20 world units.
            AnimalFlightDistance = new Opt<float>(f, Tab.Animals, "48 - Animals", "FlightDistance", 5f, 0.5f, 20f,
                "How close before they bolt",
                "The distance at which a timid animal runs. Large values mean you cannot get near them at all; small values let you walk right up before they react.");

            // Saved as "PackBonus", with a floor of 1, so company never lowers confidence.
            AnimalPackBonus = new Opt<float>(f, Tab.Animals, "48 - Animals", "PackBonus", 1.4f, 1f, 4f,
                "Confidence in a pack",
                "How much braver animals are with others of their kind nearby. High values mean a single animal flees but three together will come at you, which is exactly how it ought to work.");

            // ============================= Special ===========================
            SpecialAbilityUse = new Opt<bool>(f, Tab.Special, "49 - Special", "AbilityUse", true,
                "NPCs use their special abilities",
                "Lets characters use the same signature abilities the player versions of those characters have. This is a significant difficulty increase, because it means every character class you can play as can also be used against you properly.");

            // Saved as "AbilityChance", a probability.
            SpecialAbilityChance = new Opt<float>(f, Tab.Special, "49 - Special", "AbilityChance", 0.45f, 0f, 1f,
                "How often they use them",
                "How readily they reach for their ability when the situation allows. High values mean every encounter with a distinctive character involves their gimmick; low values keep abilities as an occasional surprise.");

            // Saved as "AbilityCooldown", from 0.5 to 90 seconds.
            SpecialAbilityCooldown = new Opt<float>(f, Tab.Special, "49 - Special", "AbilityCooldown", 9f, 0.5f, 90f,
                "Seconds between ability uses",
                "The minimum gap between uses. Short cooldowns can make certain characters overwhelming, so this exists to keep the more powerful abilities from dominating a fight.");

            // Defaults to true and is saved as "ShopkeeperDefence".
            ShopkeeperDefence = new Opt<bool>(f, Tab.Special, "49 - Special", "ShopkeeperDefence", true,
                "Shopkeepers defend themselves properly",
                "Shopkeepers use cover, call for help and fight competently rather than charging blindly. Robbing a shop becomes a real plan rather than a formality.");

            // Defaults to true and is saved as "BartenderCalms".
            BartenderCalmsFights = new Opt<bool>(f, Tab.Special, "49 - Special", "BartenderCalms", true,
                "Bartenders break up fights",
                "Bartenders intervene in brawls in their establishment instead of watching. Small touch, but it makes bars feel like places with their own social rules rather than arenas.");

            // ============================ Multiplayer ========================
            NetPolicySetting = new Opt<NetPolicy>(f, Tab.Multiplayer, "50 - Multiplayer", "Policy", NetPolicy.ServerAuthoritative,
                "How the mod behaves online",
                "ServerAuthoritative means only the host makes AI decisions and clients receive the results, which is the correct and safe setting and mirrors how Emerald AI's own multiplayer add-on works. StandDownInMultiplayer disables the mod entirely in networked games. RunEverywhere lets every machine decide independently, which will desynchronise and is provided only for testing.");

            // Defaults to true and is saved as "ServerOnlyDecisions".
            ServerOnlyDecisions = new Opt<bool>(f, Tab.Multiplayer, "50 - Multiplayer", "ServerOnlyDecisions", true,
                "Only the host thinks",
                "Every decision this plugin makes is gated behind being the host. This is what keeps two machines from reaching different conclusions about the same character and tearing the session apart. Turn this off only if you genuinely know why you want to.");

            // Defaults to true and is saved as "RespectClientControl".
            RespectClientControl = new Opt<bool>(f, Tab.Multiplayer, "50 - Multiplayer", "RespectClientControl", true,
                "Leave client-owned characters alone",
                "Streets of Rogue sometimes hands authority over a specific character to a client. When that happens this plugin keeps its hands off, because two authorities fighting over one body produces rubber-banding and teleporting.");

            // Saved as "UpdateThrottle", from 0.25 to 4. Values below 1 are described as lowering
            // the amount of synchronised state.
            NetUpdateThrottle = new Opt<float>(f, Tab.Multiplayer, "50 - Multiplayer", "UpdateThrottle", 1f, 0.25f, 4f,
                "Network thinking rate",
                "Scales how often AI decisions are made during networked play specifically. Values below 1 reduce how much state has to be synchronised, which helps on a poor connection at the cost of slightly less responsive characters.");

            // Defaults to true and is saved as "SyncGoalChanges".
            SyncGoalChanges = new Opt<bool>(f, Tab.Multiplayer, "50 - Multiplayer", "SyncGoalChanges", true,
                "Tell clients when a character changes plan",
                "Pushes plan changes to clients so everybody sees the same behaviour. Off, clients see characters move without knowing why, which usually looks like stuttering or teleporting.");

            // ========================== Net safety ==========================
            SkipWhenClientOwns = new Opt<bool>(f, Tab.NetSafety, "51 - Net safety", "SkipClientOwned", true,
                "Skip characters a client controls",
                "A stricter version of the control check above, applied before any work is done at all rather than at the point of acting. Costs nothing and closes a class of desync bug outright.");

            // Defaults to true and is saved as "SkipRemotePlayers".
            SkipRemotePlayers = new Opt<bool>(f, Tab.NetSafety, "51 - Net safety", "SkipRemotePlayers", true,
                "Never touch other players' characters",
                "This plugin never applies AI to a character another human is playing. There is no legitimate reason to change this and doing so will produce input fighting for the other player.");

            // Saved as "ProximityBudget", a distance from 4 to 60.
            NetProximityBudget = new Opt<float>(f, Tab.NetSafety, "51 - Net safety", "ProximityBudget", 18f, 4f, 60f,
                "Distance at which online AI is trimmed",
                "In networked games, characters further than this from any player get reduced thinking. This keeps the host's frame time and the amount of synchronised state under control on large levels with several players spread out.");

            // Defaults to false and is saved as "Conservative".
            ConservativeNetMode = new Opt<bool>(f, Tab.NetSafety, "51 - Net safety", "Conservative", false,
                "Extra-cautious online mode",
                "Disables the most state-heavy systems during networked play - group repositioning, cover switching and item use. Turn this on if you see rubber-banding in multiplayer; it costs some behavioural depth to buy stability.");

            // ============================ Performance ========================
            Performance = new Opt<PerfProfile>(f, Tab.Performance, "52 - Performance", "Profile", PerfProfile.Balanced,
                "Performance profile",
                "How aggressively the plugin cuts its own work as the level gets busy. Off does no trimming and gives every character full attention regardless of cost. Light trims only the worst cases. Balanced is tuned for a typical level. Aggressive keeps the frame rate up on the largest levels by giving distant characters much simpler behaviour.");

            // An int from 4 to 400. For example, with 120 characters at the default 40 per cycle,
            // each would get full treatment once every three cycles if they are taken in turn.
            MaxAgentsPerCycle = new Opt<int>(f, Tab.Performance, "52 - Performance", "MaxAgentsPerCycle", 40, 4, 400,
                "Characters processed per cycle",
                "How many characters get the full treatment in a single thinking cycle. The rest are handled on the next one. This is the primary cost control - lowering it flattens frame spikes on crowded levels, at the cost of characters reacting slightly later.");

            // A fraction from 0.05 to 1. At the default 0.4, off-screen characters get 40% of full
            // thinking.
            OffscreenThrottle = new Opt<float>(f, Tab.Performance, "52 - Performance", "OffscreenThrottle", 0.4f, 0.05f, 1f,
                "Thinking rate off screen",
                "How much thinking characters get while not visible. At 1 they think exactly as hard off screen as on. Low values save a great deal of frame time, with the trade-off that something can happen off screen slightly later than it strictly should.");

            // Saved as "FarThrottle", from 0.05 to 1. At 0.25, a far-away character thinks at a
            // quarter of the full rate.
            FarAgentThrottle = new Opt<float>(f, Tab.Performance, "52 - Performance", "FarThrottle", 0.25f, 0.05f, 1f,
                "Thinking rate far away",
                "The same idea for characters a long way from any player. Very low values are safe here - nobody can tell that somebody three streets away is thinking at a quarter speed.");

            // Saved as "FarDistance", from 6 to 80 world units.
            FarAgentDistance = new Opt<float>(f, Tab.Performance, "52 - Performance", "FarDistance", 24f, 6f, 80f,
                "What counts as far away",
                "The distance beyond which the far-away throttle applies. Lower it to save more frame time; raise it if you notice characters seeming sluggish when you approach them.");

            // Defaults to true and is saved as "SkipDormant".
            SkipDormantAgents = new Opt<bool>(f, Tab.Performance, "52 - Performance", "SkipDormant", true,
                "Skip sleeping characters entirely",
                "Characters the game itself has put to sleep are skipped completely rather than being partially processed. This is free performance with no behavioural cost and there is no good reason to turn it off.");

            // ============================= Budget ============================
            FrameBudgetMs = new Opt<float>(f, Tab.Budget, "53 - Budget", "FrameBudgetMs", 2.2f, 0.2f, 16f,
                "Frame budget in milliseconds",
                "How much time per frame this plugin is allowed to spend before it stops and finishes on the next one. This is a hard ceiling on the frame cost of the AI. Lowering it guarantees smoothness at the cost of slower reactions on very busy levels; raising it lets characters be sharper if you have the headroom.");

            // Saved as "CacheLifetime", an int from 1 to 30 counted in thinking cycles. At 1, a
            // cached result lasts a single cycle.
            CacheLifetimeCycles = new Opt<int>(f, Tab.Budget, "53 - Budget", "CacheLifetime", 3, 1, 30,
                "How long cached results are reused",
                "How many thinking cycles an expensive result - a sight check, a threat score, a route - is reused before being recalculated. Higher values are dramatically cheaper but mean characters act on slightly stale information, which occasionally shows as shooting at where you were rather than where you are.");

            // Saved as "MaxLosPerFrame", an int from 5 to 500. Its default of 60 equals ten
            // characters each using the default 6 per-cycle sight checks.
            MaxLosChecksPerFrame = new Opt<int>(f, Tab.Budget, "53 - Budget", "MaxLosPerFrame", 60, 5, 500,
                "Sight checks per frame across everybody",
                "A global cap on how many line-of-sight raycasts the whole plugin may perform in one frame. Raycasts are the most expensive thing here by a wide margin, so this is the setting to reach for first if a large fight causes stutter.");

            // Saved as "Adaptive", shorter than the field name AdaptiveThrottling.
            AdaptiveThrottling = new Opt<bool>(f, Tab.Budget, "53 - Budget", "Adaptive",   true,
                "Adapt to the frame rate",
                "The plugin watches the actual frame rate and quietly reduces its own workload when the game starts to struggle, then restores it when there is room again. This is what keeps a huge fight from turning into a slideshow without you having to touch anything.");

            // From 20 to 240 frames per second. The default 55 corresponds to a frame time of
            // about 18.2 milliseconds, of which FrameBudgetMs' default of 2.2 is roughly 12%.
            AdaptiveTargetFps = new Opt<float>(f, Tab.Budget, "53 - Budget", "AdaptiveTargetFps", 55f, 20f, 240f,
                "Frame rate to protect",
                "The frame rate the adaptive throttle tries to maintain. Set it to just under whatever your machine comfortably holds. Setting it higher than your monitor can display simply makes the plugin trim work for no visible benefit.");

            // =========================== Diagnostics =========================
            ShowStatusBadge = new Opt<bool>(f, Tab.Diagnostics, "54 - Diagnostics", "StatusBadge", true,
                "Corner badge",
                "A small unobtrusive readout in the corner showing that the mod is running, which profile is active and how many characters it is managing. Turn it off once you are happy everything works.");

            // Defaults to false and is saved as "LiveReadout". Its text describes it as an
            // expanded form of the status badge.
            ShowLiveReadout = new Opt<bool>(f, Tab.Diagnostics, "54 - Diagnostics", "LiveReadout", false,
                "Detailed corner readout",
                "Expands the badge into a live view of what the AI is doing - how many are fighting, hiding, searching or running, and what the per-frame cost is. Genuinely interesting to watch, and the fastest way to understand what the plugin is actually doing.");

            // Defaults to false and is saved as "LogGoalChanges".
            LogGoalChanges = new Opt<bool>(f, Tab.Diagnostics, "54 - Diagnostics", "LogGoalChanges", false,
                "Log every plan change",
                "Writes a line to the console every time any character changes their mind about what to do. Extremely noisy on a busy level and a real performance cost, but the single most useful thing to turn on when behaviour looks wrong.");

            // Defaults to true, unlike the other two log switches here.
            LogPatchResults = new Opt<bool>(f, Tab.Diagnostics, "54 - Diagnostics", "LogPatchResults", true,
                "Log which hooks applied",
                "Reports at startup which of the plugin's hooks into the game attached successfully. Worth leaving on - if the game updates and something stops working, this tells you exactly what broke.");

            // Defaults to false and is saved as "SafeMode".
            SafeMode = new Opt<bool>(f, Tab.Diagnostics, "54 - Diagnostics", "SafeMode", false,
                "Safe mode",
                "Applies only the safest, most conservative hooks and disables everything experimental. If you are chasing a crash or a conflict with another mod, turn this on first - if the problem goes away, it was one of the deeper systems.");

            // ============================= Interface =========================
            GuiHotkey = new Opt<UnityEngine.KeyCode>(f, Tab.Interface, "55 - Interface", "Hotkey", UnityEngine.KeyCode.F6,
                "Panel hotkey",
                "The key that opens and closes the settings panel. F6 is chosen because Streets of Rogue does not bind it to anything. If it clashes with another mod, click the button in the panel and press whatever you would rather use.");

            // Saved as "PanelScale", from 0.5 to 2.5 with neutral 1.
            PanelScale = new Opt<float>(f, Tab.Interface, "55 - Interface", "PanelScale", 1f, 0.5f, 2.5f,
                "Panel size",
                "Scales the whole settings panel. Raise it on a high-resolution display where the text is uncomfortably small; lower it if the panel does not fit on screen at your resolution.");

            // Defaults to true and is saved as "ShowHelp".
            ShowHelpInPanel = new Opt<bool>(f, Tab.Interface, "55 - Interface", "ShowHelp", true,
                "Show explanations in the panel",
                "Prints the plain-English explanation under every setting, exactly as it appears in the config file. Turn it off once you know what everything does and you want a much denser list you can scroll through faster.");

            // Defaults to true and is saved as "PauseWhileOpen".
            PauseGameWhileOpen = new Opt<bool>(f, Tab.Interface, "55 - Interface", "PauseWhileOpen", true,
                "Pause while the panel is open",
                "Freezes the game while you are adjusting settings, so you are not shot while reading a description. Turn it off if you specifically want to watch behaviour change in real time as you drag a slider.");

            // Defaults to true and is saved as "BlockInputWhileOpen".
            BlockGameInputWhileOpen = new Opt<bool>(f, Tab.Interface, "55 - Interface", "BlockInputWhileOpen", true,
                "Block game input while the panel is open",
                "Stops clicks and keypresses meant for the panel from also reaching the game, so you cannot fire your weapon by clicking a checkbox. There is essentially no reason to turn this off.");

            // Runs only after every option in Build has been constructed, so VerboseLogging is
            // already assigned here. It is a one-time assignment made each time Build runs.
            Core.Log.Verbose = VerboseLogging.V;
        }
    }
}
