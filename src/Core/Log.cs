/*
 * Wraps a BepInEx ManualLogSource set by Bind; every call is a silent no-op until Bind has run.
 * Debug messages and full exception text appear only while Verbose is true.
 */
using System;
using BepInEx.Logging;

namespace UngodlyStreetsOfRogueAI.Core
{
    public static class Log
    {
        private static ManualLogSource _log;
        public static bool Verbose;

        public static void Bind(ManualLogSource source) => _log = source;

        public static void Info(string message)  { if (_log != null) _log.LogInfo(message); }
        public static void Warn(string message)  { if (_log != null) _log.LogWarning(message); }
        public static void Error(string message) { if (_log != null) _log.LogError(message); }

        public static void Debug(string message)
        {
            if (!Verbose) return;
            if (_log != null) _log.LogInfo(message);
        }

        /// <summary>
        /// Always logs the context and message; the full ToString with stack trace only when
        /// Verbose.
        /// </summary>
        public static void Exception(string context, Exception e)
        {
            if (_log == null) return;
            _log.LogError(context + ": " + e.Message);
            if (Verbose) _log.LogError(e.ToString());
        }
    }
}
