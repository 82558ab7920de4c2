/*
 * Hands the mouse pointer to a panel and gives it back. Acquire saves the cursor's visibility,
 * lock mode and named cursor, then shows and unlocks the cursor. Depending on settings, Acquire
 * also blocks gameplay buttons and sets Time.timeScale to zero. Tick, called while held, forces
 * the cursor back to visible and unlocked and applies setting changes made while the panel is
 * open. Release first undoes the time freeze and input block, then restores the saved cursor
 * state. All state is static, so only one hold exists at a time; ForceRelease also clears a
 * leftover block or pause when nothing is held.
 */
using System;
using BepInEx;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Core;

namespace UngodlyStreetsOfRogueAI.Gui
{
    public static class CursorBridge
    {
        /// <summary>
        /// Guards Acquire and Release, so repeated calls neither overwrite the saved cursor state
        /// nor restore it twice.
        /// </summary>
        private static bool _held;
        private static bool _priorVisible;
        private static CursorLockMode _priorLock;
        private static string _priorCursorName;
        private static bool _capturedCursorName;
        private static bool _inputBlocked;
        private static int _blockedCount;
        /// <summary>
        /// Zero-based player indices that were blocked, up to eight, so UnblockInput clears exactly
        /// those; _blockedCount says how many slots are valid.
        /// </summary>
        private static readonly int[] _blockedPlayers = new int[8];
        /// <summary>
        /// Starts at 1 so that normal speed is what a resume falls back to.
        /// </summary>
        private static float _priorTimeScale = 1f;
        private static bool _timePaused;

        public static bool Holding { get { return _held; } }
        public static bool InputBlocked { get { return _inputBlocked; } }
        public static bool TimePaused { get { return _timePaused; } }

        public static void Acquire()
        {
            if (_held) return;
            _held = true;
            _priorVisible = Cursor.visible;
            _priorLock = Cursor.lockState;

            GameController gc = GameRefs.GC;
            CaptureCursorName(gc);
            if (gc != null)
            {
                // Uses the game's own cursor setters first; if they throw, it sets Unity's Cursor
                // directly.
                try { gc.SetCursorVisible(true); gc.SetCursorLocked(false); }
                catch { Cursor.visible = true; Cursor.lockState = CursorLockMode.None; }
                try { if (gc.mouseCursorSet != null) gc.mouseCursorSet.SetCursor("Normal"); }
                catch { }
            }
            else
            {
                Cursor.visible = true;
                Cursor.lockState = CursorLockMode.None;
            }

            // Input blocking and pausing happen after the cursor is freed, and each only when its
            // setting is on.
            if (S.BlockGameInputWhileOpen.V) BlockInput(gc);
            if (S.PauseGameWhileOpen.V) PauseTime();
            Log.Debug("Panel took the pointer; game input and time state saved.");
        }

        public static void Release()
        {
            if (!_held) return;
            _held = false;
            // Undoing the pause and the block does not depend on gc, so both run before the null
            // check.
            ResumeTime();
            GameController gc = GameRefs.GC;
            UnblockInput(gc);

            if (gc != null)
            {
                try
                {
                    gc.SetCursorVisible(_priorVisible);
                    // The game setter takes a bool, so only a saved Confined mode comes back as
                    // locked; any other saved mode is passed as unlocked.
                    gc.SetCursorLocked(_priorLock == CursorLockMode.Confined);
                }
                catch
                {
                    Cursor.visible = _priorVisible;
                    Cursor.lockState = _priorLock;
                }

                try
                {
                    // Restores the named cursor only when Acquire captured a non-empty name,
                    // passing true as the second argument.
                    if (gc.mouseCursorSet != null && _capturedCursorName && !string.IsNullOrEmpty(_priorCursorName))
                        gc.mouseCursorSet.SetCursor(_priorCursorName, true);
                }
                catch { }
            }
            else
            {
                Cursor.visible = _priorVisible;
                Cursor.lockState = _priorLock;
            }
            // Clears the capture so that a later Acquire starts fresh.
            _capturedCursorName = false;
            _priorCursorName = null;
            Log.Debug("Panel released the pointer; the game has control again.");
        }

        /// <summary>
        /// Per-frame upkeep while held. The cursor is forced back each call in case something
        /// re-hides or re-locks it. Toggling either setting while the panel is open takes effect
        /// here; for example, turning pause off mid-session calls ResumeTime and restores the saved
        /// scale.
        /// </summary>
        public static void Tick()
        {
            if (!_held) return;

            if (!Cursor.visible) Cursor.visible = true;
            if (Cursor.lockState != CursorLockMode.None) Cursor.lockState = CursorLockMode.None;

            GameController gc = GameRefs.GC;
            if (S.BlockGameInputWhileOpen.V)
            {
                if (!_inputBlocked) BlockInput(gc);
            }
            else if (_inputBlocked)
            {
                UnblockInput(gc);
            }

            if (S.PauseGameWhileOpen.V)
            {
                if (!_timePaused) PauseTime();
            }
            else if (_timePaused)
            {
                ResumeTime();
            }
        }

        /// <summary>
        /// Does a full Release when held; otherwise it only undoes a block or pause that was left
        /// set without a hold.
        /// </summary>
        public static void ForceRelease()
        {
            if (_held) Release();
            else
            {
                if (_inputBlocked) UnblockInput(GameRefs.GC);
                if (_timePaused) ResumeTime();
            }
        }

        private static void CaptureCursorName(GameController gc)
        {
            // Reset first, so a null gc or a missing cursor set leaves nothing captured and
            // Release skips restoring the cursor image.
            _capturedCursorName = false;
            _priorCursorName = null;
            if (gc == null) return;
            try
            {
                if (gc.mouseCursorSet == null) return;
                _priorCursorName = gc.mouseCursorSet.curCursor;
                _capturedCursorName = !string.IsNullOrEmpty(_priorCursorName);
            }
            catch { }
        }

        private static void BlockInput(GameController gc)
        {
            if (gc == null) return;
            try
            {
                PlayerControl pc = gc.playerControl;
                if (pc == null) return;

                // Rebuilt on each call, so only the players found this time are recorded.
                _blockedCount = 0;
                if (gc.playerAgentList != null)
                {
                    for (int i = 0; i < gc.playerAgentList.Count && _blockedCount < _blockedPlayers.Length; i++)
                    {
                        Agent a = gc.playerAgentList[i];
                        // Skips null entries, non-local agents and agents whose isPlayer is zero
                        // or less. isPlayer is one-based, so isPlayer 2 blocks index 1.
                        if (a == null || !a.localPlayer || a.isPlayer <= 0) continue;
                        int player = a.isPlayer - 1;
                        if (player < 0) continue;
                        pc.SetCantPressGameplayButtons("Chatlog", 1, player);
                        _blockedPlayers[_blockedCount++] = player;
                    }
                }
                // When no local player was found, index 0 is blocked instead, so at least one
                // player is always covered.
                if (_blockedCount == 0)
                {
                    pc.SetCantPressGameplayButtons("Chatlog", 1, 0);
                    _blockedPlayers[_blockedCount++] = 0;
                }
                _inputBlocked = true;
            }
            catch { _inputBlocked = false; }
        }

        private static void UnblockInput(GameController gc)
        {
            // Nothing is recorded as blocked, so it only resets the count.
            if (!_inputBlocked) { _blockedCount = 0; return; }
            try
            {
                PlayerControl pc = gc != null ? gc.playerControl : null;
                if (pc != null)
                {
                    for (int i = 0; i < _blockedCount; i++)
                        pc.SetCantPressGameplayButtons("Chatlog", 0, _blockedPlayers[i]);
                }
            }
            catch { }
            // The flags are cleared even if unblocking threw or gc was null, so a later BlockInput
            // starts over.
            _blockedCount = 0;
            _inputBlocked = false;
        }

        private static void PauseTime()
        {
            if (_timePaused) return;
            // In a networked game timeScale is left untouched and _timePaused stays false, so
            // ResumeTime has nothing to undo.
            if (NetGuardIsNetworked()) return;
            _priorTimeScale = Time.timeScale;
            // A scale of 0 or less is saved as 1, so resuming never restores a frozen game.
            if (_priorTimeScale <= 0f) _priorTimeScale = 1f;
            Time.timeScale = 0f;
            _timePaused = true;
        }

        private static void ResumeTime()
        {
            if (!_timePaused) return;
            Time.timeScale = _priorTimeScale <= 0f ? 1f : _priorTimeScale;
            _timePaused = false;
        }

        private static bool NetGuardIsNetworked()
        {
            // Any exception while reading the guard counts as not networked, so pausing is
            // allowed.
            try { return Systems.NetGuard.InNetworkedGame; }
            catch { return false; }
        }
    }
}
