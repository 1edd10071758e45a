// The start: loads the launch scene, runs frames and reads one command a line from standard input:
//   click PATH (under UI Root), drag PATH ONTO [SECONDS] (held SECONDS at ONTO before release),
//   back (the back key), wait SECONDS.
// The game's log lines print as they come; after each command, its calls to the Android side and the active panels.
// Data folder (PlayerPrefs): --data DIR, else $DRESSUP_DATA, else "data" beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Index of the first Android call not yet printed. Report moves it forward, so each call
    /// prints only once.
    /// </summary>
    static int reportedCalls;

    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        // The world is reset with the absolute data folder before anything is built.
        EngineHost.Reset(Path.GetFullPath(DataFolder(args)));
        // The log hook is set before Build, so log lines during launch also print, indented.
        EngineHost.OnLog = l => Console.WriteLine("  " + l);
        Console.WriteLine("> (launch)");
        LaunchScene.Build();
        // Runs 0.2 s of frames after the scene wakes, then prints the launch report.
        EngineHost.Run(0.2f);
        Report();
        string line;
        // QuitRequested is checked before each read, so a command that asks to quit ends the loop
        // without reading more. End of input also ends it.
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and "#" lines are neither echoed nor reported.
            if (line == "" || line.StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Execute(line);
            Report();
        }
        if (EngineHost.QuitRequested)
        {
            Console.WriteLine("quit");
        }
        // Returns 0 both at end of input and on quit.
        return 0;
    }

    static string DataFolder(string[] args)
    {
        // Only the first "--data" counts. If it is the last argument, its value is missing and the
        // environment variable is tried next.
        int at = Array.IndexOf(args, "--data");
        if (at >= 0 && at + 1 < args.Length)
        {
            return args[at + 1];
        }
        string env = Environment.GetEnvironmentVariable("DRESSUP_DATA");
        if (!string.IsNullOrEmpty(env))
        {
            return env;
        }
        // The fallback is relative to the program's folder, not the working directory.
        return Path.Combine(AppContext.BaseDirectory, "data");
    }

    static void Execute(string line)
    {
        // The line is already trimmed and not empty, so parts[0] is the command word, matched
        // exactly. Everything after the first space stays in arg.
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        float seconds;
        switch (parts[0])
        {
            case "click":
                Click(arg);
                break;
            case "drag":
                Drag(arg.Split(' ', StringSplitOptions.RemoveEmptyEntries));
                break;
            case "back":
                // Presses the "Cancel" virtual button, then runs one frame.
                EngineHost.PressButton("Cancel");
                EngineHost.Frame();
                break;
            case "wait":
                if (Seconds(arg, out seconds))
                {
                    EngineHost.Run(seconds);
                }
                else
                {
                    Console.WriteLine("  ! wait needs seconds, e.g. wait 2");
                }
                break;
            default:
                Console.WriteLine("  ! unknown command (click PATH, drag PATH ONTO [SECONDS], back, wait SECONDS)");
                break;
        }
    }

    static bool Seconds(string text, out float seconds)
    {
        // Invariant culture means "0.5" parses but "0,5" does not; negative values are rejected.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) && seconds >= 0;
    }

    static GameObject FindObject(string path)
    {
        // An empty path skips the search, so "click" with no argument reports that nothing was
        // found.
        GameObject go = path == "" ? null : LaunchScene.Find(path);
        if (go == null)
        {
            Console.WriteLine("  ! no object at " + path);
        }
        return go;
    }

    static void NotNow(GameObject go, string path)
    {
        // " (hidden)" is added when the object or one of its parents is inactive.
        Console.WriteLine("  ! not clickable now: " + path + (go.activeInHierarchy ? "" : " (hidden)"));
    }

    static void Click(string path)
    {
        GameObject go = FindObject(path);
        if (go == null)
        {
            return;
        }
        // A click is attempted only on objects with a BoxCollider or a UI Button. If
        // UICamera.Click returns false, the object is also reported. A frame runs in every case.
        bool clickable = go.GetComponent<BoxCollider>() != null || go.GetComponent<Button>() != null;
        if (!clickable || !UICamera.Click(go))
        {
            NotNow(go, path);
        }
        EngineHost.Frame();
    }

    static void Drag(string[] args)
    {
        float hold = 0;
        // Two or three words are accepted; the third must be non-negative seconds, and hold stays
        // 0 without it. && binds before ||.
        if (args.Length < 2 || args.Length > 3 || args.Length == 3 && !Seconds(args[2], out hold))
        {
            Console.WriteLine("  ! drag needs PATH ONTO [SECONDS]");
            return;
        }
        GameObject go = FindObject(args[0]);
        // ONTO is looked up only if PATH was found, so a missing PATH prints a single message.
        GameObject onto = go == null ? null : FindObject(args[1]);
        if (onto == null)
        {
            return;
        }
        if (!UICamera.CanReceive(go))
        {
            NotNow(go, args[0]);
            return;
        }
        // The drag ends at ONTO's world position, and ONTO is held there for hold seconds.
        UICamera.Drag(go, onto.transform.position, 5, hold);
        EngineHost.Frame();
    }

    static void Report()
    {
        while (reportedCalls < AndroidActivity.Calls.Count)
        {
            Console.WriteLine("  android: " + AndroidActivity.Calls[reportedCalls]);
            reportedCalls++;
        }
        // Always printed after the Android calls, even when no panel is active.
        Console.WriteLine("  panels: " + string.Join(" ", LaunchScene.ActivePanels()));
    }
}
