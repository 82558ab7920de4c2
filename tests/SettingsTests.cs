/*
 * Checks the skill presets, slider ranges and type-checked boxed writes of the settings. The tests
 * work through the panel's buttons, through Plugin.ApplyProfile and directly on the Opt objects.
 */
using System;
using UnityEngine;
using UngodlyStreetsOfRogueAI;
using UngodlyStreetsOfRogueAI.Cfg;
using Xunit;

public class SettingsTests : Host
{
    [Fact] // Job 3: difficulty presets, from the panel's buttons
    public void PresetButtonsWriteTheSkillValues()
    {
        Start();
        Input.Press(KeyCode.F6);
        Frames(1);

        GUI.Click("Ruthless");
        Frames(2);
        Assert.Equal(SkillProfile.Ruthless, S.Profile.V);
        Assert.Equal(1.35f, S.SkillCompetence.V);
        Assert.Equal(1.3f, S.SkillAccuracy.V);
        Assert.Equal(0.06f, S.SkillMistakeChance.V);

        // Reapply Preset overwrites a hand edit with the preset's value.
        S.SkillAccuracy.V = 2f;
        GUI.Click("Reapply Preset");
        Frames(1);
        Assert.Equal(1.3f, S.SkillAccuracy.V);

        // Under Custom, ApplyProfile(true) leaves the hand-set 2 alone.
        GUI.Click("Custom");
        Frames(2);
        S.SkillAccuracy.V = 2f;
        Frames(1);
        Plugin.ApplyProfile(true);
        Assert.Equal(2f, S.SkillAccuracy.V);
    }

    [Fact]
    public void EveryPresetStaysInsideTheSliderRanges()
    {
        Start(street: false);
        foreach (SkillProfile p in Enum.GetValues(typeof(SkillProfile)))
        {
            // Custom has no values of its own to check.
            if (p == SkillProfile.Custom) continue;
            S.Profile.V = p;
            Plugin.ApplyProfile(true);
            foreach (Opt<float> o in new[] { S.SkillCompetence, S.SkillReactionSpeed, S.SkillAccuracy, S.SkillMemory, S.SkillDiscipline, S.SkillMistakeChance })
                Assert.InRange(o.V, (float)o.Min, (float)o.Max);
        }
    }

    [Fact]
    public void RangesClampAndAppearInTheHelp()
    {
        Start(street: false);
        // Out-of-range writes clamp, here to the 0.1 minimum and the 500 maximum.
        S.SkillAccuracy.V = -4f;
        Assert.Equal(0.1f, S.SkillAccuracy.V);
        S.MaxLosChecksPerFrame.V = 9000;
        Assert.Equal(500, S.MaxLosChecksPerFrame.V);
        // The range is appended to the help text. MasterEnable's description equals its Help
        // unchanged, so no range line is added for it.
        Assert.EndsWith("\nRange: 5 to 500.", S.MaxLosChecksPerFrame.Entry.Description.Description);
        Assert.Equal(S.MasterEnable.Help, S.MasterEnable.Entry.Description.Description);
    }

    [Fact] // an error the code catches
    public void ValueOfTheWrongTypeLeavesTheSettingUnchanged()
    {
        Start(street: false);
        IOpt accuracy = S.SkillAccuracy;
        accuracy.BoxedValue = 1.5f;
        accuracy.BoxedValue = "fast";
        // An int is not taken as a float, so the 2 is rejected like the string and 1.5 remains.
        accuracy.BoxedValue = 2;
        Assert.Equal(1.5f, S.SkillAccuracy.V);
        accuracy.Reset();
        Assert.Equal(1f, S.SkillAccuracy.V);
    }
}
