// Plays the mod loader and the game on the stand-ins in stubs/, and reads the user's keys and clicks as
// commands, one a line, from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    const string Usage = "commands: frames N | key NAME | click TEXT | type N TEXT | screen | world | scene TYPE | bind ACTION KEY | quit";

    public static void Main()
    {
        // The loader object is kept so it can be destroyed after input ends. The "Normal" scene is
        // loaded once, before any command is read.
        GameObject loader = Street.LoadPlugin();
        GameController gc = Street.Build();
        Street.Load(gc, "Normal");

        string line;
        // The loop reads until standard input ends, when ReadLine gives null, so a piped script of
        // commands runs to its end. Blank lines are skipped and every other line is echoed first.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            Console.WriteLine("> " + line);
            // The line splits at the first space only, so "click Start game" gives the command
            // "click" and the argument "Start game".
            string[] parts = line.Split(' ', 2);
            string arg = parts.Length > 1 ? parts[1] : "";
            if (parts[0] == "quit") break;
            // An unknown command, or an argument that does not parse, prints the usage line, and
            // reading goes on.
            if (!Run(gc, parts[0], arg)) Console.WriteLine(Usage);
        }
        UnityEngine.Object.Destroy(loader);
        // This counts the patched methods whose patch info still lists at least one owner, so it
        // shows how many hooks outlived the loader.
        Console.WriteLine("Plug-in destroyed: " + HarmonyLib.Harmony.GetAllPatchedMethods().Count(m => HarmonyLib.Harmony.GetPatchInfo(m).Owners.Count > 0)
            + " hooks left, time scale "
            + Time.timeScale + ", cursor " + (Cursor.visible ? "visible" : "hidden") + ".");
    }

    static bool Run(GameController gc, string command, string arg)
    {
        // Two-part commands split the argument once more. "type 2 hi there" gives field 2 and the
        // text "hi there", and "bind Attack mouse1" gives the action "Attack" and the key
        // "mouse1".
        string[] two = arg.Split(' ', 2);
        int n;
        KeyCode key;
        switch (command)
        {
            case "frames":
                if (!int.TryParse(arg, out n)) return false;
                // Each step passes a fixed 1/60 to Engine.Frame, so "frames 120" makes 120 such
                // calls.
                for (int i = 0; i < n; i++) Engine.Frame(1f / 60f);
                return true;
            case "key":
                // Key names match without regard to case, so "escape" gives KeyCode.Escape.
                if (!Enum.TryParse(arg, true, out key)) return false;
                Input.Press(key);
                return true;
            case "click":
                GUI.Click(arg);
                return arg.Length > 0;
            case "type":
                if (two.Length < 2 || !int.TryParse(two[0], out n)) return false;
                GUI.Type(n, two[1]);
                return true;
            case "screen":
                // GroupBy keeps rows in the order they were first drawn, so the controls of the
                // last pass print top to bottom, one horizontal group per line.
                foreach (var row in GUI.Drawn.GroupBy(c => c.Row))
                    Console.WriteLine("  " + string.Join("  ", row.Select(Show)));
                return true;
            case "world":
                // The invariant culture keeps dots as decimal points on any machine locale. An
                // agent without an opponent shows "-".
                foreach (Agent a in gc.agentList)
                    Console.WriteLine(string.Format(CultureInfo.InvariantCulture,
                        "  #{0} {1,-10} at {2} health {3,3} opponent {4,-4} inCombat {5,-5} hearing {6:0.00} LOS {7:0.00} shots {8}",
                        a.agentID, a.agentName, a.tr.position, a.health, a.opponent != null ? "#" + a.opponent.agentID : "-",
                        a.inCombat, a.hearingRange, a.movement.lastCheckRange, a.shotsFired));
                return true;
            case "scene":
                if (arg.Length == 0) return false;
                Street.Load(gc, arg);
                return true;
            case "bind":
                if (two.Length < 2 || !Enum.TryParse(two[1], true, out key)) return false;
                // key.ToString() stores the enum's own spelling, so "mouse1" is rebound as
                // "Mouse1".
                cInput.ChangeKey(two[0], key.ToString());
                return true;
        }
        return false;
    }

    static string Show(GUI.Control c)
    {
        switch (c.Kind)
        {
            case "window": return "== " + c.Text + " ==";
            case "button": return c.Enabled ? "[" + c.Text + "]" : "(" + c.Text + ")";
            case "toggle": return (c.Value == "on" ? "[x] " : "[ ] ") + c.Text;
            case "field": return "{" + c.Text + ": " + c.Value + "}";
            case "slider": return "<" + c.Value + ">";
            default: return c.Text;
        }
    }
}
