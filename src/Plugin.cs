/*
 * Entry point that builds the settings file, resolves game references, applies a difficulty preset
 * and installs hooks at startup, then drives the settings panel and the AI runtime from Unity's
 * per-frame callbacks. Awake must finish both the configuration and hook stages for _ready to be
 * set; until then Update and OnGUI do nothing. Each level load drops cached references,
 * per-character state and the open panel, then decides whether the AI stands down for that kind of
 * level. OnDestroy removes the scene subscription and every hook.
 */
using System;
using System.IO;
using BepInEx;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;
using UnityEngine.SceneManagement;

using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Gui;
using UngodlyStreetsOfRogueAI.Patches;
using UngodlyStreetsOfRogueAI.Systems;

namespace UngodlyStreetsOfRogueAI
{
    /// <summary>
    /// BepInEx loads this plugin only inside the game executable named on the next line.
    /// </summary>
    [BepInPlugin(Guid, Name, Version)]
    [BepInProcess("StreetsOfRogue.exe")]
    public class Plugin : BaseUnityPlugin
    {
        public const string Guid    = "com.jalvarix.streetsofrogue.ungodlyai";
        public const string Name    = "Ungodly Streets of Rogue AI";
        public const string Version = "1.0.0";

        public const string Author  = "JalvaRix (MelvaTec)";

        public const string ConfigFileName = "UngodlyStreetsOfRogueAI.cfg";

        private Harmony _harmony;
        /// <summary>
        /// Static so that the static SaveConfig can reach it.
        /// </summary>
        private static ConfigFile _config;
        private bool _ready;
        private bool _suspended;                 // characters keep stock behaviour while true

        /// <summary>
        /// Starts as an out-of-range enum value, so the first Update always sees a change and
        /// applies the selected preset once more after startup.
        /// </summary>
        private SkillProfile _lastProfile = (SkillProfile)(-1);

        private void Awake()
        {
            Log.Bind(Logger);
            Log.Info(Name + " v" + Version + " by " + Author);

            try
            {
                // The second argument makes BepInEx save the file as settings are bound, so a
                // fresh install gets a file of defaults.
                _config = new ConfigFile(Path.Combine(Paths.ConfigPath, ConfigFileName), true);
                S.Build(_config);
                ConfigWindow.BuildIndex();
                Log.Info("Declared " + S.All.Count + " settings across " + Enum.GetValues(typeof(Tab)).Length
                    + " tabs -> " + ConfigFileName);
            }
            catch (Exception e) { Log.Exception("Building the configuration", e); return; }

            // A failure here is only logged and startup carries on, unlike the configuration and
            // hook stages.
            try
            {
                GameRefs.Resolve();
                HotkeyGuard.Check(true);
            }
            catch (Exception e) { Log.Exception("Resolving game references", e); }

            try { ApplyProfile(false); }
            catch (Exception e) { Log.Exception("Applying the initial difficulty preset", e); }

            // Hooks go in last, after settings exist and the preset is applied; if this throws,
            // _ready stays false and the plugin stays inert.
            try
            {
                _harmony = new Harmony(Guid);
                AiPatches.Apply(_harmony);
            }
            catch (Exception e) { Log.Exception("Applying hooks", e); return; }

            SceneManager.sceneLoaded += OnSceneLoaded;
            _ready = true;
            Log.Info("Ready. Press " + S.GuiHotkey.V + " during a run to open the settings panel.");
        }

        private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            // References and per-character state belong to the previous level, so they are dropped
            // before anything reads the new one.
            try
            {
                GameRefs.Invalidate();
                AiRuntime.Clear();
                ConfigWindow.ForceClose();
            }
            catch (Exception e) { Log.Exception("Resetting on level load", e); }

            // Outside the try, so a failed reset still re-evaluates suspension.
            EvaluateSuspension();
        }

        /// <summary>
        /// A missing game controller or any exception leaves the AI active. Only a change of state
        /// is logged, so a run of levels of the same kind stays quiet.
        /// </summary>
        private void EvaluateSuspension()
        {
            bool suspend = false;
            try
            {
                var gc = GameRefs.GC;
                if (gc != null)
                {
                    var lt = gc.levelType;
                    if (S.DisableInTutorial.V && lt == "Tutorial") suspend = true;
                    if (S.DisableInLevelEditor.V && (lt == "LevelEditor" || lt == "Custom")) suspend = true;
                    if (S.DisableInHomeBase.V && lt == "HomeBase") suspend = true;
                }
            }
            catch { }

            if (suspend == _suspended) return;
            _suspended = suspend;
            Log.Info(_suspended ? "Standing down for this level; characters will use stock Streets of Rogue behaviour."
                                : "Active for this level.");
        }

        /// <summary>
        /// Writes one preset's six skill multipliers into the slider settings, each clamped to that
        /// setting's declared range; Custom leaves the sliders as the user set them. Example:
        /// Ruthless sets competence to 1.35, and if that setting's range ended at 1.2, 1.2 would be
        /// stored. Any profile without its own case gets 1 for every multiplier and a 0.12 mistake
        /// chance.
        /// </summary>
        public static void ApplyProfile(bool force)
        {
            SkillProfile p = S.Profile.V;
            if (p == SkillProfile.Custom) return;   // hands control back to the sliders

            float comp, reaction, acc, mem, disc, mistake;
            switch (p)
            {
                case SkillProfile.Pushover:
                    comp = 0.45f; reaction = 0.5f; acc = 0.5f; mem = 0.5f; disc = 0.4f; mistake = 0.35f; break;
                case SkillProfile.Streetwise:
                    comp = 0.75f; reaction = 0.8f; acc = 0.8f; mem = 0.75f; disc = 0.7f; mistake = 0.2f; break;
                case SkillProfile.Ruthless:
                    comp = 1.35f; reaction = 1.35f; acc = 1.3f; mem = 1.3f; disc = 1.3f; mistake = 0.06f; break;
                case SkillProfile.Nightmare:
                    comp = 1.7f; reaction = 1.7f; acc = 1.6f; mem = 1.6f; disc = 1.6f; mistake = 0.02f; break;
                default:
                    comp = 1f; reaction = 1f; acc = 1f; mem = 1f; disc = 1f; mistake = 0.12f; break;
            }

            S.SkillCompetence.V    = Clamp(S.SkillCompetence, comp);
            S.SkillReactionSpeed.V = Clamp(S.SkillReactionSpeed, reaction);
            S.SkillAccuracy.V      = Clamp(S.SkillAccuracy, acc);
            S.SkillMemory.V        = Clamp(S.SkillMemory, mem);
            S.SkillDiscipline.V    = Clamp(S.SkillDiscipline, disc);
            S.SkillMistakeChance.V = Clamp(S.SkillMistakeChance, mistake);
        }

        /// <summary>
        /// A setting without a declared range passes the value through unchanged.
        /// </summary>
        private static float Clamp(Opt<float> o, float v)
        {
            return o.HasRange ? Mathf.Clamp(v, (float)o.Min, (float)o.Max) : v;
        }

        private void Update()
        {
            if (!_ready) return;

            try
            {
                // Sampled before HandleKeyCapture runs, so a frame that ends a key capture still
                // counts as capturing and the same press cannot also toggle the panel.
                bool capturing = ConfigWindow.IsCapturingKey;
                ConfigWindow.HandleKeyCapture();
                if (!capturing
                    && Input.GetKeyDown(S.GuiHotkey.V)
                    && !HotkeyGuard.AnotherPanelIsOpen())
                {
                    ConfigWindow.Toggle();
                }
            }
            catch { }

            try { ConfigWindow.Tick(); } catch { }

            try
            {
                // Comparing with the last seen profile applies a preset once per change, so
                // sliders can be edited afterwards without being overwritten while the profile
                // stays the same.
                if (S.Profile.V != _lastProfile) { _lastProfile = S.Profile.V; ApplyProfile(true); }
            }
            catch { }

            // Refreshed every frame, so toggling verbose logging takes effect at once.
            try { Log.Verbose = S.VerboseLogging.V; } catch { }

            // The panel, preset and logging handling above still run while suspended; only the AI
            // tick is skipped.
            if (_suspended) return;

            try { AiRuntime.Tick(); }
            catch (Exception e) { Log.Exception("AI runtime tick", e); }
        }

        /// <summary>
        /// If the configuration was never created, nothing is written to disk.
        /// </summary>
        public static void SaveConfig()
        {
            try
            {
                if (_config != null) _config.Save();
                Log.Info("Configuration saved to " + ConfigFileName + ".");
            }
            catch (Exception e) { Log.Exception("Saving the configuration", e); }
        }

        private void OnGUI()
        {
            if (!_ready) return;
            // Drawing errors are reported only with verbose logging, since OnGUI can run several
            // times per frame and a persistent error would flood the log.
            try { ConfigWindow.Draw(); }
            catch (Exception e) { if (S.VerboseLogging.V) Log.Exception("Drawing the panel", e); }
        }

        private void OnDestroy()
        {
            try
            {
                // Order: unsubscribe, close the panel and release the cursor, drop AI state, then
                // remove every hook this Harmony instance installed.
                SceneManager.sceneLoaded -= OnSceneLoaded;
                ConfigWindow.ForceClose();
                CursorBridge.ForceRelease();
                AiRuntime.Clear();
                HotkeyGuard.Reset();
                if (_harmony != null) _harmony.UnpatchSelf();
            }
            catch (Exception e) { Log.Exception("Shutting down", e); }
        }
    }
}
