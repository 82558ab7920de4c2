/*
 * Checks which agents the AI may manage under the scope settings, and when the plug-in may run or
 * take control of an agent in a networked game. Each setting is flipped in turn, and the same
 * agents are re-tested after every change.
 */
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// Who the think cycle and the hooks may touch, and where the plug-in runs in a networked game.
public class ScopeNetTests : Host
{
    [Fact]
    public void ScopeSettingsChooseWhoIsManaged()
    {
        Start();
        Agent player = A(1), cop = A(2), shopkeeper = Gc.SpawnAgent("Shopkeeper", 3f, 3f);
        Agent follower = Gc.SpawnAgent("Goon", 2f, 3f), puppet = Gc.SpawnAgent("Slave", 1f, 3f);
        follower.relationships.SetRelationship(player, relStatus.Loyal);
        // A player-controlled agent that is out of control stays out of scope until
        // AffectMindControlled is on.
        puppet.isPlayer = 2;
        puppet.outOfControl = true;

        Assert.False(AiRuntime.InScope(player));
        Assert.False(AiRuntime.InScope(puppet));
        S.AffectMindControlled.V = true;
        Assert.True(AiRuntime.InScope(puppet));
        Assert.True(AiRuntime.InScope(follower));
        S.AffectPlayerFollowers.V = false;
        Assert.False(AiRuntime.InScope(follower));

        // NonPlayerOnly excludes that agent even while AffectMindControlled is on.
        S.Scope.V = AgentScope.NonPlayerOnly;
        Assert.False(AiRuntime.InScope(puppet));
        Assert.True(AiRuntime.InScope(shopkeeper));
        // Under HostilesOnly the shopkeeper joins only once it is in combat. EnforcersAndGangs
        // drops it again despite the combat, while keeping the cop and A(4).
        S.Scope.V = AgentScope.HostilesOnly;
        Assert.False(AiRuntime.InScope(shopkeeper));
        shopkeeper.inCombat = true;
        Assert.True(AiRuntime.InScope(shopkeeper));
        S.Scope.V = AgentScope.EnforcersAndGangs;
        Assert.False(AiRuntime.InScope(shopkeeper));
        Assert.True(AiRuntime.InScope(cop) && AiRuntime.InScope(A(4)));
        // A dead agent is out of scope even under Everyone.
        shopkeeper.dead = true;
        S.Scope.V = AgentScope.Everyone;
        Assert.False(AiRuntime.InScope(shopkeeper));
    }

    [Fact] // Job 5: MasterEnable off and a multiplayer client stand aside
    public void ClientsAndTheMasterSwitchStandAside()
    {
        Start();
        // A client that is not the server runs no cycles under the default policy, so CycleIndex
        // stays 0.
        Gc.multiplayerMode = true;
        Gc.serverPlayer = false;
        Frames(2);
        Assert.Equal(0, AiRuntime.CycleIndex);
        Assert.False(NetGuard.MayControl(A(2)));

        S.NetPolicySetting.V = NetPolicy.RunEverywhere;
        Assert.True(NetGuard.PluginMayRun() && NetGuard.MayControl(A(2)));
        // Even under RunEverywhere, an agent whose client holds control is off-limits unless the
        // client has lost control of it.
        A(2).objectMultPlayfield.clientHasControl = true;
        Assert.False(NetGuard.MayControl(A(2)));
        A(2).clientOutOfControl = true;
        Assert.True(NetGuard.MayControl(A(2)));

        Gc.serverPlayer = true;
        S.NetPolicySetting.V = NetPolicy.ServerAuthoritative;
        Assert.True(NetGuard.PluginMayRun());
        S.NetPolicySetting.V = NetPolicy.StandDownInMultiplayer;
        Assert.False(NetGuard.PluginMayRun());

        // CycleIndex counts cycles run, so the two frames with the master switch off add nothing,
        // and one frame after turning it back on gives 1.
        Gc.multiplayerMode = false;
        S.MasterEnable.V = false;
        Frames(2);
        Assert.Equal(0, AiRuntime.CycleIndex);
        S.MasterEnable.V = true;
        Frames(1);
        Assert.Equal(1, AiRuntime.CycleIndex);
    }
}
