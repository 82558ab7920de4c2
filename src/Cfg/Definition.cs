/*
 * Lists the mod's menu categories and the interface each menu option exposes over a BepInEx config
 * entry, so menu code can group, read and write options of any value type through object and
 * double members.
 */
using BepInEx.Configuration;

namespace UngodlyStreetsOfRogueAI.Cfg
{
    /// <summary>A menu category.</summary>
    public enum Tab
    {
        /// <summary>
        /// Tab members have no explicit values, so each takes its position from zero and reordering
        /// them changes their numbers.
        /// </summary>
        General,
        Skill,

        Perception, Hearing, Awareness, Targeting, ThreatModel,

        Behaviour, Temperament, Aggression,

        Combat, Gunplay, Melee, Manoeuvre, Blocking, Dodging, Strafing,

        Cover, Retreat,

        Morale, Flee, GroupTactics, Gangs, Backup, Enforcers,

        Investigation, Search, Suspicion,

        Patrol, Wander, Jobs,

        Property, Crime,

        Theft,

        Loadout, Items, Pickups, Consumables,

        Pathing, Avoidance, Danger, Doors, Reactions,

        Chatter,

        Factions,

        Zombies, Robots, Animals, Special,

        Multiplayer, NetSafety,

        Performance,
        Budget,
        Diagnostics,

        Interface,
    }

    /// <summary>A menu option bound to a config entry.</summary>
    public interface IOpt
    {
        ConfigEntryBase Entry { get; }
        Tab Tab { get; }
        string Section { get; }
        string Key { get; }
        string Label { get; }
        string Help { get; }
        object BoxedValue { get; set; }
        object BoxedDefault { get; }
        /// <summary>
        /// Bounds are doubles whatever the option's value type; HasRange tells a caller whether
        /// they apply.
        /// </summary>
        double Min { get; }
        double Max { get; }
        bool HasRange { get; }
        void Reset();
    }
}
