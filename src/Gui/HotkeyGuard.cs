/*
 * Checks whether the panel's configured hotkey collides with a key bound in the game's input
 * system. If allowed, it moves the hotkey to the first free key in a fixed fallback list. Check
 * rebuilds the public Conflicts messages and a sample of taken keys in Neighbours, and it sets
 * Checked and Resolved for callers to read. Bindings are read by reflection from cInput, and any
 * failure there yields an empty set, which reports no conflict. AnotherPanelIsOpen separately
 * looks for a ConfigWindow type in other loaded assemblies and reports whether its static IsOpen
 * is true.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Gui
{
    public static class HotkeyGuard
    {
        /// <summary>
        /// Messages for the user; empty means no clash was found or the check has not run.
        /// </summary>
        public static readonly List<string> Conflicts = new List<string>();
        public static readonly List<string> Neighbours = new List<string>();
        /// <summary>
        /// True only when Check changed S.GuiHotkey.V to a fallback key.
        /// </summary>
        public static bool Resolved;
        public static bool Checked;

        /// <summary>
        /// Returns to the unchecked state; unlike Check, it reads no bindings.
        /// </summary>
        public static void Reset()
        {
            Conflicts.Clear();
            Neighbours.Clear();
            Resolved = false;
            Checked = false;
        }

        public static void Check(bool allowAutoResolve)
        {
            Conflicts.Clear();
            Neighbours.Clear();
            Resolved = false;
            Checked = true;

            KeyCode want = S.GuiHotkey.V;
            HashSet<KeyCode> taken = ReadGameBindings();

            if (taken.Contains(want))
            {
                Conflicts.Add("[" + want + "] is also bound to a Streets of Rogue action.");
                // Fallbacks are tried in order, and the first key not taken is written to the
                // setting. For example, if F6 and F7 are bound, F8 is chosen.
                if (allowAutoResolve)
                {
                    for (int i = 0; i < Fallbacks.Length; i++)
                    {
                        if (taken.Contains(Fallbacks[i])) continue;
                        S.GuiHotkey.V = Fallbacks[i];
                        Resolved = true;
                        Conflicts.Add("Moved this panel to [" + Fallbacks[i] + "] automatically.");
                        Log.Info("Panel hotkey moved to " + Fallbacks[i] + " to avoid a clash with the game's own bindings.");
                        break;
                    }
                    if (!Resolved) Conflicts.Add("No free fallback key was available; rebind it yourself on this tab.");
                }
            }

            // Lists up to 24 bound keys in whatever order the set enumerates them, whether or not
            // a conflict was found.
            foreach (KeyCode k in taken)
            {
                if (Neighbours.Count >= 24) break;
                Neighbours.Add(k.ToString());
            }
        }

        private static HashSet<KeyCode> ReadGameBindings()
        {
            HashSet<KeyCode> result = new HashSet<KeyCode>();
            try
            {
                Type inp = typeof(cInput);
                // Count is looked up as a property first and then as its getter method, so either
                // form of the member works.
                MethodInfo countGetter = inp.GetMethod("get_Count", BindingFlags.Public | BindingFlags.Static);
                PropertyInfo countProp = inp.GetProperty("Count", BindingFlags.Public | BindingFlags.Static);

                int count = 0;
                if (countProp != null) count = Convert.ToInt32(countProp.GetValue(null, null));
                else if (countGetter != null) count = Convert.ToInt32(countGetter.Invoke(null, null));
                // A count of zero or less, or above 512, is treated as unreadable and yields no
                // bindings.
                if (count <= 0 || count > 512) return result;

                MethodInfo getKey = inp.GetMethod("GetKey", BindingFlags.Public | BindingFlags.Static, null,
                    new Type[] { typeof(int), typeof(int) }, null);
                MethodInfo getText = inp.GetMethod("GetText", BindingFlags.Public | BindingFlags.Static, null,
                    new Type[] { typeof(int), typeof(int) }, null);

                // Each action index i has two binding slots, j = 1 and j = 2.
                for (int i = 0; i < count; i++)
                {
                    for (int j = 1; j <= 2; j++)
                    {
                        string txt = null;
                        // GetKey is preferred, and a non-string result is turned into text with
                        // ToString. GetText is used only when GetKey is missing.
                        if (getKey != null)
                        {
                            object v = getKey.Invoke(null, new object[] { i, j });
                            txt = v as string;
                            if (txt == null && v != null) txt = v.ToString();
                        }
                        else if (getText != null)
                        {
                            txt = getText.Invoke(null, new object[] { i, j }) as string;
                        }
                        if (string.IsNullOrEmpty(txt)) continue;
                        try
                        {
                            // Text is matched to a KeyCode name ignoring case. Text that names no
                            // KeyCode throws and is skipped, and None is never added.
                            KeyCode kc = (KeyCode)Enum.Parse(typeof(KeyCode), txt, true);
                            if (kc != KeyCode.None) result.Add(kc);
                        }
                        catch { }
                    }
                }
            }
            catch
            {
                // Any reflection failure throws away partial results, so Check sees no bindings
                // rather than an incomplete set.
                result.Clear();
            }
            return result;
        }

        /// <summary>
        /// Any exception ends the search and returns false.
        /// </summary>
        public static bool AnotherPanelIsOpen()
        {
            try
            {
                Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
                Assembly mine = Assembly.GetExecutingAssembly();
                for (int i = 0; i < asms.Length; i++)
                {
                    Assembly a = asms[i];
                    if (a == mine) continue;
                    string n = a.GetName().Name;
                    // Searches only other assemblies whose name contains "Ungodly", ignoring case;
                    // this assembly is skipped.
                    if (n == null || n.IndexOf("Ungodly", StringComparison.OrdinalIgnoreCase) < 0) continue;

                    Type[] types;
                    // Assemblies whose types cannot be loaded are skipped.
                    try { types = a.GetTypes(); } catch { continue; }

                    for (int t = 0; t < types.Length; t++)
                    {
                        Type ty = types[t];
                        if (ty.Name != "ConfigWindow") continue;
                        PropertyInfo p = ty.GetProperty("IsOpen", BindingFlags.Public | BindingFlags.Static);
                        if (p == null) continue;
                        object v = p.GetValue(null, null);
                        // Returns true on the first ConfigWindow whose public static IsOpen reads
                        // as boolean true.
                        if (v is bool && (bool)v) return true;
                    }
                }
            }
            catch { }
            return false;
        }

        /// <summary>
        /// Order matters, because Check takes the first entry that is not bound in the game.
        /// </summary>
        private static readonly KeyCode[] Fallbacks = new KeyCode[]
        {
            KeyCode.F6,  KeyCode.F7,  KeyCode.F8,  KeyCode.F9,  KeyCode.F10,
            KeyCode.Insert, KeyCode.Home, KeyCode.PageUp, KeyCode.PageDown, KeyCode.End,
            KeyCode.Backslash, KeyCode.RightBracket, KeyCode.LeftBracket
        };
    }
}
