/*
 * Four agent behaviour states, from non-combat to fleeing.
 */
namespace UngodlyStreetsOfRogueAI.Systems
{
    public enum BehaviourState
    {
        NonCombat,
        Cautious,
        Aggressive,
        Fleeing,
    }
}
