/*
 * Checks that starting writes a config file with one "key = value" line per setting. It also
 * checks that Save Now in the F6 window writes changes, that a restart reads them back, and that a
 * hand-edited value is read, clamped to its range, or replaced by its default.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UngodlyStreetsOfRogueAI;
using UngodlyStreetsOfRogueAI.Cfg;
using Xunit;

// Job 2: the config file.
public class ConfigTests : Host
{
    [Fact]
    public void StartWritesEverySettingAndSaveNowKeepsChanges()
    {
        Start();
        string cfg = File.ReadAllText(CfgPath);
        // Counts the non-comment assignment lines; there must be exactly one for each registered
        // setting.
        Assert.Equal(S.All.Count, cfg.Split('\n').Count(l => l.Contains(" = ") && !l.StartsWith("#")));
        Assert.Contains("[02 - Skill]", cfg);
        Assert.Contains("## Range: 0.1 to 3.\n# Default value: 1\nAccuracy = 1\n", cfg);

        S.SightingShareRange.V = 20.5f;
        Input.Press(KeyCode.F6);
        Frames(1);
        GUI.Click("Save Now");
        Frames(1);
        Assert.Contains("ShareRange = 20.5\n", File.ReadAllText(CfgPath));

        Stop();
        // The in-memory value is changed after Stop, so the assertion after restarting proves that
        // 20.5 came from the file.
        S.SightingShareRange.V = 12f;
        Start(street: false);
        Assert.Equal(20.5f, S.SightingShareRange.V);
    }

    [Theory]
    [InlineData("2.5", 2.5f)]   // read as written
    [InlineData("99", 3f)]      // clamped into its range
    [InlineData("lots", 1f)]    // not a number: the default
    public void EditedValueIsReadAtTheNextStart(string accuracy, float expected)
    {
        Directory.CreateDirectory(Dir);
        File.WriteAllText(CfgPath, "[01 - General]\nSkillProfile = Custom\n\n[02 - Skill]\nAccuracy = " + accuracy + "\n");

        Start(street: false);

        Assert.Equal(SkillProfile.Custom, S.Profile.V);
        Assert.Equal(expected, S.SkillAccuracy.V);
    }
}
