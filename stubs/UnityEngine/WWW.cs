// Stand-in for the Unity engine (a host, not rebuilt): WWW doing real HTTP (HttpClient) and file: requests, WWWForm,
// the versioned download cache (files under persistentDataPath/UnityCache), AssetBundle, and JsonUtility (System.Text.Json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>
    /// Runs the game's web requests. file: URLs are read at once; others go through one shared
    /// HttpClient as GET, or as POST when a form is given, and wait in a list that the frame loop
    /// waits on. Results show only once the task has completed. LoadFromCacheOrDownload saves
    /// successful downloads under a hash of the URL plus the version and reads that file back on
    /// later calls.
    /// </summary>
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        internal HttpContent Content() => new FormUrlEncodedContent(fields);
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        static readonly HttpClient http = new HttpClient { Timeout = TimeSpan.FromSeconds(60) };
        static readonly List<WWW> inFlight = new List<WWW>();
        readonly Task task;
        volatile float loaded;
        byte[] data;
        string err;
        Texture2D tex;
        AssetBundle bundle;
        public string url { get; }

        public WWW(string url) : this(url, (HttpContent)null, null) { }
        public WWW(string url, WWWForm form) : this(url, form.Content(), null) { }
        WWW(string url, HttpContent post, Dictionary<string, string> headers, string cacheFile = null)
        {
            World.Touch();
            this.url = url;
            if (url != null && url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
            {
                var path = Uri.TryCreate(url, UriKind.Absolute, out var u) ? u.LocalPath : url.Substring(5);
                try { data = File.ReadAllBytes(path); } catch (Exception e) { err = "Couldn't open file " + path + ": " + e.Message; }
                Store(cacheFile);
                return;
            }
            task = Fetch(post, headers, cacheFile);
            inFlight.Add(this);
        }
        async Task Fetch(HttpContent post, Dictionary<string, string> headers, string cacheFile)
        {
            try
            {
                using var req = new HttpRequestMessage(post == null ? HttpMethod.Get : HttpMethod.Post, url) { Content = post };
                if (headers != null) foreach (var h in headers) if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) post?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var resp = await http.SendAsync(req, HttpCompletionOption.ResponseHeadersRead).ConfigureAwait(false);
                long? length = resp.Content.Headers.ContentLength;
                using var stream = await resp.Content.ReadAsStreamAsync().ConfigureAwait(false);
                var ms = new MemoryStream();
                var buf = new byte[16384];
                int n;
                while ((n = await stream.ReadAsync(buf, 0, buf.Length).ConfigureAwait(false)) > 0)
                {
                    ms.Write(buf, 0, n);
                    if (length > 0) loaded = Math.Min(0.99f, (float)ms.Length / length.Value);
                }
                data = ms.ToArray();
                if (!resp.IsSuccessStatusCode) err = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                Store(cacheFile);
            }
            catch (Exception e) { err = e is TaskCanceledException ? "Request timeout" : e.InnerException?.Message ?? e.Message; }
        }
        void Store(string cacheFile)
        {
            if (cacheFile == null || err != null || data == null) return;
            try { Directory.CreateDirectory(Path.GetDirectoryName(cacheFile)); File.WriteAllBytes(cacheFile, data); } catch (IOException) { }
        }

        public bool isDone => task == null || task.IsCompleted;
        public float progress => isDone ? 1f : loaded;
        public string error => isDone ? err : null;
        public byte[] bytes => isDone && data != null ? data : new byte[0];
        public string text { get { var b = bytes; int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0; return Encoding.UTF8.GetString(b, skip, b.Length - skip); } }
        public Texture2D texture
        {
            get
            {
                if (tex != null || !isDone) return tex ?? new Texture2D(2, 2);
                tex = new Texture2D(2, 2);
                if (!tex.LoadImage(bytes)) { tex = new Texture2D(8, 8); tex.SetPixels(Enumerable.Repeat(Color.red, 64).ToArray()); }
                return tex;
            }
        }
        public AssetBundle assetBundle => bundle ??= isDone && err == null && data != null ? new AssetBundle(url) : null;
        public override bool keepWaiting => !isDone;
        /// <summary>
        /// Does nothing here, whereas Unity's Dispose aborts any running download and frees the
        /// request.
        /// </summary>
        public void Dispose() { }

        internal static string CacheDir => Path.Combine(Application.persistentDataPath, "UnityCache");
        static string CacheFile(string url, int version) => Path.Combine(CacheDir, Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))) + "_" + version);
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            var file = CacheFile(url, version);
            if (File.Exists(file)) return new WWW(url, File.ReadAllBytes(file), true);
            return new WWW(url, null, null, file);
        }
        WWW(string url, byte[] cached, bool fromCache) { this.url = url; data = cached; }

        internal static void AwaitRequests(float seconds)
        {
            inFlight.RemoveAll(w => w.isDone);
            if (inFlight.Count > 0) Task.WaitAny(inFlight.Select(w => w.task).ToArray(), TimeSpan.FromSeconds(seconds));
        }
        internal static void Reset() => inFlight.Clear();
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// The bundle carries only a name taken from the URL and has no loadable assets, unlike a
        /// real Unity bundle.
        /// </summary>
        internal AssetBundle(string url) { name = url == null ? "" : Path.GetFileName(new Uri(url, UriKind.RelativeOrAbsolute).IsAbsoluteUri ? new Uri(url).LocalPath : url); }
        public void Unload(bool unloadAllLoadedObjects) => destroyed = true;
    }

    public static class Caching
    {
        public static bool ClearCache()
        {
            try { if (Directory.Exists(WWW.CacheDir)) Directory.Delete(WWW.CacheDir, true); return true; }
            catch (IOException) { return false; }
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, NumberHandling = JsonNumberHandling.AllowReadingFromString };
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        public static object FromJson(string json, Type type)
        {
            if (string.IsNullOrEmpty(json)) throw new ArgumentException("JSON must not be empty", nameof(json));
            return JsonSerializer.Deserialize(json, type, options);
        }
    }
}
