// Stand-in for the Unity engine (a host, not rebuilt): EngineHost (the host's handle on the frame loop), Time, Input,
// Screen, Application, Debug and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 30f;
        public static readonly List<string> Log = new List<string>();
        public static Action<string> OnLog;
        public static bool QuitRequested;

        public static void Reset(string dataPath)
        {
            World.Clear();
            Log.Clear();
            Time.Reset();
            Input.Reset();
            Screen.width = 1080; Screen.height = 1920;
            Directory.CreateDirectory(dataPath);
            World.dataPath = dataPath;
            PlayerPrefs.Load();
            QuitRequested = false;
            AndroidActivity.Reset();
            WWW.Reset();
        }
        public static void Frame() => World.Frame(FrameTime);
        public static void Run(float seconds)
        {
            World.Touch();
            float end = Time.time + seconds - FrameTime * 0.5f;
            while (Time.time < end) Frame();
        }
        public static void Post(Action action) { World.Touch(); World.posted.Add(action); }
        public static void RegisterResource(string path, Object asset)
        {
            if (asset is GameObject g) { g.transform.parent = null; World.Transition(g, () => g.isAsset = true); }
            World.resources[path] = asset;
        }
        public static void PressButton(string name) { World.Touch(); Input.pendingButtons.Add(name); }
        public static void SetMouse(Vector3 screenPosition, bool held) { World.Touch(); Input.pendingMouse.Enqueue((screenPosition, held)); }
        public static IEnumerable<GameObject> RootObjects => World.Roots();

        internal static void AddLog(string line)
        {
            Log.Add(line);
            if (OnLog != null) OnLog(line); else Console.Error.WriteLine(line);
        }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static int frameCount { get; private set; }
        internal static void Reset() { time = deltaTime = 0; frameCount = 0; }
        internal static void Advance(float dt) { frameCount++; deltaTime = dt; time += deltaTime; }
    }

    public static class Input
    {
        internal static readonly Queue<(Vector3 pos, bool held)> pendingMouse = new Queue<(Vector3, bool)>();
        internal static HashSet<string> pendingButtons = new HashSet<string>();
        static HashSet<string> buttons = new HashSet<string>();
        static bool held, down, up;
        public static Vector3 mousePosition { get; private set; }
        /// <summary>
        /// Only button 0 is tracked; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        /// <summary>
        /// Any name pressed through PressButton counts for that one frame; Unity throws for a name
        /// not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttons.Contains(buttonName);
        internal static void Reset() { pendingMouse.Clear(); pendingButtons.Clear(); buttons.Clear(); held = down = up = false; mousePosition = Vector3.zero; }
        internal static void NextFrame()
        {
            buttons = pendingButtons; pendingButtons = new HashSet<string>();
            bool was = held;
            if (pendingMouse.Count > 0) { var m = pendingMouse.Dequeue(); mousePosition = m.pos; held = m.held; }
            down = held && !was; up = !held && was;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1080;
        public static int height { get; internal set; } = 1920;
        /// <summary>
        /// The fullscreen flag is ignored.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
    }

    public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }

    public static class Application
    {
        /// <summary>
        /// Always Android here.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static string persistentDataPath { get { World.Touch(); return World.dataPath; } }
        /// <summary>
        /// Only raises QuitRequested instead of closing the application as Unity does.
        /// </summary>
        public static void Quit() => EngineHost.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => EngineHost.AddLog(Str(message));
        public static void LogWarning(object message) => EngineHost.AddLog("Warning: " + Str(message));
        public static void LogError(object message) => EngineHost.AddLog("Error: " + Str(message));
        public static void LogException(Exception e, Object context)
        {
            var at = e.StackTrace?.Split('\n').Select(l => l.Trim()).FirstOrDefault(l => l.Length > 0);
            EngineHost.AddLog("Exception: " + e.GetType().Name + ": " + e.Message + (context is null ? "" : " [" + context.GetType().Name + " on " + context.name + "]") + (at == null ? "" : " " + at));
        }
        static string Str(object m) => m is null ? "Null" : m.ToString();
    }

    public static class Resources
    {
        public static Object Load(string path) { World.Touch(); return World.resources.TryGetValue(path, out var o) && !Object.Dead(o) ? o : null; }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        /// <summary>
        /// Frees nothing here, unlike Unity.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
    }
}
