using System;
using System.IO;
using BepInEx;
using UnityEngine;
using UngodlyStreetsOfRogueAI;
using Xunit;

// The code under test keeps its state in statics, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the loader and the game for a test: a config folder of its own, the plug-in, frames.</summary>
public abstract class Host : IDisposable
{
    static readonly TextWriter Console0 = Console.Out;
    protected readonly string Dir = Path.Combine(Path.GetTempPath(), "plugin-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter Log = new StringWriter();
    protected GameObject Loader;
    protected GameController Gc;

    protected Host()
    {
        Engine.Reset();
        Frames(1, 3.1f);    // past the longest think-cycle wait a previous test left behind
        Paths.ConfigPath = Dir;
        Console.SetOut(Log);
    }

    protected string CfgPath { get { return Path.Combine(Dir, Plugin.ConfigFileName); } }

    /// <summary>Adds the plug-in as the loader does, then builds and loads the example's street.</summary>
    protected void Start(bool street = true)
    {
        Loader = new GameObject("BepInEx_Manager");
        Loader.AddComponent<Plugin>();
        if (!street) return;
        Gc = Street.Build();
        Street.Load(Gc, "Normal");
    }

    /// <summary>An empty level of the game, loaded as a normal level.</summary>
    protected GameController NewLevel()
    {
        Gc = new GameObject("GameController").AddComponent<GameController>();
        Street.Load(Gc, "Normal");
        return Gc;
    }

    protected void Stop() { UnityEngine.Object.Destroy(Loader); }

    protected static void Frames(int n, float dt = 1f / 60f) { for (int i = 0; i < n; i++) Engine.Frame(dt); }

    protected Agent A(int id) { return Gc.agentList[id - 1]; }

    public virtual void Dispose()
    {
        Engine.Reset();
        Console.SetOut(Console0);
        try { Directory.Delete(Dir, true); } catch (IOException) { }
    }
}
