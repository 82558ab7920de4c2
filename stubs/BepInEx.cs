// Stand-in for the mod loader (BepInEx, BepInEx.Logging, BepInEx.Configuration): the plug-in attributes and
// base class, the console log, and a working config file that loads, clamps and saves the settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; Version = version; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class BepInProcess : Attribute
    {
        public string ProcessName { get; }
        public BepInProcess(string processName) { ProcessName = processName; }
    }

    /// <summary>
    /// Unlike the BepInEx BaseUnityPlugin, this one offers no Config or Info property, only the
    /// Logger.
    /// </summary>
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        protected ManualLogSource Logger { get; }

        protected BaseUnityPlugin()
        {
            BepInPlugin info = GetType().GetCustomAttribute<BepInPlugin>();
            Logger = new ManualLogSource(info != null ? info.Name : GetType().Name);
        }
    }

    public static class Paths
    {
        static string _configPath;

        /// <summary>BepInEx/config under the game's folder (the working directory), created when missing.</summary>
        public static string ConfigPath
        {
            get
            {
                string path = _configPath ?? Path.Combine(Directory.GetCurrentDirectory(), "BepInEx", "config");
                Directory.CreateDirectory(path);
                return path;
            }
            set { _configPath = value; }
        }
    }
}

namespace BepInEx.Logging
{
    /// <summary>Writes to the console the way the loader's console shows a plug-in's log.</summary>
    public class ManualLogSource
    {
        public string SourceName { get; }
        public ManualLogSource(string sourceName) { SourceName = sourceName; }

        public void LogInfo(object data) { Write("Info   ", data); }
        public void LogWarning(object data) { Write("Warning", data); }
        public void LogError(object data) { Write("Error  ", data); }

        /// <summary>
        /// This writes straight to the console, whereas BepInEx hands a log source's messages to
        /// its registered log listeners.
        /// </summary>
        void Write(string level, object data) { Console.WriteLine("[" + level + ":" + SourceName + "] " + data); }
    }
}

namespace BepInEx.Configuration
{
    public class ConfigDescription
    {
        public string Description { get; }
        public AcceptableValueBase AcceptableValues { get; }
        public ConfigDescription(string description, AcceptableValueBase acceptableValues)
        {
            Description = description ?? "";
            AcceptableValues = acceptableValues;
        }
    }

    public abstract class AcceptableValueBase
    {
        public abstract object Clamp(object value);
    }

    public class AcceptableValueRange<T> : AcceptableValueBase where T : IComparable
    {
        public T MinValue { get; }
        public T MaxValue { get; }
        public AcceptableValueRange(T minValue, T maxValue) { MinValue = minValue; MaxValue = maxValue; }

        public override object Clamp(object value)
        {
            if (MinValue.CompareTo(value) > 0) return MinValue;
            if (MaxValue.CompareTo(value) < 0) return MaxValue;
            return value;
        }
    }

    public abstract class ConfigEntryBase
    {
        public string Section { get; }
        public string Key { get; }
        public ConfigDescription Description { get; }
        public object DefaultValue { get; }
        public abstract object BoxedValue { get; set; }

        protected ConfigEntryBase(string section, string key, object defaultValue, ConfigDescription description)
        {
            Section = section; Key = key; DefaultValue = defaultValue; Description = description;
        }

        internal static string Write(object value) { return Convert.ToString(value, CultureInfo.InvariantCulture); }

        /// <summary>Sets the value from the file's text when it parses as the entry's type; else keeps it.</summary>
        internal void Read(string text)
        {
            Type type = DefaultValue.GetType();
            try
            {
                if (type.IsEnum)
                {
                    object parsed;
                    if (Enum.TryParse(type, text, true, out parsed)) BoxedValue = parsed;
                }
                else BoxedValue = Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (FormatException) { }
            catch (OverflowException) { }
        }
    }

    public class ConfigEntry<T> : ConfigEntryBase
    {
        T _value;

        internal ConfigEntry(string section, string key, T defaultValue, ConfigDescription description)
            : base(section, key, defaultValue, description)
        {
            Value = defaultValue;
        }

        /// <summary>A value outside the entry's acceptable range is clamped into it.</summary>
        public T Value
        {
            get { return _value; }
            // Setting a value here neither raises an event nor saves, whereas BepInEx raises
            // SettingChanged and saves the file when SaveOnConfigSet is on. Here the file is
            // written only by Save, or by binding a key the file lacks while saveOnInit is set.
            set
            {
                if (Description.AcceptableValues != null) value = (T)Description.AcceptableValues.Clamp(value);
                if (EqualityComparer<T>.Default.Equals(_value, value)) return;
                _value = value;
            }
        }

        public override object BoxedValue { get { return Value; } set { Value = (T)value; } }
    }

    public class ConfigFile
    {
        readonly string _path;
        readonly bool _saveOnInit;
        readonly Dictionary<string, string> _fileValues = new Dictionary<string, string>();
        readonly List<ConfigEntryBase> _entries = new List<ConfigEntryBase>();

        /// <summary>Reads the file when it exists. With saveOnInit, every setting the file lacks is written to it when bound.</summary>
        public ConfigFile(string configPath, bool saveOnInit)
        {
            _path = configPath;
            _saveOnInit = saveOnInit;
            if (!File.Exists(_path)) return;
            string section = "";
            foreach (string raw in File.ReadAllLines(_path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.EndsWith("]")) { section = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                if (eq > 0) _fileValues[section + "\n" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription)
        {
            foreach (ConfigEntryBase e in _entries)
                if (e.Section == section && e.Key == key) return (ConfigEntry<T>)e;

            var entry = new ConfigEntry<T>(section, key, defaultValue, configDescription ?? new ConfigDescription("", null));
            _entries.Add(entry);
            string text;
            if (_fileValues.TryGetValue(section + "\n" + key, out text)) entry.Read(text);
            else if (_saveOnInit) Save();
            return entry;
        }

        /// <summary>Writes every bound entry under its section, with its description and default as comments.</summary>
        public void Save()
        {
            var bySection = new List<string>();
            foreach (ConfigEntryBase e in _entries) if (!bySection.Contains(e.Section)) bySection.Add(e.Section);

            var sb = new StringBuilder();
            foreach (string section in bySection)
            {
                sb.Append('[').Append(section).Append("]\n");
                foreach (ConfigEntryBase e in _entries)
                {
                    if (e.Section != section) continue;
                    sb.Append('\n');
                    foreach (string help in e.Description.Description.Split('\n')) sb.Append("## ").Append(help).Append('\n');
                    sb.Append("# Default value: ").Append(ConfigEntryBase.Write(e.DefaultValue)).Append('\n');
                    sb.Append(e.Key).Append(" = ").Append(ConfigEntryBase.Write(e.BoxedValue)).Append('\n');
                }
                sb.Append('\n');
            }
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            File.WriteAllText(_path, sb.ToString());
        }
    }
}
