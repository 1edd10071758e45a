// The start: loads the launch scene, runs frames and reads one command a line from standard input:
//   click PATH (under UI Root), back (the back key), wait SECONDS.
// The game's log lines print as they come; after each command, the active panels.
// Data folder (PlayerPrefs): --data DIR, else $DRESSUP_DATA, else "data" beside the program.
using System;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        int at = Array.IndexOf(args, "--data");
        string data = at >= 0 && at + 1 < args.Length ? args[at + 1]
            : Environment.GetEnvironmentVariable("DRESSUP_DATA") is string env && env != "" ? env
            : Path.Combine(AppContext.BaseDirectory, "data");
        EngineHost.Reset(Path.GetFullPath(data));
        EngineHost.OnLog = l => Console.WriteLine("  " + l);
        Console.WriteLine("> (launch)");
        LaunchScene.Build();
        EngineHost.Run(0.2f);
        Report();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Execute(line);
            Report();
        }
        if (EngineHost.QuitRequested) Console.WriteLine("quit");
        return 0;
    }

    static void Execute(string line)
    {
        string[] parts = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = parts.Length > 1 ? parts[1].Trim() : "";
        switch (parts[0])
        {
            case "click": Click(arg); break;
            case "back": EngineHost.PressButton("Cancel"); EngineHost.Frame(); break;
            case "wait":
                if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s) && s >= 0) EngineHost.Run(s);
                else Console.WriteLine("  ! wait needs seconds, e.g. wait 2");
                break;
            default: Console.WriteLine("  ! unknown command (click PATH, back, wait SECONDS)"); break;
        }
    }

    static void Click(string path)
    {
        GameObject go = path == "" ? null : LaunchScene.Find(path);
        if (go == null) { Console.WriteLine("  ! no object at " + path); return; }
        bool done = (go.GetComponent<BoxCollider>() != null || go.GetComponent<Button>() != null) && UICamera.Click(go);
        if (!done) Console.WriteLine("  ! not clickable now: " + path + (go.activeInHierarchy ? "" : " (hidden)"));
        EngineHost.Frame();
    }

    static void Report() => Console.WriteLine("  panels: " + string.Join(" ", LaunchScene.ActivePanels()));
}
