using System;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>The host's part: the mod loader that adds the plug-in, and one small street level of the game.</summary>
public static class Street
{
    /// <summary>Adds the plug-in's [BepInPlugin] type to a GameObject, as the loader does, so its Awake runs.</summary>
    public static GameObject LoadPlugin()
    {
        Type plugin = Assembly.Load("UngodlyStreetsOfRogueAI").GetTypes()
            .First(t => t.GetCustomAttribute<BepInPlugin>() != null);
        GameObject loader = new GameObject("BepInEx_Manager");
        loader.AddComponent(plugin);
        return loader;
    }

    /// <summary>A player with a pistol, two armed cops, two gang members and a zombie.</summary>
    public static GameController Build()
    {
        GameController gc = new GameObject("GameController").AddComponent<GameController>();
        Agent player = gc.SpawnAgent("Player", 2f, 2f, 1);
        player.inventory.equippedWeapon = Gun();

        Agent cop1 = gc.SpawnAgent("Cop", 10f, 3f), cop2 = gc.SpawnAgent("Cop", 6f, 2.2f);
        Agent gang1 = gc.SpawnAgent("Gangbanger", -3f, 5f), gang2 = gc.SpawnAgent("Gangbanger", -4f, -1f);
        Agent zombie = gc.SpawnAgent("Zombie", 20f, 14f);
        zombie.zombified = true;
        foreach (Agent cop in new[] { cop1, cop2 }) { cop.enforcer = true; cop.inventory.equippedWeapon = Gun(); }
        foreach (Agent g in new[] { gang1, gang2 }) g.inventory.equippedWeapon = new InvItem { invItemName = "BaseballBat", weaponCode = weaponType.WeaponMelee, meleeDamage = 20 };

        cop1.relationships.SetRelationship(player, relStatus.Hostile);
        cop2.relationships.SetRelationship(player, relStatus.Hostile);
        gang1.relationships.SetRelationship(player, relStatus.Enemy);
        gang2.relationships.SetRelationship(player, relStatus.Hate);
        zombie.relationships.SetRelationship(player, relStatus.Hostile);
        Friends(cop1, cop2);
        Friends(gang1, gang2);

        foreach (Agent a in gc.agentList) a.onCamera = (a.tr.position - player.tr.position).magnitude < 12f;
        return gc;
    }

    static InvItem Gun() { return new InvItem { invItemName = "Pistol", weaponCode = weaponType.WeaponProjectile, damage = 5f, cooldown = 0.3f }; }

    static void Friends(Agent a, Agent b)
    {
        a.relationships.SetRelationship(b, relStatus.Friendly);
        b.relationships.SetRelationship(a, relStatus.Friendly);
    }

    /// <summary>Loads a level of this type with the agents already placed.</summary>
    public static void Load(GameController gc, string levelType)
    {
        gc.levelType = levelType;
        gc.loadComplete = true;
        SceneManager.LoadScene(levelType);
    }
}
