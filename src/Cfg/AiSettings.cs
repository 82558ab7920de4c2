namespace UngodlyStreetsOfRogueAI.Cfg
{
    /// <summary>A named difficulty preset; Custom leaves every setting as the player tuned it.</summary>
    public enum SkillProfile
    {
        /// <summary>
        /// Members take implicit values from 0 in declared order, so adding a preset anywhere but
        /// before Custom shifts the numbers of those after it.
        /// </summary>
        Pushover,
        Streetwise,
        Hardened,
        Ruthless,
        Nightmare,
        Custom,
    }

    /// <summary>How far a group pulls together when one of its members is in a fight.</summary>
    public enum GroupResponse
    {
        /// <summary>
        /// Listed from no pull to the widest pull, so the declared order runs from smallest group
        /// to largest.
        /// </summary>
        EveryoneForThemselves,
        NearbyOnly,
        WholeGang,
        WholeFaction,
    }

    /// <summary>Which agents a belief change can move, by who they already hate.</summary>
    public enum AgentScope
    {
        Everyone,
        HostilesOnly,
        NonPlayerOnly,

        /// <summary>Police and gangs only.</summary>
        EnforcersAndGangs,
    }

    /// <summary>Where the mod's behaviour runs in a multiplayer game.</summary>
    public enum NetPolicy
    {
        /// <summary>
        /// Values are implicit, so reordering members changes any stored numeric value.
        /// </summary>
        ServerAuthoritative,
        StandDownInMultiplayer,
        RunEverywhere,
    }

    /// <summary>A performance preset.</summary>
    public enum PerfProfile
    {
        Off,
        Light,

        /// <summary>The default.</summary>
        Balanced,
        Aggressive,
    }

    /// <summary>When an agent makes use of cover.</summary>
    public enum CoverStance
    {
        Ignore,
        UseWhenShot,
        UseWhenOutgunned,
        UseAggressively,
    }

    /// <summary>How a non-player finds a target he cannot see.</summary>
    public enum SearchStyle
    {
        /// <summary>
        /// StockBehaviour is 0, the value a default-initialised field holds.
        /// </summary>
        StockBehaviour,
        LastKnownPosition,
        SpreadOut,
        CutOffExits,
        Adaptive,
    }

    /// <summary>How an agent picks whom to attack.</summary>
    public enum TargetPolicy
    {
        /// <summary>
        /// Closest is 0, so an unset TargetPolicy field reads as Closest.
        /// </summary>
        Closest,
        FirstDetected,
        Random,
        HighestThreat,
        WeakestFirst,
        MostExposed,
        BiggestGrudge,
    }

    /// <summary>An agent's general disposition.</summary>
    public enum Temperament
    {
        Passive,
        Cautious,
        Aggressive,
        Coward,
        Adaptive,
    }
}
