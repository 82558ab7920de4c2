/*
 * Wraps one BepInEx ConfigEntry together with display metadata (tab, section, key, label, help,
 * optional numeric range) and hands itself to S.Register once binding is done. Typed code reads
 * and writes V, while the IOpt members expose the same entry boxed, so callers that iterate
 * settings need not know T.
 */
using System;
using BepInEx.Configuration;

namespace UngodlyStreetsOfRogueAI.Cfg
{
    // One typed, BepInEx-backed setting. Construction registers it with the central settings store (S) so
    // it can be enumerated without re-listing it.
    public class Opt<T> : IOpt
    {
        public readonly ConfigEntry<T> E;

        private readonly Tab _tab;
        private readonly string _section;
        private readonly string _key;
        private readonly string _label;
        private readonly string _help;
        private readonly double _min;
        private readonly double _max;
        private readonly bool _hasRange;

        public T V { get { return E.Value; } set { E.Value = value; } }
        public ConfigEntryBase Entry { get { return E; } }
        public Tab Tab { get { return _tab; } }
        public string Section { get { return _section; } }
        public string Key { get { return _key; } }
        public string Label { get { return _label; } }
        public string Help { get { return _help; } }
        public double Min { get { return _min; } }
        public double Max { get { return _max; } }
        public bool HasRange { get { return _hasRange; } }
        public object BoxedDefault { get { return E.DefaultValue; } }
        /// <summary>
        /// A value that cannot be cast to T is silently dropped and the entry keeps its current
        /// value; Reset uses the same guard.
        /// </summary>
        public object BoxedValue { get { return E.Value; } set { try { E.Value = (T)value; } catch { } } }
        public void Reset() { try { E.Value = (T)E.DefaultValue; } catch { } }

        public Opt(ConfigFile file, Tab tab, string section, string key, T def, string label, string help)
        {
            _tab = tab; _section = section; _key = key; _label = label; _help = help;
            _hasRange = false; _min = 0d; _max = 0d;
            E = file.Bind(section, key, def, new ConfigDescription(BuildHelpText(help, def, false, 0d, 0d), null));
            // Registration happens after E is bound, so anything reached through this already sees
            // a live entry.
            S.Register(this);
        }

        public Opt(ConfigFile file, Tab tab, string section, string key, T def, double min, double max, string label, string help)
        {
            _tab = tab; _section = section; _key = key; _label = label; _help = help;
            _hasRange = true; _min = min; _max = max;
            AcceptableValueBase range = null;
            Type type = typeof(T);
            // Bounds arrive as doubles and are cast per type, so an int option with min 0.5 gets a
            // validator minimum of 0. For any other T, range stays null and the range only appears
            // in the help text.
            if (type == typeof(float)) range = new AcceptableValueRange<float>((float)min, (float)max);
            else if (type == typeof(int)) range = new AcceptableValueRange<int>((int)min, (int)max);
            E = file.Bind(section, key, def, new ConfigDescription(BuildHelpText(help, def, true, min, max), range));
            S.Register(this);
        }

        private static string BuildHelpText(string help, T def, bool hasRange, double min, double max)
        {
            if (!hasRange) return help;
            // For example, min 0 and max 2.5 append "Range: 0 to 2.5."; the format keeps at most
            // three decimals.
            return help + "\nRange: " + min.ToString("0.###") + " to " + max.ToString("0.###") + ".";
        }
    }
}
