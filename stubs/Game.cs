// Stand-in for the game's own classes (global namespace): the members the plug-in reads, writes or hooks,
// with plain stock results, and the game's frame (GameController.Update) that runs each living agent's AI
// and so calls the hooked methods in the game's own flow. It is not the game.
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Each GameController.Update, once loadComplete is set and the frame has time, clears every
/// agent's just-hit flags and counts down its combat cooldowns, then runs Think for each living
/// agent whose brain is active, which leaves out players made by SpawnAgent. Think calls
/// GoalArbitrate, then refreshes line of sight to each living member of the hate list, which
/// SetRelationship fills with Hostile, Enemy and Hate targets. Without an opponent, it looks only
/// at the first living hated agent in sight: that agent becomes the opponent when AssessBattle is
/// at least AssessFlee, and otherwise inFleeCombat is set. For example, an agent with no allies in
/// combat, at full health and facing a full-health foe, scores 1 × 100 / 100 = 1 against 0.5, so it
/// fights. With an opponent in sight, inCombat set, a projectile weapon and its cooldown run out,
/// Think calls ShootFar, which hits for the weapon's damage and marks the target dead when its
/// health reaches zero.
/// </summary>
public enum relStatus { Neutral, Friendly, Loyal, Friend, Own, Dislike, Hostile, Enemy, Hate }

public enum goalType { None, Investigate, InvestigateBody, InvestigateAgentList, Job, JobPhone, Wander, DPatrolRoute, DRPLockerwork, Patrol, Steal, Tattle }

public enum weaponType { None, WeaponMelee, WeaponProjectile, WeaponThrown }

public class InvItem
{
    public string invItemName;
    public weaponType weaponCode;
    public int meleeDamage;
    public float damage = 10f;
    public float cooldown = 0.5f;
}

public class InvDatabase { public InvItem equippedWeapon; }
public class TileData { public bool solidObject; public int chunkID; }
public class ObjectMultPlayfield { public bool clientHasControl; }
public class TileInfo { public List<int> lightsOffList = new List<int>(); }

public class PlayerControl
{
    public readonly bool[] cantPressGameplayButtons = new bool[8];
    public void SetCantPressGameplayButtons(string reason, int on, int player) { cantPressGameplayButtons[player] = on != 0; }
}

public class MouseCursorSet
{
    public string curCursor = "Crosshair";
    public void SetCursor(string cursorName) { curCursor = cursorName; }
    public void SetCursor(string cursorName, bool force) { curCursor = cursorName; }
}

/// <summary>The game's key bindings: each action has two slots, 1 and 2.</summary>
public static class cInput
{
    static readonly List<string[]> _bindings = new List<string[]>
    {
        new[] { "Up", "W", "UpArrow" }, new[] { "Down", "S", "DownArrow" },
        new[] { "Left", "A", "LeftArrow" }, new[] { "Right", "D", "RightArrow" },
        new[] { "Attack", "Mouse0", "" }, new[] { "Interact", "E", "" },
        new[] { "Inventory", "Tab", "I" }, new[] { "Pause", "Escape", "" },
    };

    public static int Count { get { return _bindings.Count; } }

    public static string GetText(int action, int slot) { return _bindings[action][slot]; }

    /// <summary>The player's rebinding of an action's first slot.</summary>
    public static void ChangeKey(string action, string key)
    {
        foreach (string[] b in _bindings) if (b[0] == action) { b[1] = key; return; }
        _bindings.Add(new[] { action, key, "" });
    }
}

public class PlayfieldObject : MonoBehaviour { public bool onCamera; }

public class Relationship
{
    public Agent agent;                 // the other side of the relationship
    public relStatus relTypeCode;
    public float relHate;
    public bool hasLOS, hasLOS360, blockedFromPathing;
    public Vector3 lastSawPosition;
}

public class Relationships
{
    public Agent agent;
    public List<Agent> hateList = new List<Agent>();
    public List<Agent> alignedLoyalList = new List<Agent>();
    readonly Dictionary<Agent, Relationship> _rels = new Dictionary<Agent, Relationship>();

    public Relationship GetRelationship(Agent other)
    {
        Relationship r;
        return other != null && _rels.TryGetValue(other, out r) ? r : null;
    }

    public relStatus GetRelCode(Agent other)
    {
        Relationship r = GetRelationship(other);
        return r != null ? r.relTypeCode : relStatus.Neutral;
    }

    /// <summary>Sets this agent's relation to another; hostile kinds join the hate list, friendly ones the aligned list.</summary>
    public Relationship SetRelationship(Agent other, relStatus code)
    {
        var r = new Relationship { agent = other, relTypeCode = code };
        _rels[other] = r;
        hateList.Remove(other);
        alignedLoyalList.Remove(other);
        if (code == relStatus.Hostile || code == relStatus.Enemy || code == relStatus.Hate) hateList.Add(other);
        else if (code != relStatus.Neutral && code != relStatus.Dislike) alignedLoyalList.Add(other);
        return r;
    }

    /// <summary>One plus the living aligned allies (those in a fight, when inBattle).</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int GetTeamSize(bool inBattle)
    {
        int n = 1;
        foreach (Agent a in alignedLoyalList)
            if (a && !a.dead && (!inBattle || a.inCombat)) n++;
        return n;
    }

    /// <summary>The stock wish to fight: team size times own health against the other's health.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public float AssessBattle(Agent otherAgent)
    {
        return GetTeamSize(true) * agent.health / Mathf.Max(1f, otherAgent.health);
    }

    /// <summary>The stock wish to flee: grows as own health falls (0.5 at full health).</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public float AssessFlee(Agent otherAgent)
    {
        return 0.5f * agent.healthMax / Mathf.Max(1f, agent.health);
    }
}

public class Movement
{
    public Agent agent;
    public float lastCheckRange;        // the sight range the last check used

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool HasLOSAgent(Agent otherAgent)
    {
        lastCheckRange = agent.LOSRange;
        return (otherAgent.tr.position - agent.tr.position).magnitude <= agent.LOSRange;
    }
}

public class Combat
{
    public Agent agent;
    public float personalCooldown, rapidFireTime, rapidFireTimeAfter;

    /// <summary>A shot at the relationship's agent: it always hits for the weapon's damage.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShootFar(Relationship rel, float dist)
    {
        Agent target = rel.agent;
        agent.shotsFired++;
        rapidFireTimeAfter = 0.2f;
        SetPersonalCooldown();
        target.health -= agent.inventory.equippedWeapon.damage;
        target.hasJustHitByAgent = true;
        target.justHitByAgent = agent;
        if (target.health <= 0f) { target.health = 0f; target.dead = true; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetPersonalCooldown()
    {
        InvItem w = agent.inventory.equippedWeapon;
        personalCooldown = w != null ? w.cooldown : 0.5f;
    }
}

public class BrainUpdate
{
    public Agent agent;
    public bool active = true;

    /// <summary>Drops a fight whose opponent is dead.</summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void GoalArbitrate()
    {
        if (agent.opponent != null && agent.opponent.dead) { agent.SetOpponent(null); agent.inCombat = false; }
    }
}

public class Agent : PlayfieldObject
{
    public int agentID;
    public string agentName;
    public GameObject go;
    public Transform tr;
    public Rigidbody2D rb;
    public Vector2 curPosition;
    public int isPlayer, gang, prisoner, curChunk;
    public bool localPlayer, outOfControl, clientOutOfControl, dead, ghost, underBox, objectAgent;
    public float health = 100f, healthMax = 100f;
    public bool inCombat, inFleeCombat, isBattling, hasOpponent;
    public Agent opponent;
    public bool hasJustHitByAgent;
    public Agent justHitByAgent;
    public bool enforcer, zombified, killerRobot, mechEmpty, mustFlee, wontFlee, gangLeader;
    public bool hasEmployer;
    public Agent employer;
    public List<Agent> gangMembers = new List<Agent>();
    public float LOSRange = 13.44f, LOSCone = 96f, hearingRange = 10f, curAngle;
    public bool notMovedSinceLastAIUpdate;
    public bool crouching, sprinting;
    public int shotsFired;
    public Relationships relationships;
    public Movement movement;
    public Combat combat;
    public BrainUpdate brain;
    public InvDatabase inventory = new InvDatabase();
    public TileData curTileData = new TileData();
    public ObjectMultPlayfield objectMultPlayfield = new ObjectMultPlayfield();

    void Awake()
    {
        go = gameObject;
        tr = transform;
        rb = go.AddComponent<Rigidbody2D>();
        relationships = new Relationships { agent = this };
        movement = new Movement { agent = this };
        combat = new Combat { agent = this };
        brain = new BrainUpdate { agent = this };
    }

    public void SetOpponent(Agent other)
    {
        opponent = other;
        hasOpponent = other != null;
    }
}

public class GameController : MonoBehaviour
{
    public static GameController gameController;

    public string levelType = "Normal";
    public bool loadComplete, multiplayerMode, serverPlayer = true;
    public List<Agent> agentList = new List<Agent>();
    public List<Agent> playerAgentList = new List<Agent>();
    public Agent playerAgent;
    public TileInfo tileInfo = new TileInfo();
    public PlayerControl playerControl = new PlayerControl();
    public MouseCursorSet mouseCursorSet = new MouseCursorSet();

    void Awake() { gameController = this; }

    public void SetCursorVisible(bool visible) { Cursor.visible = visible; }
    public void SetCursorLocked(bool locked) { Cursor.lockState = locked ? CursorLockMode.Confined : CursorLockMode.None; }

    /// <summary>Places a new agent on the level; a player is added to the player list.</summary>
    public Agent SpawnAgent(string agentName, float x, float y, int isPlayer = 0)
    {
        Agent a = new GameObject(agentName).AddComponent<Agent>();
        a.agentName = agentName;
        a.agentID = agentList.Count + 1;
        a.tr.position = new Vector3(x, y, 0f);
        a.curPosition = new Vector2(x, y);
        a.isPlayer = isPlayer;
        agentList.Add(a);
        if (isPlayer > 0)
        {
            a.localPlayer = true;
            a.brain.active = false;
            playerAgentList.Add(a);
            if (playerAgent == null) playerAgent = a;
        }
        return a;
    }

    /// <summary>The game's frame: each living agent with an active brain runs its AI.</summary>
    void Update()
    {
        if (!loadComplete || Time.deltaTime <= 0f) return;
        foreach (Agent a in agentList)
        {
            a.hasJustHitByAgent = false;
            a.justHitByAgent = null;
            a.combat.personalCooldown -= Time.deltaTime;
            a.combat.rapidFireTimeAfter = Mathf.Max(0f, a.combat.rapidFireTimeAfter - Time.deltaTime);
        }
        foreach (Agent a in agentList.ToArray())
            if (a && !a.dead && a.brain.active) Think(a);
    }

    static void Think(Agent a)
    {
        a.brain.GoalArbitrate();
        Relationships rels = a.relationships;
        foreach (Agent other in rels.hateList)
        {
            Relationship rel = rels.GetRelationship(other);
            if (other.dead) { rel.hasLOS = false; continue; }
            rel.hasLOS = a.movement.HasLOSAgent(other);
            if (rel.hasLOS) rel.lastSawPosition = other.tr.position;
        }

        if (a.opponent == null)
        {
            foreach (Agent other in rels.hateList)
            {
                if (other.dead || !rels.GetRelationship(other).hasLOS) continue;
                if (rels.AssessBattle(other) >= rels.AssessFlee(other)) { a.SetOpponent(other); a.inCombat = true; a.inFleeCombat = false; }
                else a.inFleeCombat = true;
                return;
            }
            return;
        }

        InvItem w = a.inventory.equippedWeapon;
        Relationship target = rels.GetRelationship(a.opponent);
        if (!a.inCombat || w == null || w.weaponCode != weaponType.WeaponProjectile || target == null || !target.hasLOS) return;
        if (a.combat.personalCooldown > 0f) return;
        a.combat.ShootFar(target, (a.opponent.tr.position - a.tr.position).magnitude);
    }
}
