/*
 * Draws the settings panel with Unity's immediate-mode GUI, and a small status badge in the
 * top-right corner while the panel is closed. Open, Close and ForceClose keep IsOpen and
 * IsCapturingKey in step with the CursorBridge acquire and release calls, and Tick keeps the
 * cursor free while the panel is open. Each call of Draw applies the panel scale and hands
 * GUI.Window to DrawWindow, which stacks the header, the status block, the tab bar, a scrolling
 * list of option rows and the footer. Option rows come from S.All, grouped by tab in _byTab, and
 * each row edits its option through BoxedValue. Rebinding the hotkey has two halves: DrawOption
 * sets IsCapturingKey, and HandleKeyCapture reads the next key press and writes it to S.GuiHotkey.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;
using UngodlyStreetsOfRogueAI.Patches;
using UngodlyStreetsOfRogueAI.Systems;

namespace UngodlyStreetsOfRogueAI.Gui
{
    /// <summary>
    /// Ungodly settings panel: a scaled IMGUI window with a header bar, a live status
    /// readout, a grouped tab bar, two-line option rows, and a small badge shown while
    /// the panel is closed.
    /// </summary>
    public static class ConfigWindow
    {
        /// <summary>
        /// Fixed id passed to GUI.Window. IMGUI uses it to match this window from one call to the
        /// next, so it has to stay the same on every call and differ from the ids of other windows.
        /// </summary>
        const int WIN_ID = 1403092481;

        /// <summary>
        /// Only Open, Close and ForceClose set this. DrawBadge checks it and stays hidden while the
        /// panel is up.
        /// </summary>
        public static bool IsOpen { get; private set; }
        /// <summary>
        /// Set when a key-binding button in DrawOption is clicked. It is cleared by Esc, by an
        /// accepted key in HandleKeyCapture, by clicking the prompt button, or by closing the
        /// panel.
        /// </summary>
        public static bool IsCapturingKey { get; private set; }

        /// <summary>
        /// Window rectangle in scaled GUI units, not screen pixels. Draw clamps it to the screen on
        /// each call and stores back the rectangle that GUI.Window returns after a drag.
        /// </summary>
        static Rect _rect = new Rect(50, 40, 1180, 840);
        /// <summary>
        /// Scroll position of the option list. It is reset to zero whenever the group, the tab or
        /// the search text changes, so a new list starts at its top.
        /// </summary>
        static Vector2 _scroll;
        /// <summary>
        /// The selected tab. A search does not change it, so clearing the search returns to the
        /// same tab, and Reset Tab always acts on it.
        /// </summary>
        static Tab _tab = Tab.General;
        /// <summary>
        /// Index into _groups. SyncGroupToTab derives it from _tab, and DrawTabBar clamps it before
        /// use.
        /// </summary>
        static int _group;
        /// <summary>
        /// Header Status toggle. It lives only in this class and is not a saved setting.
        /// </summary>
        static bool _showStatus = true;
        /// <summary>
        /// When this is non-empty, DrawOptions lists matching options from every tab and no group
        /// or tab button is drawn as selected.
        /// </summary>
        static string _search = "";
        /// <summary>
        /// Starts at -1, which no clamped scale can equal, so the first Draw always rebuilds the
        /// skin styles.
        /// </summary>
        static float _lastScale = -1f;

        /// <summary>
        /// Every value of Tab. It is only used for the tab count shown beside the search field.
        /// </summary>
        static readonly Tab[] _allTabs = (Tab[])Enum.GetValues(typeof(Tab));

        /// <summary>
        /// Grouping of the tabs for display only - each entry still maps to exactly
        /// one Cfg.Tab.
        /// </summary>
        sealed class TabGroup
        {
            /// <summary>
            /// Text drawn on the group button.
            /// </summary>
            internal readonly string Name;
            /// <summary>
            /// Tabs in button order. Clicking the group selects Tabs[0], so every group needs at
            /// least one tab.
            /// </summary>
            internal readonly Tab[] Tabs;
            internal TabGroup(string name, params Tab[] tabs) { Name = name; Tabs = tabs; }
        }

        /// <summary>
        /// Button order of the group row. DrawTabBar draws six per row, so these eleven groups make
        /// a row of six and a row of five. SyncGroupToTab picks the first group that lists a tab.
        /// </summary>
        static readonly TabGroup[] _groups = new[]
        {
            new TabGroup("Core",     Tab.General, Tab.Skill, Tab.Diagnostics, Tab.Interface),
            new TabGroup("Senses",   Tab.Perception, Tab.Hearing, Tab.Awareness, Tab.Suspicion, Tab.Reactions),
            new TabGroup("Targeting",Tab.Targeting, Tab.ThreatModel, Tab.Factions),
            new TabGroup("Mind",     Tab.Behaviour, Tab.Temperament, Tab.Aggression, Tab.Morale, Tab.Flee, Tab.Retreat),
            new TabGroup("Combat",   Tab.Combat, Tab.Gunplay, Tab.Melee, Tab.Manoeuvre, Tab.Blocking, Tab.Dodging, Tab.Strafing, Tab.Cover),
            new TabGroup("Groups",   Tab.GroupTactics, Tab.Gangs, Tab.Backup, Tab.Enforcers),
            new TabGroup("Routine",  Tab.Investigation, Tab.Search, Tab.Patrol, Tab.Wander, Tab.Jobs, Tab.Property, Tab.Crime, Tab.Theft),
            new TabGroup("Gear",     Tab.Loadout, Tab.Items, Tab.Pickups, Tab.Consumables),
            new TabGroup("Movement", Tab.Pathing, Tab.Avoidance, Tab.Danger, Tab.Doors),
            new TabGroup("Cast",     Tab.Chatter, Tab.Zombies, Tab.Robots, Tab.Animals, Tab.Special),
            new TabGroup("System",   Tab.Multiplayer, Tab.NetSafety, Tab.Performance, Tab.Budget),
        };

        /// <summary>
        /// Options of each tab, kept in S.All order. BuildIndex fills it. A tab with no options has
        /// no entry.
        /// </summary>
        static readonly Dictionary<Tab, List<IOpt>> _byTab = new Dictionary<Tab, List<IOpt>>();

        /// <summary>
        /// Text typed into a number field, with the value it gave. The field shows this text for as
        /// long as the slider still gives that value, so a part-typed number such as "0." or a
        /// first digit below the minimum is not rewritten before the rest is typed.
        /// </summary>
        static readonly Dictionary<IOpt, KeyValuePair<string, object>> _typed = new Dictionary<IOpt, KeyValuePair<string, object>>();

        /// <summary>
        /// Returns the text the user typed for this option, but only while the value stored with
        /// that text still equals the current value. Otherwise it returns the formatted value. For
        /// example, typing "-" in a float field fails to parse, so ("-", slider value) is stored
        /// and "-" stays on screen. Dragging the slider to 0.5 makes the values differ, and the
        /// field switches to "0.5".
        /// </summary>
        static string TypedText(IOpt o, object value, string formatted)
        {
            KeyValuePair<string, object> t;
            // Equals compares boxed values, so a boxed float only matches a float and a boxed int
            // only matches an int. DrawOption stores the same type that it passes in here.
            return _typed.TryGetValue(o, out t) && t.Value.Equals(value) ? t.Key : formatted;
        }

        /// <summary>
        /// Finds the first group that contains _tab and stops there. If no group lists the tab,
        /// _group keeps its old value.
        /// </summary>
        static void SyncGroupToTab()
        {
            for (int g = 0; g < _groups.Length; g++)
                for (int t = 0; t < _groups[g].Tabs.Length; t++)
                    if (_groups[g].Tabs[t] == _tab) { _group = g; return; }
        }

        /// <summary>
        /// Rebuilds the per-tab lists from S.All. It clears them first, so calling it again does
        /// not duplicate rows. Open calls it only while the index is still empty.
        /// </summary>
        public static void BuildIndex()
        {
            _byTab.Clear();
            for (int i = 0; i < S.All.Count; i++)
            {
                var o = S.All[i];
                List<IOpt> list;
                // A list is created for a tab the first time one of its options is seen, so tabs
                // without options never get an entry.
                if (!_byTab.TryGetValue(o.Tab, out list)) { list = new List<IOpt>(); _byTab[o.Tab] = list; }
                list.Add(o);
            }
        }

        /// <summary>
        /// Goes through Open and Close, so the same guards apply.
        /// </summary>
        public static void Toggle() { if (IsOpen) Close(); else Open(); }

        /// <summary>
        /// Does nothing if the panel is already open, or if HotkeyGuard reports that another panel
        /// is open. In that second case it only writes a log line. Otherwise it opens the panel,
        /// drops part-typed number text, builds the index if needed, aligns the group with the
        /// remembered tab and takes the cursor.
        /// </summary>
        public static void Open()
        {
            if (IsOpen) return;

            // This check runs before any state changes, so a refused open leaves the cursor and
            // IsOpen untouched.
            if (HotkeyGuard.AnotherPanelIsOpen())
            {
                Core.Log.Info("Another Ungodly panel is already open, so this one stayed closed.");
                return;
            }

            IsOpen = true;
            // Any text left over from the last session would otherwise show in place of a value
            // that has since changed back to the stored value.
            _typed.Clear();
            if (_byTab.Count == 0) BuildIndex();
            SyncGroupToTab();
            CursorBridge.Acquire();
        }

        /// <summary>
        /// The guard makes each Release follow an Acquire from Open.
        /// </summary>
        public static void Close()
        {
            if (!IsOpen) return;
            IsOpen = false;
            // Capture is cleared with the panel, so HandleKeyCapture stops rebinding once the
            // panel is shut.
            IsCapturingKey = false;
            CursorBridge.Release();
        }

        /// <summary>Called when the scene changes so the cursor is never left forced.</summary>
        public static void ForceClose()
        {
            // Unlike Close, there is no IsOpen guard and it calls ForceRelease rather than
            // Release, so it runs even if the panel was never opened.
            IsOpen = false;
            IsCapturingKey = false;
            CursorBridge.ForceRelease();
        }

        /// <summary>
        /// Polls Input.GetKeyDown, so it only catches keys pressed on the frame it runs. Esc is
        /// checked before the scan, so Esc cancels and can never become the hotkey. The scan skips
        /// None, Mouse0 to Mouse6 and every value from JoystickButton0 upward. The first pressed
        /// key in enum order becomes S.GuiHotkey, whichever KeyCode row started the capture.
        /// </summary>
        public static void HandleKeyCapture()
        {
            if (!IsCapturingKey) return;
            if (Input.GetKeyDown(KeyCode.Escape)) { IsCapturingKey = false; return; }
            foreach (KeyCode k in Enum.GetValues(typeof(KeyCode)))
            {
                if (k == KeyCode.None) continue;
                if (k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6) continue;
                if (k >= KeyCode.JoystickButton0) continue;
                if (Input.GetKeyDown(k))
                {
                    S.GuiHotkey.V = k;
                    IsCapturingKey = false;
                    Log.Info($"Panel hotkey rebound to {k}.");
                    // Reruns the hotkey conflict check for the new binding. The Diagnostics
                    // re-check button passes true here instead.
                    HotkeyGuard.Check(false);
                    break;
                }
            }
        }

        /// <summary>
        /// Hold the cursor free while the panel is open. Called every Update rather than on state
        /// change, because cInput and the game's own menu management are constantly fighting over it.
        /// </summary>
        public static void Tick()
        {
            // Does nothing while closed, so CursorBridge is only driven while the panel holds the
            // cursor.
            if (IsOpen) CursorBridge.Tick();
        }

        // --- drawing ---------------------------------------------------------
        public static void Draw()
        {
            // The badge is drawn if either badge setting is on. DrawBadge returns at once while
            // the panel is open, and it runs before the scaling matrix is set, so it stays in real
            // pixels.
            if (S.ShowStatusBadge.V || S.ShowLiveReadout.V) DrawBadge();
            if (!IsOpen) return;

            // The setting is clamped before use, so 3.0 is drawn at 2.5 and 0.2 at 0.5.
            float sc = Mathf.Clamp(S.PanelScale.V, 0.5f, 2.5f);
            // Styles are rebuilt only when the scale moves by more than 0.001, not on every call.
            if (Mathf.Abs(sc - _lastScale) > 0.001f) { _lastScale = sc; Skin.InvalidateStyles(); }

            // The caller's skin and matrix are saved here and restored after GUI.Window, so other
            // IMGUI code drawn later is not scaled or restyled.
            var prev = GUI.skin;
            var prevMat = GUI.matrix;
            GUI.skin = Skin.Get();
            // Scale the whole window so it is usable on 4K / HiDPI. GUI.matrix scales
            // rendering, so the window coordinates are divided back into real pixels.
            GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(sc, sc, 1f));

            // Screen size in scaled units. A 3840x2160 screen at 2.0 gives 1920x1080, and the
            // 1180x840 window fits. A 1920x1080 screen at 2.5 gives 768x432, so the window shrinks
            // to 758x422.
            float sw = Screen.width / sc, sh = Screen.height / sc;
            _rect.width = Mathf.Min(_rect.width, sw - 10);
            _rect.height = Mathf.Min(_rect.height, sh - 10);
            // Keeps at least 80 units of the window on screen horizontally. The left edge can go
            // as far as -width+80 and no further right than sw-80. The y clamp keeps the top strip
            // between 0 and sh-40, so the drag area stays reachable.
            _rect.x = Mathf.Clamp(_rect.x, -_rect.width + 80, sw - 80);
            _rect.y = Mathf.Clamp(_rect.y, 0, sh - 40);

            // GUI.Window returns the rectangle after any drag handled in DrawWindow, and it is
            // stored back so the move persists.
            _rect = GUI.Window(WIN_ID, _rect, DrawWindow, "UNGODLY STREETS OF ROGUE AI  v" + Plugin.Version);
            GUI.matrix = prevMat;
            GUI.skin = prev;
        }

        /// <summary>
        /// Callback for GUI.Window, laid out top to bottom. The scroll view takes whatever height
        /// is left between the tab bar and the footer.
        /// </summary>
        static void DrawWindow(int id)
        {
            GUILayout.Space(2);
            DrawHeaderBar();
            GUILayout.Space(4);
            if (_showStatus) { DrawStatus(); GUILayout.Space(4); }
            DrawTabBar();
            GUILayout.Space(4);

            // The vertical scrollbar is always shown and the horizontal one never, so the row
            // width does not jump when the list gets longer than the view.
            _scroll = GUILayout.BeginScrollView(_scroll, false, true, GUILayout.ExpandHeight(true));
            DrawOptions();
            GUILayout.EndScrollView();

            GUILayout.Space(4);
            DrawFooter();
            // Only the top 20 units drag the window. It is called after all controls, so their
            // clicks are handled first.
            GUI.DragWindow(new Rect(0, 0, _rect.width, 20));
        }

        /// <summary>
        /// One row: the master switch, one button per difficulty profile, then the Status and Help
        /// toggles pushed to the right.
        /// </summary>
        static void DrawHeaderBar()
        {
            GUILayout.BeginHorizontal();
            bool on = S.MasterEnable.V;
            // GUI.color tints every following control, so it is set back to white straight after.
            // The same pattern is used throughout this class.
            GUI.color = on ? Skin.Good : Skin.Bad;
            if (GUILayout.Button(on ? "AI: ON" : "AI: OFF", GUILayout.Width(90))) S.MasterEnable.V = !on;
            GUI.color = Color.white;

            GUILayout.Space(6);
            GUILayout.Label("Difficulty", Skin.Mono, GUILayout.Width(58));
            // Buttons map by position: index i is drawn from the i-th enum name and written back
            // as (SkillProfile)i. This matches only while SkillProfile values run 0, 1, 2 and so
            // on in declaration order.
            var profs = Enum.GetNames(typeof(SkillProfile));
            int cur = (int)S.Profile.V;
            for (int i = 0; i < profs.Length; i++)
            {
                bool sel = i == cur;
                if (GUILayout.Button(profs[i], sel ? Skin.TabOn : Skin.Tab, GUILayout.Width(78)))
                    S.Profile.V = (SkillProfile)i;
            }

            GUILayout.FlexibleSpace();
            _showStatus = GUILayout.Toggle(_showStatus, "Status", GUILayout.Width(66));
            // Unlike the Status toggle, this writes straight to a saved setting, which DrawOption
            // reads to show or hide help text.
            S.ShowHelpInPanel.V = GUILayout.Toggle(S.ShowHelpInPanel.V, "Help", GUILayout.Width(56));
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Boxed block: a headline row, then labelled rows of counters read from the AI systems on
        /// every draw.
        /// </summary>
        static void DrawStatus()
        {
            GUILayout.BeginVertical("box");

            // Headline: whether anything is actually being driven right now.
            GUILayout.BeginHorizontal();
            // Three cases. Master off shows DISABLED in Bad colour. Master on with at least one
            // managed NPC shows ACTIVE in Good colour. Master on with none managed shows IDLE in
            // Warn colour.
            bool live = S.MasterEnable.V && AiRuntime.ManagedCount > 0;
            GUI.color = live ? Skin.Good : (S.MasterEnable.V ? Skin.Warn : Skin.Bad);
            GUILayout.Label(!S.MasterEnable.V ? "DISABLED" : (live ? "ACTIVE" : "IDLE"), Skin.StatusHead);
            GUI.color = Color.white;
            GUILayout.Space(10);
            Stat("managed", AiRuntime.ManagedCount, Skin.TextBright);
            Stat("scope", S.Scope.V.ToString());
            Stat("cycle", AiRuntime.LastBatchMs.ToString("0.00") + " ms");
            Stat("refreshed", AiRuntime.RefreshedThisCycle);
            // The patch counter turns Bad as soon as one patch has failed.
            Stat("patches", AiPatches.Applied + " ok / " + AiPatches.Failed + " failed", AiPatches.Failed > 0 ? Skin.Bad : Skin.TextDim);
            GUILayout.FlexibleSpace();
            GUI.color = Skin.Accent;
            GUILayout.Label("[" + S.GuiHotkey.V + "]", Skin.Mono);
            GUI.color = Color.white;
            GUILayout.EndHorizontal();

            StatusRule();

            // Each row passes its counters as a lambda, which StatusRow calls between the row
            // label and the trailing flexible space.
            StatusRow("behaviour", () =>
            {
                Stat("calm", AiRuntime.CountInState(BehaviourState.NonCombat), Skin.TextDim);
                Stat("cautious", AiRuntime.CountInState(BehaviourState.Cautious), Skin.Warn);
                Stat("aggressive", AiRuntime.CountInState(BehaviourState.Aggressive), Skin.Bad);
                Stat("fleeing", AiRuntime.CountInState(BehaviourState.Fleeing), Skin.TextDim);
                Stat("goals held", BehaviourSystem.GoalChangesBlocked);
            });
            StatusRow("senses", () =>
            {
                Stat("suspicious", AwarenessSystem.SuspiciousCount, Skin.Warn);
                Stat("alerted", AwarenessSystem.AlertedCount, Skin.Bad);
                Stat("shouts", AwarenessSystem.AlertsBroadcast);
                Stat("sight edits", PerceptionSystem.SightModifications);
                Stat("hearing edits", PerceptionSystem.HearingModifications);
                Stat("startled", ReactionSystem.StartlesTriggered);
            });
            StatusRow("targeting", () =>
            {
                Stat("chosen", TargetingSystem.TargetsChosen, Skin.TextBright);
                Stat("switched", TargetingSystem.SwitchesMade);
                Stat("switch held", TargetingSystem.SwitchesRefused);
                Stat("policy", S.TargetPolicySetting.V.ToString());
                Stat("outnumbered", ThreatModel.OutnumberedCount, Skin.Warn);
            });
            StatusRow("resolve", () =>
            {
                Stat("broken", MoraleSystem.BrokenCount, Skin.Bad);
                Stat("steadied", MoraleSystem.SteadiedByLeader, Skin.Good);
                Stat("battle nudges", BehaviourSystem.BattleScoresAdjusted);
                Stat("flee nudges", BehaviourSystem.FleeScoresAdjusted);
            });
            StatusRow("cast", () =>
            {
                // Counts are indexed by Temperament position. The loop stops at the shorter of the
                // names and the counts, and skips zeros, so only temperaments in use are listed.
                // For example, a count of 3 at index 1 shows the second enum name followed by 3.
                var cnt = TemperamentSystem.TemperamentCounts;
                var names = Enum.GetNames(typeof(Temperament));
                for (int i = 0; i < names.Length && i < cnt.Length; i++)
                    if (cnt[i] != 0) { GUI.color = Skin.Accent; GUILayout.Label(names[i] + " " + cnt[i], Skin.Mono); GUI.color = Color.white; }
                Stat("zombies", SpeciesSystem.ZombiesManaged);
                Stat("robots", SpeciesSystem.RobotsManaged);
                Stat("animals", SpeciesSystem.AnimalsManaged);
            });
            StatusRow("cost", () =>
            {
                Stat("frame", Budget.SmoothedFrameMs.ToString("0.0") + " ms");
                // Scale is shown as a percentage and turns Warn below 0.6. For example, 0.55 is
                // shown as "55%" in Warn colour, and 0.8 as "80%" in Good colour.
                Stat("budget", (Budget.Scale * 100).ToString("0") + "%", Budget.Scale < 0.6f ? Skin.Warn : Skin.Good);
                Stat("los/frame", Budget.LosChecksThisFrame);
                Stat("states", AiRuntime.StatesLive + " live / " + AiRuntime.StatesPooled + " pooled");
                Stat("rel cache", FactionSystem.CacheHits + " hit / " + FactionSystem.CacheMisses + " miss");
            });
            StatusRow("network", () =>
            {
                // The authority line is drawn only in a networked session. The two skip counters
                // are drawn in both cases.
                bool net = NetGuard.InNetworkedGame;
                GUI.color = net ? Skin.Warn : Skin.TextDim;
                GUILayout.Label(net ? "networked session" : "single player", Skin.Mono);
                GUI.color = Color.white;
                if (net)
                {
                    GUI.color = NetGuard.IsAuthority ? Skin.Good : Skin.Warn;
                    GUILayout.Label(NetGuard.IsAuthority ? "host (authority)" : "client (deferring)", Skin.Mono);
                    GUI.color = Color.white;
                }

                Stat("not ours", AiRuntime.SkippedNotOurs);
                Stat("out of scope", AiRuntime.SkippedOutOfScope);
            });

            GUILayout.EndVertical();
        }

        /// <summary>One labelled row of counters.</summary>
        static void StatusRow(string label, System.Action body)
        {
            GUILayout.BeginHorizontal();
            GUI.color = Skin.Accent;
            GUILayout.Label(label, Skin.StatusLabel, GUILayout.Width(92));
            GUI.color = Color.white;
            body();
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// Overload that draws the value in TextBright.
        /// </summary>
        static void Stat(string name, object value) { Stat(name, value, Skin.TextBright); }

        /// <summary>
        /// Name in TextDim, value in the given colour, then 10 units of space before the next pair.
        /// </summary>
        static void Stat(string name, object value, Color colour)
        {
            GUI.color = Skin.TextDim;
            GUILayout.Label(name, Skin.Mono);
            GUI.color = colour;
            GUILayout.Label(value.ToString(), Skin.StatusValue);
            GUI.color = Color.white;
            GUILayout.Space(10);
        }

        /// <summary>
        /// A one-pixel line across the full width, filled with the row texture and padded by 2
        /// units above and below.
        /// </summary>
        static void StatusRule()
        {
            GUILayout.Space(2);
            Skin.Fill(GUILayoutUtility.GetRect(1, 1, GUILayout.ExpandWidth(true)), Skin.RowAltTex);
            GUILayout.Space(2);
        }

        /// <summary>
        /// Three parts: the group buttons six per row, the tab buttons of the selected group, and
        /// the search field with a settings count.
        /// </summary>
        static void DrawTabBar()
        {
            // Group row.
            for (int g = 0; g < _groups.Length; g += 6)
            {
                GUILayout.BeginHorizontal();
                for (int i = g; i < Mathf.Min(g + 6, _groups.Length); i++)
                {
                    // No group is drawn as selected while a search is active, because the list
                    // below is not one group.
                    bool selG = i == _group && string.IsNullOrEmpty(_search);
                    if (GUILayout.Button(_groups[i].Name, selG ? Skin.GroupOn : Skin.Group, GUILayout.Height(26)))
                    {
                        _group = i;
                        // Clicking a group selects its first tab and leaves search mode, so the
                        // list switches to that tab.
                        _tab = _groups[i].Tabs[0];
                        _search = "";
                        _scroll = Vector2.zero;
                    }
                }
                GUILayout.EndHorizontal();
            }
            GUILayout.Space(3);

            // Tab row for the selected group.
            var tabs = _groups[Mathf.Clamp(_group, 0, _groups.Length - 1)].Tabs;
            GUILayout.BeginHorizontal();
            for (int i = 0; i < tabs.Length; i++)
            {
                bool sel = tabs[i] == _tab && string.IsNullOrEmpty(_search);
                if (GUILayout.Button(TabName(tabs[i]), sel ? Skin.TabOn : Skin.Tab, GUILayout.Height(24)))
                {
                    _tab = tabs[i];
                    _search = "";
                    _scroll = Vector2.zero;
                }
            }
            GUILayout.EndHorizontal();

            GUILayout.Space(4);
            GUILayout.BeginHorizontal();
            GUILayout.Label("Search", Skin.Mono, GUILayout.Width(52));
            // The ?? "" gives TextField a non-null string if _search is ever null.
            var search = GUILayout.TextField(_search ?? "", GUILayout.Width(320), GUILayout.Height(22));
            // The scroll resets only when the text actually changed, not on every call.
            if (search != _search) { _search = search; _scroll = Vector2.zero; }
            if (!string.IsNullOrEmpty(_search) && GUILayout.Button("Clear", GUILayout.Width(64), GUILayout.Height(22)))
            { _search = ""; SyncGroupToTab(); }
            GUILayout.FlexibleSpace();
            GUI.color = Skin.TextDim;
            GUILayout.Label(S.All.Count + " settings across " + _allTabs.Length + " tabs", Skin.Mono);
            GUI.color = Color.white;
            GUILayout.EndHorizontal();
        }

        /// <summary>
        /// In search mode it does a case-insensitive substring match of the search text against the
        /// Label, Key and Help of every option, in S.All order. It builds a new list on each call.
        /// Otherwise it lists the selected tab, and returns before drawing any heading if that tab
        /// has no options, so such a tab shows an empty page, Diagnostics included.
        /// </summary>
        static void DrawOptions()
        {
            List<IOpt> opts;

            if (!string.IsNullOrEmpty(_search))
            {
                opts = new List<IOpt>();
                // Both sides are lowercased with the invariant culture, so "Flee" matches "flee"
                // and "FLEE".
                string q = _search.ToLowerInvariant();
                for (int i = 0; i < S.All.Count; i++)
                {
                    var o = S.All[i];
                    if (o.Label.ToLowerInvariant().Contains(q) || o.Key.ToLowerInvariant().Contains(q) || o.Help.ToLowerInvariant().Contains(q))
                        opts.Add(o);
                }
                GUILayout.Label("Search results (" + opts.Count + ")", Skin.Section);
            }
            else
            {
                if (!_byTab.TryGetValue(_tab, out opts)) return;
                GUILayout.Label(TabName(_tab), Skin.Section);
                GUILayout.Label(TabBlurb(_tab), Skin.Help);
                GUILayout.Space(8);

                // The diagnostics tab renders an actual report rather than just a list of toggles.
                if (_tab == Tab.Diagnostics) DrawDiagnosticsReport();
            }

            for (int i = 0; i < opts.Count; i++) DrawOption(opts[i]);
        }

        /// <summary>
        /// The Diagnostics tab's built-in support report: what attached, what failed, and the
        /// state of the panel hotkey.
        /// </summary>
        static void DrawDiagnosticsReport()
        {
            GUILayout.BeginVertical("box");
            GUILayout.Label("Patches", Skin.Section);

            GUI.color = AiPatches.Failed > 0 ? Skin.Bad : Skin.Good;
            GUILayout.Label(AiPatches.Applied + " applied, " + AiPatches.Failed + " failed", Skin.Mono);
            GUI.color = Color.white;

            // With at least one failure, each failure is listed in Bad colour above a note. With
            // none, only the confirmation text is drawn.
            if (AiPatches.Failures.Count > 0)
            {
                for (int i = 0; i < AiPatches.Failures.Count; i++)
                {
                    GUI.color = Skin.Bad;
                    GUILayout.Label("  • " + AiPatches.Failures[i], Skin.Mono);
                    GUI.color = Color.white;
                }
                GUILayout.Label("A failed patch means that one behaviour falls back to the "
                    + "unmodified game. Everything else still runs. This usually means the game "
                    + "updated and moved the method this plugin was attaching to.", Skin.Help);
            }
            else
            {
                GUILayout.Label("Every hook attached cleanly. This plugin steers the game's own "
                    + "decisions rather than replacing them, so if any single hook ever fails, that "
                    + "one behaviour reverts to stock and the rest keeps working.", Skin.Help);
            }

            GUILayout.Space(4);
            GUILayout.Label("Panel hotkey", Skin.Section);
            // An empty conflict list is reported as no conflict, in Good colour.
            if (HotkeyGuard.Conflicts.Count == 0)
            {
                GUI.color = Skin.Good;
                GUILayout.Label("[" + S.GuiHotkey.V + "]  no conflict detected", Skin.Mono);
                GUI.color = Color.white;
            }
            else
            {
                // Conflicts are drawn in Warn colour if HotkeyGuard reports them resolved, and in
                // Bad colour if not.
                GUI.color = HotkeyGuard.Resolved ? Skin.Warn : Skin.Bad;
                for (int i = 0; i < HotkeyGuard.Conflicts.Count; i++)
                    GUILayout.Label(HotkeyGuard.Conflicts[i], Skin.Mono);
                GUI.color = Color.white;
            }
            if (GUILayout.Button("Re-check hotkey now", GUILayout.Width(180)))
                HotkeyGuard.Check(true);

            GUILayout.EndVertical();
            GUILayout.Space(3);
        }

        /// <summary>
        /// Chooses the editor from the runtime type of BoxedValue: a toggle for bool, a slider with
        /// a text field for float and int, a capture button for KeyCode, one button per name for
        /// other enums, and a plain label for anything else. A Reset button and the optional help
        /// line follow. Each editor writes BoxedValue only when the value actually changes.
        /// </summary>
        static void DrawOption(IOpt o)
        {
            GUILayout.BeginVertical("box");
            GUILayout.BeginHorizontal();
            GUILayout.Label(o.Label, Skin.OptionLabel, GUILayout.Width(300));

            object val = o.BoxedValue;

            if (val is bool b)
            {
                bool nb = GUILayout.Toggle(b, b ? "  Enabled" : "  Disabled", GUILayout.Width(130), GUILayout.Height(22));
                // The value is written only when the toggle flips, so an unchanged frame does not
                // set it.
                if (nb != b) o.BoxedValue = nb;
                GUILayout.FlexibleSpace();
            }
            else if (val is float f)
            {
                float min = (float)o.Min, max = (float)o.Max;
                // Without a declared range the slider runs from 0 to 1, and the bracket label
                // shows that range.
                if (!o.HasRange) { min = 0f; max = 1f; }
                float nf = GUILayout.HorizontalSlider(f, min, max, GUILayout.MinWidth(220));
                // Rounds to three decimals. For example, 0.12345 becomes 123.45, then 123, then
                // 0.123.
                nf = Mathf.Round(nf * 1000f) / 1000f;
                GUILayout.Space(6);
                // Shows the raw typed text while it still maps to the current value. Otherwise it
                // shows up to three decimals with trailing zeros dropped, so 0.5 is shown as
                // "0.5".
                string shown = TypedText(o, nf, nf.ToString("0.###"));
                var txt = GUILayout.TextField(shown, GUILayout.Width(74), GUILayout.Height(20));
                // Text that parses overrides the slider and is clamped to the range. For example,
                // typing "5" in a 0..1 field gives 1.
                if (float.TryParse(txt, out float parsed)) nf = Mathf.Clamp(parsed, min, max);
                // The text is stored only when it was edited in this frame, paired with the value
                // it produced. TypedText then keeps showing it until that value changes.
                if (txt != shown) _typed[o] = new KeyValuePair<string, object>(txt, nf);
                // The 0.0001 threshold stops values that differ only by float noise from being
                // written back on every call.
                if (Mathf.Abs(nf - f) > 0.0001f) o.BoxedValue = nf;
                GUILayout.Space(4);
                GUI.color = Skin.TextDim;
                GUILayout.Label("[" + min.ToString("0.###") + " .. " + max.ToString("0.###") + "]", Skin.Mono, GUILayout.Width(126));
                GUI.color = Color.white;
            }
            else if (val is int i)
            {
                int min = (int)o.Min, max = (int)o.Max;
                if (!o.HasRange) { min = 0; max = 100; }
                // The slider works in floats, so its result is rounded to the nearest integer.
                int ni = Mathf.RoundToInt(GUILayout.HorizontalSlider(i, min, max, GUILayout.MinWidth(220)));
                GUILayout.Space(6);
                string shown = TypedText(o, ni, ni.ToString());
                var txt = GUILayout.TextField(shown, GUILayout.Width(74), GUILayout.Height(20));
                // For example, with range 10..100, typing "5" clamps the value to 10, but ("5",
                // 10) is stored. On the next call the value is still 10, so "5" stays in the
                // field, and typing "0" makes "50", which sets 50.
                if (int.TryParse(txt, out int parsed)) ni = Mathf.Clamp(parsed, min, max);
                if (txt != shown) _typed[o] = new KeyValuePair<string, object>(txt, ni);
                if (ni != i) o.BoxedValue = ni;
                GUILayout.Space(4);
                GUI.color = Skin.TextDim;
                GUILayout.Label("[" + min + " .. " + max + "]", Skin.Mono, GUILayout.Width(126));
                GUI.color = Color.white;
            }
            else if (val is KeyCode kc)
            {
                // While capturing, the button becomes a prompt. Clicking it cancels the capture,
                // and HandleKeyCapture takes the next key.
                if (IsCapturingKey)
                {
                    GUI.color = Skin.Accent;
                    if (GUILayout.Button("Press any key...  (Esc to cancel)", GUILayout.Width(240))) IsCapturingKey = false;
                    GUI.color = Color.white;
                }
                else if (GUILayout.Button(kc.ToString(), GUILayout.Width(140)))
                {
                    IsCapturingKey = true;
                }
                GUILayout.FlexibleSpace();
            }
            else if (val != null && val.GetType().IsEnum)
            {
                var t = val.GetType();
                var names = Enum.GetNames(t);
                var values = Enum.GetValues(t);
                // IndexOf returns -1 when the value is not one of the defined members, and then no
                // button is drawn as selected.
                int cur = Array.IndexOf(values, val);
                for (int e = 0; e < names.Length; e++)
                {
                    bool sel = e == cur;
                    if (GUILayout.Button(names[e], sel ? Skin.TabOn : Skin.Tab, GUILayout.MinWidth(78), GUILayout.Height(22)))
                        o.BoxedValue = values.GetValue(e);
                }
                GUILayout.FlexibleSpace();
            }
            else
            {
                // Fallback for any other type: shows the value as text and offers no way to edit
                // it.
                GUILayout.Label(val == null ? "null" : val.ToString());
                GUILayout.FlexibleSpace();
            }

            // The option counts as changed only when the value and the default are both non-null
            // and not equal by boxed Equals. Otherwise the button is disabled and shows a dash.
            bool changed = val != null && o.BoxedDefault != null && !val.Equals(o.BoxedDefault);
            GUI.enabled = changed;
            if (GUILayout.Button(changed ? "Reset" : "–", GUILayout.Width(60), GUILayout.Height(20))) o.Reset();
            // GUI.enabled is set back to true so the controls drawn after this row stay usable.
            GUI.enabled = true;
            GUILayout.EndHorizontal();

            if (S.ShowHelpInPanel.V) GUILayout.Label(o.Help, Skin.Help);
            GUILayout.EndVertical();
            GUILayout.Space(5);
        }

        /// <summary>
        /// Buttons for saving, resetting the selected tab or every setting, reapplying the
        /// difficulty preset, and closing.
        /// </summary>
        static void DrawFooter()
        {
            GUILayout.BeginHorizontal();
            if (GUILayout.Button("Save Now", GUILayout.Width(90))) Plugin.SaveConfig();
            if (GUILayout.Button("Reset Tab", GUILayout.Width(90)))
            {
                List<IOpt> opts;
                // Resets the options of _tab. While a search is active that is still the last
                // selected tab, not the listed results. The log line is written even if the tab
                // has no options.
                if (_byTab.TryGetValue(_tab, out opts)) for (int i = 0; i < opts.Count; i++) opts[i].Reset();
                Core.Log.Info("Reset every setting on the " + TabName(_tab) + " tab.");
            }
            if (GUILayout.Button("Reset All", GUILayout.Width(90)))
            {
                for (int i = 0; i < S.All.Count; i++) S.All[i].Reset();
                Core.Log.Info("Reset every setting to its default.");
            }
            if (GUILayout.Button("Reapply Preset", GUILayout.Width(120)))
            {
                // Passes true, unlike any other call in this class. The log line records that the
                // preset was reapplied from the panel.
                Plugin.ApplyProfile(true);
                Core.Log.Info("Difficulty preset reapplied from the panel.");
            }
            GUILayout.FlexibleSpace();
            GUILayout.Label("ZaltenorHD (ZalbenexHD4k)", Skin.Mono);
            GUILayout.Space(8);
            if (GUILayout.Button("Close", GUILayout.Width(70))) Close();
            GUILayout.EndHorizontal();
        }

        // --- status-only badge (shown when the panel is closed) ---------------
        public static void DrawBadge()
        {
            if (IsOpen) return;
            var prev = GUI.skin;
            GUI.skin = Skin.Get();

            bool extended = S.ShowLiveReadout.V;
            float w = extended ? 330 : 270;
            float h = extended ? 92 : 24;
            // The badge sits 12 pixels from the top and right edges. On a 1920-wide screen the
            // extended badge starts at x = 1920 - 330 - 12 = 1578.
            Rect r = new Rect(Screen.width - w - 12, 12, w, h);

            // Everything inside is laid out in screen pixels directly, not in
            // window-local coordinates.
            Skin.Fill(r, Skin.BadgeTex);
            // Content is inset 6 pixels from the sides and 4 from the top and bottom.
            GUILayout.BeginArea(new Rect(r.x + 6, r.y + 4, r.width - 12, r.height - 8));

            GUILayout.BeginHorizontal();
            GUI.color = S.MasterEnable.V ? Skin.Good : Skin.Bad;
            GUILayout.Label("UNGODLY AI", Skin.Mono, GUILayout.Width(84));
            GUI.color = Color.white;
            // With the master switch off only "off" is shown. Otherwise the difficulty profile and
            // the managed NPC count are shown.
            if (!S.MasterEnable.V)
                GUILayout.Label("off", Skin.Mono);
            else
                GUILayout.Label(S.Profile.V + "  " + AiRuntime.ManagedCount + " npcs", Skin.Mono);
            GUILayout.FlexibleSpace();
            GUI.color = Skin.Accent;
            GUILayout.Label("[" + S.GuiHotkey.V + "]", Skin.Mono, GUILayout.Width(48));
            GUI.color = Color.white;
            GUILayout.EndHorizontal();

            // The three extra lines repeat counters from the status block: awareness and morale,
            // behaviour states, then cycle time and budget.
            if (extended)
            {
                GUILayout.Label("alerted " + AwarenessSystem.AlertedCount + "   suspicious " + AwarenessSystem.SuspiciousCount + "   broken " + MoraleSystem.BrokenCount, Skin.Mono);
                GUILayout.Label("aggressive " + AiRuntime.CountInState(BehaviourState.Aggressive) + "   fleeing " + AiRuntime.CountInState(BehaviourState.Fleeing), Skin.Mono);
                GUILayout.Label("cycle " + AiRuntime.LastBatchMs.ToString("0.00") + " ms   budget " + (Budget.Scale * 100).ToString("0") + "%", Skin.Mono);
            }

            GUILayout.EndArea();
            GUI.skin = prev;
        }

        /// <summary>
        /// Display name of each tab. Some differ from the enum name, for example Skill is shown as
        /// "Difficulty" and Items as "Throwables". The default branch returns "Interface", so
        /// Tab.Interface and any value not listed get that name.
        /// </summary>
        static string TabName(Tab t)
        {
            switch (t)
            {
                case Tab.General: return "General";
                case Tab.Skill: return "Difficulty";
                case Tab.Perception: return "Sight";
                case Tab.Hearing: return "Hearing";
                case Tab.Awareness: return "Awareness";
                case Tab.Targeting: return "Targeting";
                case Tab.ThreatModel: return "Threat";
                case Tab.Behaviour: return "Behaviour";
                case Tab.Temperament: return "Temperament";
                case Tab.Aggression: return "Grudges";
                case Tab.Combat: return "Combat";
                case Tab.Gunplay: return "Gunplay";
                case Tab.Melee: return "Melee";
                case Tab.Manoeuvre: return "Manoeuvre";
                case Tab.Blocking: return "Blocking";
                case Tab.Dodging: return "Dodging";
                case Tab.Strafing: return "Strafing";
                case Tab.Cover: return "Cover";
                case Tab.Retreat: return "Retreat";
                case Tab.Morale: return "Morale";
                case Tab.Flee: return "Fleeing";
                case Tab.GroupTactics: return "Group";
                case Tab.Gangs: return "Gangs";
                case Tab.Backup: return "Backup";
                case Tab.Enforcers: return "Enforcers";
                case Tab.Investigation: return "Investigate";
                case Tab.Search: return "Search";
                case Tab.Suspicion: return "Suspicion";
                case Tab.Patrol: return "Patrol";
                case Tab.Wander: return "Wander";
                case Tab.Jobs: return "Jobs";
                case Tab.Property: return "Property";
                case Tab.Crime: return "Crime";
                case Tab.Theft: return "Theft";
                case Tab.Loadout: return "Loadout";
                case Tab.Items: return "Throwables";
                case Tab.Pickups: return "Pickups";
                case Tab.Consumables: return "Consumables";
                case Tab.Pathing: return "Pathing";
                case Tab.Avoidance: return "Avoidance";
                case Tab.Danger: return "Danger";
                case Tab.Doors: return "Doors";
                case Tab.Reactions: return "Reactions";
                case Tab.Chatter: return "Chatter";
                case Tab.Factions: return "Factions";
                case Tab.Zombies: return "Zombies";
                case Tab.Robots: return "Robots";
                case Tab.Animals: return "Animals";
                case Tab.Special: return "Specials";
                case Tab.Multiplayer: return "Multiplayer";
                case Tab.NetSafety: return "Net Safety";
                case Tab.Performance: return "Performance";
                case Tab.Budget: return "Budget";
                case Tab.Diagnostics: return "Diagnostics";
                default: return "Interface";
            }
        }

        /// <summary>
        /// Description shown under the tab heading in DrawOptions. The default branch holds the
        /// text for Tab.Interface and for any value not listed.
        /// </summary>
        static string TabBlurb(Tab t)
        {
            switch (t)
            {
                case Tab.General: return "The basics: whether the new AI runs at all, who it is allowed to touch, and where it stands down. Turning the master switch off returns every character in the city to stock behaviour instantly, without uninstalling anything.";
                case Tab.Skill: return "How competent people are overall. The preset buttons at the top of this panel write every number on this tab for you, so switch the preset to Custom once you start hand-tuning or your work gets overwritten on the next level load.";
                case Tab.Perception: return "What people can see. Stock Streets of Rogue gives everybody a flat 96-degree cone and a fixed 13.44 unit range regardless of what you are doing. This replaces that with a model that accounts for how far away you are, whether you are moving, whether you just fired a gun, and how dark it is.";
                case Tab.Hearing: return "What people can hear. The game already tracks noise events for gunshots, explosions and breaking glass; what it lacks is any sense that a quiet footstep and a shotgun blast should carry different distances.";
                case Tab.Awareness: return "The slow build from 'something is off' to 'there is definitely an intruder'. Stock NPCs flip instantly between oblivious and hostile, which is why sneaking feels binary. This gives them a middle state you can back out of.";
                case Tab.Targeting: return "Who somebody decides to attack when several people are equally valid. Stock picks by proximity, which is why a cop will happily ignore the person actively shooting him to swing at whoever wandered closer.";
                case Tab.ThreatModel: return "How dangerous somebody looks. This feeds both target choice and the decision to fight or run, and is the reason a character will now think twice about charging somebody holding a rocket launcher.";
                case Tab.Behaviour: return "How strongly this plugin leans on the game's own goal arbitration. Streets of Rogue scores every possible goal by desirability every cycle; these settings scale those scores rather than replacing the system, which is why quests, jobs and scripted behaviour all keep working.";
                case Tab.Temperament: return "The Emerald-style temperaments - Passive, Cautious, Aggressive and Coward - layered over the game's characters. Adaptive picks one per situation based on how the fight is actually going.";
                case Tab.Aggression: return "Grudges. The game tracks an accumulating hate value per pair of characters; these settings control how fast it builds, how fast it fades, and how much provocation it takes before somebody decides you are a problem.";
                case Tab.Combat: return "The overall shape of a fight: how close people get, how often they reconsider, and how often they make a mistake. Mistakes matter more than they sound - a perfect opponent is not a fun one.";
                case Tab.Gunplay: return "Trigger discipline. Stock gun AI rolls a flat percentage per cycle based on gun skill and fires the instant it passes, which produces the characteristic metronome fire. This adds bursts, pauses, aim-up delays and a check that a friend is not standing in the line.";
                case Tab.Melee: return "Close quarters: approach speed, swing timing, feints, circling and knowing when to back off. Streets of Rogue melee is genuinely good already, so this mostly adds the rhythm and the sense of when not to commit.";
                case Tab.Manoeuvre: return "Footwork during a fight - advancing, giving ground, repositioning and flanking. Stock characters advance and retreat on a simple distance check with a random strafe roll.";
                case Tab.Blocking: return "Reading an incoming attack and blocking it. This is the Emerald AI block action: a chance to raise a guard when a swing is detected within an angle, with configurable damage mitigation.";
                case Tab.Dodging: return "Sidestepping an incoming attack. Like blocking, this is an Emerald combat action - a timed roll to move out of the path of something that is about to land.";
                case Tab.Strafing: return "Moving laterally while fighting so as not to be a stationary target. The stock game strafes only on a random roll and only in melee.";
                case Tab.Cover: return "Using walls and furniture. Streets of Rogue levels are dense with hard cover and the stock AI has no concept of it whatsoever - people stand in open doorways and trade shots.";
                case Tab.Retreat: return "Backing off deliberately, as distinct from panicking. A wounded character falling back to friends and returning is very different from one running in a straight line until it dies.";
                case Tab.Morale: return "How much fight somebody has left. Morale falls when friends go down and when they take wounds, and recovers over time; when it breaks, they stop being a threat and start being a problem for their own side.";
                case Tab.Flee: return "What running away actually looks like. The stock flee goal generates a position opposite the threat and walks to it, which is why fleeing characters so reliably run into a wall or straight past you.";
                case Tab.GroupTactics: return "Coordination between people who are on the same side. Whether a shout is heard, how far it travels, how many people answer it, and whether they surround you or arrive one at a time to be killed in sequence.";
                case Tab.Gangs: return "Gang-specific coordination and territory. Gangs already have shared relationships in the stock game; this gives them a reason to defend a patch of the city and to arrive together.";
                case Tab.Backup: return "Calling for help and answering the call. This is deliberately separate from the general group settings, because how far a cry for help travels is a very different question from how a squad already in a fight behaves.";
                case Tab.Enforcers: return "Cops, soldiers and guards. They watch harder, they pursue longer, and they escalate, which is what makes committing a crime in front of one feel meaningfully different from doing it in an alley.";
                case Tab.Investigation: return "Going to look at something odd rather than ignoring it. Bodies, open doors and broken windows are all things the stock game lets characters walk straight past.";
                case Tab.Search: return "Hunting for somebody who has broken line of sight. Stock behaviour walks to the last known position and gives up, which is why breaking line of sight is such a reliable escape.";
                case Tab.Suspicion: return "How quickly people get suspicious and how quickly they calm down, plus how well disguises hold up. This is the tab to adjust if stealth feels either trivial or impossible.";
                case Tab.Patrol: return "How guards walk their beat. Randomised routes and the occasional look around are what stop patrol patterns from being memorised and trivially exploited.";
                case Tab.Wander: return "What ordinary members of the public do when nothing is happening. Mostly a flavour and performance tab, but the home leash matters - it is what stops the whole city slowly migrating into one corner of the level.";
                case Tab.Jobs: return "How committed people are to whatever they were doing before you turned up, and how quickly they go back to it afterwards.";
                case Tab.Property: return "Shopkeepers, homeowners and anybody else who objects to you being somewhere you should not be. Grace periods and strike counts control how much warning you get before it turns into a fight.";
                case Tab.Crime: return "Witnessing crimes and doing something about it. Tattling is the mechanic that turns one witnessed mugging into a citywide problem, so this tab has a large effect on how chaotic a run gets.";
                case Tab.Theft: return "Thieves and pickpockets working against you and against everybody else. Boldness controls whether they wait for a distraction or simply take their chances.";
                case Tab.Loadout: return "Weapon selection. Stock characters swap weapons only when the current one is unusable; this lets them recognise that a bat is a poor answer to somebody thirty feet away with a pistol.";
                case Tab.Items: return "Throwables and traps. The important setting here is avoiding their own throwables, since the stock game is perfectly happy to let a character stand inside their own grenade blast.";
                case Tab.Pickups: return "Picking things up off the floor, including mid-fight. How far somebody will detour for a better weapon is the setting that most changes how a long fight plays out.";
                case Tab.Consumables: return "Using health items and drugs. A character that heals at the right moment is dramatically harder to kill than one with the same health pool who never does.";
                case Tab.Pathing: return "Route requests, repath frequency and getting unstuck. Streets of Rogue has no anti-stuck handling for characters on foot at all, so somebody wedged on a bin will push into it indefinitely.";
                case Tab.Avoidance: return "Not walking into things that will hurt you, and not walking through your own allies. Explosives, fire and electrified water are all things stock characters will happily stroll into.";
                case Tab.Danger: return "Remembering where the dangerous parts of the level are, and telling other people about them.";
                case Tab.Doors: return "Opening, closing and breaking doors. Closing a door behind you is a small thing that changes chases considerably.";
                case Tab.Reactions: return "The delay between noticing something and acting on it. This is the single most important tab for how fair the game feels - zero reaction time is what makes an AI feel like it is cheating even when it is not.";
                case Tab.Chatter: return "Shouting when they spot you, flee, or kill somebody. Almost entirely a readability feature: it tells you what the AI is thinking without opening this panel.";
                case Tab.Factions: return "How much weight the game's own relationship matrix carries. Streets of Rogue tracks a full relationship per pair of characters rather than simple factions, and this plugin only ever reads that matrix - it never rewrites it, because quests and multiplayer replication both depend on it.";
                case Tab.Zombies: return "Zombies are deliberately different: poor sight, good hearing, no morale and no give-up. Swarm radius is the setting that decides whether an outbreak is an inconvenience or a run-ender.";
                case Tab.Robots: return "Robots and mechs: accurate, fast to react, immune to fear, and persistent once they have locked on.";
                case Tab.Animals: return "Gorillas, dogs and everything else that is not a person. Flight distance is what separates an animal that avoids you from one that charges.";
                case Tab.Special: return "Character-specific abilities and behaviours that do not fit anywhere else.";
                case Tab.Multiplayer: return "How the plugin behaves in a networked game. The safe default is that only the host makes AI decisions, exactly as the game itself does - the host already owns every NPC, and a client that starts making its own decisions will simply be corrected by the host a moment later.";
                case Tab.NetSafety: return "Extra restrictions for networked play. These trade some behaviour for certainty that nothing this plugin does can desynchronise a session.";
                case Tab.Performance: return "How much work the plugin is allowed to do. Streets of Rogue levels can hold hundreds of characters, so this is a rolling window - a bigger level does not cost more per frame, individual characters just think slightly less often.";
                case Tab.Budget: return "The fine detail of the cost controls: raycast caps, path request caps and the adaptive throttle that narrows the working slice when frames get expensive.";
                case Tab.Diagnostics: return "What attached and what did not, plus logging. If something is not behaving the way you expect, this is the first place to look.";
                default: return "The panel itself - where it appears, how big it is, and how it interacts with the game while it is open.";
            }
        }
    }
}
