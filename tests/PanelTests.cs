/*
 * Drives the settings panel through the simulated host. Keys and clicks go in through Input and
 * GUI, and each is followed by a frame so the panel reacts. Assertions then read back what
 * GUI.Drawn recorded, along with the game state the panel touches. The cInput bindings Test0 to
 * Test12 are shared between tests: the clash tests fill them before Start so the start-up hotkey
 * check sees them, and Dispose empties them again. Every test calls Start before any frame, key or
 * click.
 */
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using UngodlyStreetsOfRogueAI.Cfg;
using UngodlyStreetsOfRogueAI.Gui;
using UngodlyStreetsOfRogueAI.Systems;
using Xunit;

// The settings panel, its hotkey and the corner badge, driven by keys and clicks.
public class PanelTests : Host
{
    /// <summary>
    /// Matches a control's whole text, so labels with variable endings are checked with StartsWith
    /// instead.
    /// </summary>
    static bool Shows(string text) { return GUI.Drawn.Any(c => c.Text == text); }

    /// <summary>
    /// The frame after the press is what lets the panel see the key; without it the assertions
    /// would read the state from before the panel reacted.
    /// </summary>
    static void Press(KeyCode key) { Input.Press(key); Frames(1); }

    static void Click(string text) { GUI.Click(text); Frames(1); }

    /// <summary>
    /// Clears all thirteen Test bindings, the most any test sets, so a key taken here cannot push
    /// the hotkey off F6 in the next test.
    /// </summary>
    public override void Dispose()
    {
        for (int i = 0; i < 13; i++) cInput.ChangeKey("Test" + i, "");
        base.Dispose();
    }

    [Fact] // Job 12: settings panel
    public void HotkeyOpensThePanelPausesAndBlocksThenRestores()
    {
        Start();
        Frames(2);
        Press(KeyCode.F6);
        // Read after opening, so the unchanged value ten frames later shows that a time scale of 0
        // really stops game time.
        float before = Time.time;

        Assert.True(ConfigWindow.IsOpen);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Gc.playerControl.cantPressGameplayButtons[0]);
        Assert.True(Cursor.visible);
        Assert.Equal("Normal", Gc.mouseCursorSet.curCursor);
        Frames(10);
        Assert.Equal(before, Time.time);
        Click("Core");
        foreach (string text in new[] { "AI: ON", "Ruthless", "Status", "Help", "ACTIVE", "Core", "General", "Master switch", "Save Now", "Reset All", "Reapply Preset", "Close" })
            Assert.True(Shows(text), text);
        // The hook count matches the seven that start-up applies, and F6 reports no conflict
        // because no Test binding holds it in this test.
        Click("Diagnostics");
        Assert.True(Shows("7 applied, 0 failed"));
        Assert.True(Shows("[F6]  no conflict detected"));
        Click("  Enabled");                             // the first row's toggle
        Assert.False(S.ShowStatusBadge.V);
        Assert.True(Shows("Re-check hotkey now"));

        // The same key toggles the panel, and each assertion below checks that closing undoes one
        // change that opening made.
        Press(KeyCode.F6);
        Assert.False(ConfigWindow.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gc.playerControl.cantPressGameplayButtons[0]);
        Assert.Equal("Crosshair", Gc.mouseCursorSet.curCursor);
    }

    [Fact] // Job 13: hotkey check and rebinding
    public void ClashMovesTheHotkeyAndTheRowRebindsIt()
    {
        // Taking F6 before Start makes the start-up check find a clash, so the hotkey moves to the
        // first free fallback, F7, and the move is logged.
        cInput.ChangeKey("Test0", "F6");
        Start();
        Assert.Equal(KeyCode.F7, S.GuiHotkey.V);
        Assert.Contains("Panel hotkey moved to F7", Log.ToString());

        Press(KeyCode.F7);
        Click("Core");
        Click("Interface");
        // The hotkey row's button is labelled with the current key, and clicking it starts key
        // capture.
        Click("F7");
        Assert.True(ConfigWindow.IsCapturingKey);
        // A mouse button does not end capture; only the keyboard key that follows is taken as the
        // new binding.
        Press(KeyCode.Mouse0);
        Assert.True(ConfigWindow.IsCapturingKey);
        Press(KeyCode.F9);
        Assert.False(ConfigWindow.IsCapturingKey);
        Assert.Equal(KeyCode.F9, S.GuiHotkey.V);
        Assert.True(ConfigWindow.IsOpen);

        // Escape cancels a fresh capture and keeps F9 rather than binding Escape.
        Click("F9");
        Press(KeyCode.Escape);
        Assert.False(ConfigWindow.IsCapturingKey);
        Assert.Equal(KeyCode.F9, S.GuiHotkey.V);
    }

    [Fact]
    public void ClashWithEveryFallbackIsReported()
    {
        // Index 8 of this array is PageDown, so once Test8 is emptied PageDown is the only key in
        // the list left unbound.
        KeyCode[] taken = { KeyCode.F6, KeyCode.F7, KeyCode.F8, KeyCode.F9, KeyCode.F10, KeyCode.Insert, KeyCode.Home,
            KeyCode.PageUp, KeyCode.PageDown, KeyCode.End, KeyCode.Backslash, KeyCode.RightBracket, KeyCode.LeftBracket };
        for (int i = 0; i < taken.Length; i++) cInput.ChangeKey("Test" + i, taken[i].ToString());
        cInput.ChangeKey("Test8", "");
        Start(street: false);
        Assert.Equal(KeyCode.PageDown, S.GuiHotkey.V);

        // Taking PageDown as well and forcing a re-check leaves no free candidate. The hotkey
        // stays put, Resolved stays false, and the advice line is added to Conflicts.
        cInput.ChangeKey("Test8", "PageDown");
        HotkeyGuard.Check(true);
        Assert.Equal(KeyCode.PageDown, S.GuiHotkey.V);
        Assert.False(HotkeyGuard.Resolved);
        Assert.Contains("No free fallback key was available; rebind it yourself on this tab.", HotkeyGuard.Conflicts);
    }

    [Fact] // Job 14: corner badge
    public void BadgeShowsPresetCountAndHotkey()
    {
        Start();
        Frames(2);
        // On the default street the badge shows the Hardened preset, a count of 5 agents and the
        // current hotkey.
        Assert.True(Shows("UNGODLY AI") && Shows("Hardened  5 npcs") && Shows("[F6]"));
        // The live readout lines only appear after ShowLiveReadout is switched on.
        Assert.DoesNotContain(GUI.Drawn, c => c.Text.StartsWith("alerted "));

        S.ShowLiveReadout.V = true;
        Frames(1);
        foreach (string line in new[] { "alerted ", "aggressive ", "cycle " })
            Assert.Contains(GUI.Drawn, c => c.Text.StartsWith(line));
        S.MasterEnable.V = false;
        Frames(1);
        Assert.True(Shows("off"));
    }

    [Fact] // Job 15: shutdown
    public void ShutdownRestoresTheGameAndRemovesTheHooks()
    {
        Start();
        Frames(2);
        Press(KeyCode.F6);
        Agent cop = A(3);

        // Stop is called with the panel open to check that shutdown also undoes the pause and
        // input block.
        Stop();

        Assert.False(ConfigWindow.IsOpen);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Gc.playerControl.cantPressGameplayButtons[0]);
        Assert.Null(AiRuntime.PeekState(cop));
        // Once shut down, the arbitration hook no longer creates state, unlike at start-up.
        // SetPersonalCooldown also gives 0.3, the value set with no hook in place.
        cop.brain.GoalArbitrate();
        Assert.Null(AiRuntime.PeekState(cop));
        cop.combat.SetPersonalCooldown();
        Assert.Equal(0.3f, cop.combat.personalCooldown);
    }

    [Fact]
    public void SearchAndResetButtons()
    {
        Start();
        Press(KeyCode.F6);
        // Field 1 is the search box. The search matches keys, labels in any letter case, and help
        // text.
        GUI.Type(1, "raycast");                         // found only in help texts
        Frames(1);
        Assert.True(Shows("Sight checks per frame across everybody"));
        Assert.Contains(GUI.Drawn, c => c.Text.StartsWith("Search results ("));
        GUI.Type(1, "PauseWhileOpen");                  // a key
        Frames(1);
        Assert.True(Shows("Search results (1)") && Shows("Pause while the panel is open"));
        GUI.Type(1, "PANEL HOTKEY");                    // a label, in any case
        Frames(1);
        Assert.True(Shows("Search results (1)") && Shows("Panel hotkey"));
        Click("Clear");

        Click("Targeting");
        S.TargetSwitchCooldown.V = 5f;
        S.AttentionRate.V = 3f;
        // Reset Tab puts TargetSwitchCooldown back to 1.5. AttentionRate keeps its 3, so it is not
        // among the settings this tab resets; Reset All later brings it back to 1.
        Click("Reset Tab");
        Assert.Equal(1.5f, S.TargetSwitchCooldown.V);
        Assert.Equal(3f, S.AttentionRate.V);
        Click("Reset All");
        Assert.Equal(1f, S.AttentionRate.V);
    }

    [Fact] // an error the code catches
    public void NumberFieldTakesTypedValuesAndIgnoresText()
    {
        Start(street: false);
        // The Custom profile keeps a typed skill value from being rewritten by a preset.
        S.Profile.V = SkillProfile.Custom;
        Press(KeyCode.F6);
        Click("Core");
        Click("Difficulty");
        GUI.Type(4, "2.5");                             // after Search, Competence and Reaction
        Frames(1);
        Assert.Equal(2.5f, S.SkillAccuracy.V);
        // Text that does not parse leaves the last good value, 2.5, in place.
        GUI.Type(4, "sharp");
        Frames(1);
        Assert.Equal(2.5f, S.SkillAccuracy.V);
        // 99 is clamped to the slider's maximum of 3.
        GUI.Type(4, "99");
        Frames(1);
        Assert.Equal(3f, S.SkillAccuracy.V);
        GUI.Type(4, "");
        Frames(2);
        // Typing "0" alone clamps the value to the 0.1 minimum. If the field then redrew "0.1",
        // the next key would build "0.1.", and the loop would not end at 0.25. The assertion
        // therefore shows that the field keeps the text being typed.
        foreach (char key in "0.25")                    // a key at a time, onto what the field shows
        {
            GUI.Type(4, GUI.Drawn.First(c => c.Kind == "field" && c.Text == "4").Value + key);
            Frames(2);
        }
        Assert.Equal(0.25f, S.SkillAccuracy.V);
    }

    [Fact]
    public void AnotherSuchPanelOpenKeepsThisOneShut()
    {
        Start(street: false);
        // An assembly named like this plug-in that holds an open ConfigWindow makes this panel
        // refuse both the hotkey and Open(). The finally block clears the flag again, because the
        // emitted type lives for the rest of the process.
        FieldInfo open = OtherPanel();
        open.SetValue(null, true);
        try
        {
            Press(KeyCode.F6);
            Assert.False(ConfigWindow.IsOpen);
            ConfigWindow.Open();
            Assert.False(ConfigWindow.IsOpen);
        }
        finally { open.SetValue(null, false); }
        Press(KeyCode.F6);
        Assert.True(ConfigWindow.IsOpen);
    }

    /// <summary>
    /// Cached so that every call reuses the one emitted type instead of defining another assembly.
    /// </summary>
    static FieldInfo _otherOpen;

    /// <summary>A second loaded panel: an assembly named like this one with a ConfigWindow whose IsOpen can be set.</summary>
    static FieldInfo OtherPanel()
    {
        if (_otherOpen != null) return _otherOpen;
        // Run access keeps the assembly in memory only.
        var asm = AssemblyBuilder.DefineDynamicAssembly(new AssemblyName("UngodlyOtherPanel"), AssemblyBuilderAccess.Run);
        TypeBuilder tb = asm.DefineDynamicModule("m").DefineType("ConfigWindow", TypeAttributes.Public);
        FieldBuilder field = tb.DefineField("open", typeof(bool), FieldAttributes.Public | FieldAttributes.Static);
        MethodBuilder get = tb.DefineMethod("get_IsOpen", MethodAttributes.Public | MethodAttributes.Static | MethodAttributes.SpecialName, typeof(bool), null);
        ILGenerator il = get.GetILGenerator();
        // The getter just returns the static field, so setting the field through reflection is
        // enough to open or close the fake panel.
        il.Emit(OpCodes.Ldsfld, field);
        il.Emit(OpCodes.Ret);
        tb.DefineProperty("IsOpen", PropertyAttributes.None, typeof(bool), null).SetGetMethod(get);
        // The field is looked up on the created type, because the builder's field cannot hold a
        // value.
        return _otherOpen = tb.CreateType().GetField("open");
    }
}
