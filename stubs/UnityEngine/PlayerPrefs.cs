// Stand-in for the Unity engine (a host, not rebuilt): PlayerPrefs kept in Application.persistentDataPath/PlayerPrefs.txt,
// one key a line as "int Key=5", "float Key=0.5" or "string Key=text" (\\, \n, \r and \= escaped), written on every change.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static PlayerPrefs() => World.Touch();
        static string FilePath => Path.Combine(World.dataPath, "PlayerPrefs.txt");

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
            {
                int sp = line.IndexOf(' ');
                if (sp < 0) continue;
                var (key, rest) = Unescape(line.Substring(sp + 1), true);
                var (val, _) = Unescape(rest, false);
                var type = line.Substring(0, sp);
                if (type == "int" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) values[key] = i;
                else if (type == "float" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) values[key] = f;
                else if (type == "string") values[key] = val;
            }
        }
        static (string, string) Unescape(string s, bool stopAtEquals)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '\\' && i + 1 < s.Length) { c = s[++i]; sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c); }
                else if (c == '=' && stopAtEquals) return (sb.ToString(), s.Substring(i + 1));
                else sb.Append(c);
            }
            return (sb.ToString(), "");
        }
        static string Escape(string s, bool key) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", key ? "\\=" : "=");
        public static void Save()
        {
            Directory.CreateDirectory(World.dataPath);
            File.WriteAllLines(FilePath, values.Select(kv =>
                (kv.Value is int ? "int " : kv.Value is float ? "float " : "string ") + Escape(kv.Key, true) + "=" +
                Escape(kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture), false)), new UTF8Encoding(false));
        }
        /// <summary>
        /// Unlike Unity, which writes its preferences to disk only on Save or when the application
        /// quits, each set here rewrites the whole file at once, and so does a DeleteKey that
        /// removes a key.
        /// </summary>
        static void Set(string key, object value) { values[key] = value; Save(); }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteKey(string key) { if (values.Remove(key)) Save(); }
    }
}
