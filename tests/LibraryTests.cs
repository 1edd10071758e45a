/*
 * Unit tests for the SOLMEREN.Lib helpers, run on the simulated engine. They cover HTTP and image
 * loading through a local HttpListener, asset-bundle caching by version, arithmetic, hashing,
 * ID-card and JSON helpers, colour, file and time formatting, Chinese number text, screen-position
 * and mirror maths, screen-fit components, view animations, events, delayed tasks, singletons and
 * the Android and iOS bridges. LocalServer counts requests per path so caching and retries can be
 * checked. RunUntil advances simulated time in frames, and each test starts from World.Fresh.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using SOLMEREN;
using SOLMEREN.Common.View;
using SOLMEREN.Lib;
using UnityEngine;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// Serves one handler on a free loopback port and records every request path, so that Hits can
    /// show how often a URL was fetched.
    /// </summary>
    sealed class LocalServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly Timer stopper;
        readonly List<string> hits = new List<string>();
        public readonly string Url;
        public LocalServer(Func<HttpListenerRequest, (int status, byte[] body)> handle)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            // Backstop that disposes the server after 60 s even if a test never reaches its using
            // block's end.
            stopper = new Timer(_ => Dispose(), null, 60000, Timeout.Infinite);
            Task.Run(async () =>
            {
                try
                {
                    // Closing the listener makes GetContextAsync throw. The catch below ends the
                    // loop quietly, and so does a handler that throws.
                    while (listener.IsListening)
                    {
                        var ctx = await listener.GetContextAsync();
                        // The path is recorded before the handler runs, so even a failing request
                        // counts as a hit.
                        lock (hits) hits.Add(ctx.Request.Url.AbsolutePath);
                        var (status, body) = handle(ctx.Request);
                        ctx.Response.StatusCode = status;
                        ctx.Response.ContentLength64 = body.Length;
                        ctx.Response.OutputStream.Write(body, 0, body.Length);
                        ctx.Response.Close();
                    }
                }
                catch (Exception) { }
            });
        }
        /// <summary>
        /// Counts exact path matches only, with no query string, under the same lock as the serving
        /// thread.
        /// </summary>
        public int Hits(string path) { lock (hits) return hits.Count(h => h == path); }
        public void Dispose() { stopper.Dispose(); try { listener.Close(); } catch (Exception) { } }
    }

    /// <summary>
    /// Advances up to maxSeconds of simulated time, one EngineHost.FrameTime per frame. It does not
    /// assert, so callers check done themselves.
    /// </summary>
    static void RunUntil(Func<bool> done, float maxSeconds = 10f)
    {
        for (float t = 0; t < maxSeconds && !done(); t += EngineHost.FrameTime) EngineHost.Frame();
    }

    static GameObject Inactive(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var t in components) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// Resolves a SOLMEREN.Lib type by name from CalcUtil's assembly, adds it and sets one enum
    /// field by name from the given string.
    /// </summary>
    static Component LibComponent(GameObject go, string type, string modeField, string mode)
    {
        Type t = typeof(CalcUtil).Assembly.GetType("SOLMEREN.Lib." + type);
        Component c = go.AddComponent(t);
        var f = t.GetField(modeField);
        f.SetValue(c, Enum.Parse(f.FieldType, mode));
        return c;
    }

    static void Near(Vector3 expected, Vector3 actual, float eps = 1e-3f) =>
        Assert.True(Vector3.Distance(expected, actual) < eps, $"expected {expected}, got {actual}");

    static byte[] Utf8(string s) => System.Text.Encoding.UTF8.GetBytes(s);

    [Fact]
    public void NetUtil_GetPostAndImageCacheWithRetry()
    {
        World.Fresh();
        var png = new Texture2D(3, 2);
        png.SetPixels(Enumerable.Repeat(new Color(0, 0, 1, 1), 6).ToArray());
        byte[] pngBytes = png.EncodeToPNG();
        using var server = new LocalServer(req =>
        {
            // "/hello" echoes the query value, "/echo" returns method and body, "/pic.png" returns
            // the 3x2 PNG, and any other path gets 500.
            if (req.Url.AbsolutePath == "/hello") return (200, Utf8("hi " + req.QueryString["who"]));
            if (req.Url.AbsolutePath == "/echo") return (200, Utf8(req.HttpMethod + " " + new StreamReader(req.InputStream).ReadToEnd()));
            if (req.Url.AbsolutePath == "/pic.png") return (200, pngBytes);
            return (500, Utf8("boom"));
        });
        var host = new GameObject("DelayedTask").AddComponent<DelayedTask>();
        var got = new List<string>();
        host.StartCoroutine(NetUtil.HttpGet(server.Url + "hello?who=ann", t => got.Add(t)));
        host.StartCoroutine(NetUtil.HttpGet(server.Url + "missing", t => got.Add(t)));
        host.StartCoroutine(NetUtil.HttpPost(server.Url + "echo", new Dictionary<string, string> { ["name"] = "li lei", ["n"] = "3" }, t => got.Add(t)));
        RunUntil(() => got.Count == 3);
        Assert.Contains("hi ann", got);
        // A failed GET still calls back, with text starting "error=" that contains the status
        // code. The POST body is form-encoded in insertion order with a space as '+'.
        Assert.Contains(got, t => t.StartsWith("error=") && t.Contains("500"));
        Assert.Contains("POST name=li+lei&n=3", got);

        var first = new GameObject("a").AddComponent<UITexture>();
        var second = new GameObject("b").AddComponent<UITexture>();
        host.StartCoroutine(NetUtil.LoadImage(server.Url + "pic.png", first));
        RunUntil(() => first.mainTexture != null);
        var tex = Assert.IsType<Texture2D>(first.mainTexture);
        Assert.Equal((3, 2), (tex.width, tex.height));
        Assert.Equal(new Color(0, 0, 1, 1), tex.GetPixel(1, 1));
        // A second load of the same URL hands over the cached Texture2D straight away, with no
        // frame in between and no second request.
        host.StartCoroutine(NetUtil.LoadImage(server.Url + "pic.png", second));
        Assert.Same(tex, second.mainTexture);
        Assert.Equal(1, server.Hits("/pic.png"));

        var failedAt = new List<float>();
        var broken = new GameObject("c").AddComponent<UITexture>();
        EngineHost.OnLog = line => { if (line.StartsWith("Error:")) failedAt.Add(Time.time); };
        try
        {
            // broken.png gets 500. Every failure is logged with an "Error:" prefix, and failedAt
            // records the simulated time of each.
            host.StartCoroutine(NetUtil.LoadImage(server.Url + "broken.png", broken));
            RunUntil(() => failedAt.Count == 1);
            // 0.8 s after the first failure no retry has happened yet.
            EngineHost.Run(0.8f);
            Assert.Equal(1, server.Hits("/broken.png"));
            EngineHost.Run(6f);
            // Three requests in all, each at least 1 s after the last, and then the loader gives
            // up.
            Assert.Equal(3, server.Hits("/broken.png"));
            Assert.Equal(3, failedAt.Count);
            Assert.True(failedAt[1] - failedAt[0] >= 1f && failedAt[2] - failedAt[1] >= 1f);
            // A new load of a URL that has already failed makes no request and leaves the texture
            // null.
            host.StartCoroutine(NetUtil.LoadImage(server.Url + "broken.png", broken));
            EngineHost.Run(2f);
            Assert.Equal(3, server.Hits("/broken.png"));
            Assert.Null(broken.mainTexture);
        }
        finally { EngineHost.OnLog = null; }
    }

    [Fact]
    public void ABLoader_DownloadsReportsAndClearsCacheOncePerVersion()
    {
        World.Fresh();
        // A 200 000-byte body and a 150 ms server delay make the download span several frames, so
        // progress is reported more than once.
        byte[] bundle = Enumerable.Range(0, 200000).Select(i => (byte)(i * 7)).ToArray();
        using var server = new LocalServer(req => { Thread.Sleep(150); return (200, bundle); });
        string url = server.Url + "scene.unity3d";
        Res.VersionStr = "2.5";
        Res.VerNumber = "7";
        var progress = new List<float>();
        var done = new List<WWW>();
        // Version 3 is the cache version passed to the loader.
        void Load() => ABLoader.Show(url, 3, p => progress.Add(p), w => done.Add(w));

        Load();
        RunUntil(() => done.Count == 1);
        // One more frame lets the temporary "ABLoader" object be destroyed after the callback.
        EngineHost.Frame();
        Assert.NotEmpty(progress);
        Assert.All(progress, p => Assert.InRange(p, 0f, 1f));
        Assert.Null(done[0].error);
        Assert.Equal(bundle, done[0].bytes);
        Assert.DoesNotContain(EngineHost.RootObjects, g => g.name == "ABLoader");
        // The marker key is built as LoadedCfg_ + VersionStr + "_" + VerNumber.
        Assert.True(PlayerPrefs.HasKey("LoadedCfg_2.5_7"));
        Assert.True(WWW.LoadFromCacheOrDownload(url, 3).isDone);

        // Same version numbers: the bundle comes from the cache and the server hit count stays 1.
        Load();
        RunUntil(() => done.Count == 2);
        Assert.Equal(1, server.Hits("/scene.unity3d"));
        Assert.Equal(bundle, done[1].bytes);

        // A new VerNumber writes a new marker key and fetches the bundle again, so the hit count
        // becomes 2.
        Res.VerNumber = "8";
        Load();
        RunUntil(() => done.Count == 3);
        Assert.Equal(2, server.Hits("/scene.unity3d"));
        Assert.True(PlayerPrefs.HasKey("LoadedCfg_2.5_8"));
        EngineHost.Frame();
        Assert.DoesNotContain(EngineHost.RootObjects, g => g.name == "ABLoader");
        Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Exception"));
    }

    /// <summary>
    /// Public fields so that GetJsonData can fill them, including the list.
    /// </summary>
    public class Cfg { public string name; public int level; public List<int> ids; }

    [Fact]
    public void CalcUtil_VersionsGeometryHashesBase36IdCardsJson()
    {
        World.Fresh();
        Res.VersionStr = "1.25";
        Res.VerNumber = "3";
        // "1.25" gives 1250 and the little number "3" gives 3, so the full client version is 1250
        // + 3 = 1253.
        Assert.Equal(1250, CalcUtil.GetServerVersion());
        Assert.Equal(3, CalcUtil.GetServerVersionLittle());
        Assert.Equal(1253, CalcUtil.GetClientVersionFull());
        var culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The culture is switched to one with a comma decimal separator. The parse must still give
        // 1250, and the culture is restored either way.
        try { Assert.Equal(1250, CalcUtil.GetServerVersion()); }
        finally { CultureInfo.CurrentCulture = culture; }

        // z is ignored and the default radius is 5: (3,4) is exactly 5 away and counts as near,
        // (3,4.1) does not. With radius 6, the offset (4,4) of about 5.66 is near.
        Assert.True(CalcUtil.NearByPoint(new Vector3(3, 4, 99), Vector3.zero));
        Assert.False(CalcUtil.NearByPoint(new Vector3(3, 4.1f, 0), Vector3.zero));
        Assert.True(CalcUtil.NearByPoint(new Vector3(14, 14, 0), new Vector3(10, 10, 0), 6));

        // Lowercase hex MD5 of "abc". FileUtil below returns the same digest in uppercase.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", CalcUtil.StrToMD5("abc"));
        Assert.Equal("896b8bd7c428f84a10a16836a28b64f5", CalcUtil.CalcSign("多少", "a", "bc"));

        // Cases: depth 350 gives 0.75 and 700 gives 0.5 with the defaults, and 100 with arguments
        // 2, 1, 200 gives 1.5.
        Assert.Equal(0.75f, CalcUtil.ScaleSizeByZDeep(350), 4);
        Assert.Equal(0.5f, CalcUtil.ScaleSizeByZDeep(700), 4);
        Assert.Equal(1.5f, CalcUtil.ScaleSizeByZDeep(100, 2, 1, 200), 4);
        // 100 always succeeds, -1 never does, and 49 hits roughly half of 4000 tries, accepted
        // between 1700 and 2300.
        Assert.True(Enumerable.Range(0, 200).All(_ => CalcUtil.isRandomDo(100)));
        Assert.DoesNotContain(true, Enumerable.Range(0, 200).Select(_ => CalcUtil.isRandomDo(-1)));
        int hits = Enumerable.Range(0, 4000).Count(_ => CalcUtil.isRandomDo(49));
        Assert.InRange(hits, 1700, 2300);

        // The cases fit a width x height box centred on (x,y) and rotated by the angle in radians,
        // tested against a circle. A 40x10 box reaches 20 along x, so (118,100) with radius 1
        // hits. Turned 90°, it reaches only 5 along x, so that point misses while (100,118) hits.
        // A 10x10 box at the origin against (8,0) hits with radius 3.1 but not 2.9.
        Assert.True(CalcUtil.ComputeCollision(100, 100, 40, 10, 0, 118, 100, 1));
        Assert.False(CalcUtil.ComputeCollision(100, 100, 40, 10, Mathf.PI / 2, 118, 100, 1));
        Assert.True(CalcUtil.ComputeCollision(100, 100, 40, 10, Mathf.PI / 2, 100, 118, 1));
        Assert.True(CalcUtil.ComputeCollision(0, 0, 10, 10, 0, 8, 0, 3.1f));
        Assert.False(CalcUtil.ComputeCollision(0, 0, 10, 10, 0, 8, 0, 2.9f));

        // Uppercase base-36: 71 = 1*36 + 35 gives "1Z", 46656 = 36^3 gives "1000" and ZZ = 35*36 +
        // 35 = 1295. The round trip of 4e12 shows values beyond int range.
        Assert.Equal("1Z", CalcUtil.ConvertTo36(71));
        Assert.Equal("0", CalcUtil.ConvertTo36(0));
        Assert.Equal("1000", CalcUtil.ConvertTo36(46656));
        Assert.Equal("16V7K", CalcUtil.ConvertTo36(2000000));
        Assert.Equal(1295, CalcUtil.ConvertTo10("ZZ"));
        Assert.Equal(2000000, CalcUtil.ConvertTo10("16V7K"));
        Assert.Equal(4000000000000, CalcUtil.ConvertTo10(CalcUtil.ConvertTo36(4000000000000)));

        // An X check character is accepted in either case. Rejected inputs: a wrong final
        // character, 17 characters, prefix 99, a 30 February date and a leading 0.
        Assert.True(CalcUtil.CheckIDCard("11010519491231002X"));
        Assert.True(CalcUtil.CheckIDCard("11010519491231002x"));
        Assert.True(CalcUtil.CheckIDCard("440301200001011248"));
        Assert.False(CalcUtil.CheckIDCard("440301200001011247"));
        Assert.False(CalcUtil.CheckIDCard("44030120000101124"));
        Assert.False(CalcUtil.CheckIDCard("990301200001011248"));
        Assert.False(CalcUtil.CheckIDCard("440301200002301248"));
        Assert.False(CalcUtil.CheckIDCard("04030120000101124X"));
        Assert.True(CalcUtil.CheckIDCard18("440301200001011248"));
        // CheckIDCard18 rejects this number, built from a birth date ten years back and the suffix
        // 1234.
        Assert.False(CalcUtil.CheckIDCard18("440301" + DateTime.Today.AddYears(-10).ToString("yyyyMMdd") + "1234"));

        var cfg = CalcUtil.GetJsonData<Cfg>("{\"name\":\"gown\",\"level\":4,\"ids\":[2,5]}");
        Assert.Equal(("gown", 4), (cfg.name, cfg.level));
        Assert.Equal(new[] { 2, 5 }, cfg.ids);
    }

    [Fact]
    public void ColorFileAndTimeUtil()
    {
        string dir = World.Fresh();
        Color c = ColorUtil.GetColorByString("FF8000");
        // Six hex digits get alpha 1, eight digits take alpha from the last pair: 0x80 gives
        // 128/255.
        Assert.Equal((1f, 128 / 255f, 0f, 1f), (c.r, c.g, c.b, c.a));
        c = ColorUtil.GetColorByString("00ff3380");
        Assert.Equal((0f, 1f, 51 / 255f, 128 / 255f), (c.r, c.g, c.b, c.a));

        string file = Path.Combine(dir, "f.txt");
        File.WriteAllText(file, "abc");
        Assert.Equal("900150983CD24FB0D6963F7D28E17F72", FileUtil.GetFileMd5(file));
        File.Delete(file);

        Assert.InRange(TimeUtil.GetTimeStamp() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
        // These conversions treat times as UTC+8: 1677978123 is 01:02:03 UTC on 2023-03-05 and
        // shows as 09:02:03.
        Assert.Equal(1677978123, TimeUtil.GetTimeStampByDateTime(new DateTime(2023, 3, 5, 9, 2, 3)));
        Assert.Equal(new DateTime(2023, 3, 5, 9, 2, 3), TimeUtil.Timestamp2Datetime(1677978123));
        Assert.Equal("2023-3-5", TimeUtil.Timestamp2ExpireTime1(1677978123));
        // 2524608000 is 2050-01-01 00:00 UTC. From midnight of that day in UTC+8 on, the permanent
        // label is shown instead of a date.
        Assert.Equal("2049-12-31", TimeUtil.Timestamp2ExpireTime1(2524608000 - 8 * 3600 - 1));
        Assert.Equal("永久", TimeUtil.Timestamp2ExpireTime1(2524608000 - 8 * 3600));
        Assert.Equal("03/05 09:02:03", TimeUtil.Timestamp2ExpireTime2(1677978123));
        Assert.True(TimeUtil.IsToday(TimeUtil.GetTimeStampByDateTime(DateTime.Now)));
        // One second before local midnight already counts as another day.
        Assert.False(TimeUtil.IsToday(TimeUtil.GetTimeStampByDateTime(DateTime.Today.AddSeconds(-1))));
        // 3725 s is 1 h 2 min 5 s. The formats drop the hours, fold them into 62 minutes or show
        // all three fields.
        Assert.Equal("02:05", TimeUtil.seconds2FormatStr(3725));
        Assert.Equal("62:05", TimeUtil.seconds2FormatStr1(3725));
        Assert.Equal("01:02:05", TimeUtil.seconds2FormatStr2(3725));
        // 90000 s (25 h) still shows hours and minutes, while 2 days and 5 s shows whole days.
        Assert.Equal("25:00", TimeUtil.seconds2FormatStr3(90000));
        Assert.Equal("2天", TimeUtil.seconds2FormatStr3(2 * 86400 + 5));
    }

    [Fact]
    public void StrUtilAndNumberUtil()
    {
        World.Fresh();
        // Numeral characters are replaced inside other text. 十 after a digit gives a trailing
        // zero.
        Assert.Equal("第3关", StrUtil.ChineseTONumber("第三关"));
        Assert.Equal("19", StrUtil.ChineseTONumber("一九"));
        Assert.Equal("20", StrUtil.ChineseTONumber("二十"));
        // Gaps are filled with 零, as in 1001 and 30007. A leading one is dropped before 十 only at
        // the start, as in 十二万, but kept in 一百一十.
        Assert.Equal("十二万三千四百五十六", StrUtil.NumberToChinese("123456"));
        Assert.Equal("一千零一", StrUtil.NumberToChinese("1001"));
        Assert.Equal("一百一十", StrUtil.NumberToChinese("110"));
        Assert.Equal("一亿", StrUtil.NumberToChinese("100000000"));
        Assert.Equal("三万零七", StrUtil.NumberToChinese("30007"));
        Assert.Equal("a-2", StrUtil.GetText("{0}-{1}", "a", 2));

        // Cases: the default leaves 99999 and shortens 123456 to 12万, cut down rather than
        // rounded. With 3, 999999 stays and 1000000 becomes 100万. With 2, 9999 stays and 12345
        // becomes 1万.
        Assert.Equal("99999", NumberUtil.ToWan(99999));
        Assert.Equal("12万", NumberUtil.ToWan(123456));
        Assert.Equal("999999", NumberUtil.ToWan(999999, 3));
        Assert.Equal("100万", NumberUtil.ToWan(1000000, 3));
        Assert.Equal("9999", NumberUtil.ToWan(9999, 2));
        Assert.Equal("1万", NumberUtil.ToWan(12345, 2));
        // By default gold gets thousands separators. With false, large values get unit suffixes,
        // and 1e12 shows the 土豪 label.
        Assert.Equal("1,234,567", NumberUtil.ShowFieldGold(1234567));
        Assert.Equal("0", NumberUtil.ShowFieldGold(0));
        Assert.Equal("9999", NumberUtil.ShowFieldGold(9999, false));
        Assert.Equal("12萬", NumberUtil.ShowFieldGold(123456, false));
        Assert.Equal("2亿", NumberUtil.ShowFieldGold(250000000, false));
        Assert.Equal("土豪", NumberUtil.ShowFieldGold(1000000000000, false));
    }

    [Fact]
    public void PositionUtil_ConversionsAndMirrorFlags()
    {
        World.Fresh();
        Screen.SetResolution(1280, 720, true);
        // On a 1280x720 screen, screen positions are scaled to the 1920x1080 design size and z is
        // dropped.
        Near(new Vector3(960, 540, 0), PositionUtil.RealPos2Default(new Vector3(640, 360, 7)));
        Near(new Vector3(960, 540, 0), PositionUtil.InputPos2NGUI(new Vector3(1920, 1080, 3)));
        // DecHalfScreen subtracts the design half-size (960,540) and keeps z, and AddHalfScreen
        // undoes it.
        Near(new Vector3(-950, -530, 4), PositionUtil.DecHalfScreen(new Vector3(10, 10, 4)));
        Near(new Vector3(10, 10, 4), PositionUtil.AddHalfScreen(PositionUtil.DecHalfScreen(new Vector3(10, 10, 4))));
        // The ray from the first point through the second is extended to the design screen edge.
        // (1,1)->(3,5) reaches y = 1080 after 269.75 steps of (2,4), at x = 540.5, and
        // (960,540)->(962,536) reaches y = 0 at x = 1230.
        Near(new Vector3(540.5f, 1080, 0), PositionUtil.GetScreenEagePoint(new Vector3(1, 1), new Vector3(3, 5)));
        Near(new Vector3(1230, 0, 0), PositionUtil.GetScreenEagePoint(new Vector3(960, 540), new Vector3(962, 536)));
        Near(new Vector3(-2, 3, 0), PositionUtil.GetReverseVector3(new Vector3(2, -3, 9)));
        Assert.True(PositionUtil.InRange(new Vector3(5, 5), new Rect(0, 0, 10, 10)));
        // The right edge is exclusive.
        Assert.False(PositionUtil.InRange(new Vector3(10, 5), new Rect(0, 0, 10, 10)));
        // The rects read as centre plus size: x spans -2..2 and 1.9..7.9 overlap, while -2..2 and
        // 2..8 only touch, which does not count.
        Assert.True(PositionUtil.RectCut(new Rect(0, 0, 4, 2), new Rect(4.9f, 1, 6, 2)));
        Assert.False(PositionUtil.RectCut(new Rect(0, 0, 4, 2), new Rect(5, 1, 6, 2)));
        Assert.Equal(180f, PositionUtil.Hudu2Jiaodu(Mathf.PI), 3);
        Assert.Equal(Mathf.PI / 2, PositionUtil.Jiaodu2Hudu(90), 5);
        Assert.Equal(0.3f, PositionUtil.RotationServer2Local(PositionUtil.RotationLocal2Server(0.3f)), 5);
        // Server rotation is local rotation plus π/2, and the inverse function round-trips it.
        Assert.Equal(Mathf.PI / 2, PositionUtil.RotationLocal2Server(0), 5);

        var p = new Vector3(100, 200, 5);
        // The mirror flags are static state, so the test sets each one before relying on it. With
        // no flag, positions and angles pass through unchanged.
        Near(p, PositionUtil.PositionTransform(p));
        Assert.Equal(0.5f, PositionUtil.HuduTransform2Server(0.5f), 5);
        PositionUtil.SetTransformX();
        // The X flag maps x to 1920 - x (100 -> 1820) and the angle 0 to π. Adding Y maps y to
        // 1080 - y (200 -> 880) and π/4 to 1.25π.
        Near(new Vector3(1820, 200, 5), PositionUtil.PositionTransform(p));
        Assert.Equal(Mathf.PI, PositionUtil.HuduTransform2Server(0), 5);
        PositionUtil.SetTransformY();
        Near(new Vector3(1820, 880, 5), PositionUtil.PositionTransform(p));
        Assert.Equal(Mathf.PI * 1.25f, PositionUtil.HuduTransform2Server(Mathf.PI / 4), 5);
        PositionUtil.SetTransformX(false);
        Assert.True(PositionUtil.GetTransformY() && !PositionUtil.GetTransformX());
        Near(new Vector3(100, 880, 5), PositionUtil.PositionTransform(p));
        // With only Y set, π/4 becomes 1.75π.
        Assert.Equal(Mathf.PI * 1.75f, PositionUtil.HuduTransform2Server(Mathf.PI / 4), 5);
        foreach (var (x, y) in new[] { (false, true), (true, true), (true, false) })
        {
            PositionUtil.SetTransformX(x);
            PositionUtil.SetTransformY(y);
            // HuduTransform2Local must undo HuduTransform2Server under every flag combination.
            Assert.Equal(0.7f, PositionUtil.HuduTransform2Local(PositionUtil.HuduTransform2Server(0.7f)), 4);
        }
    }

    [Fact]
    public void ScreenFitting_SetAlignSetScaleUIViewport()
    {
        World.Fresh();
        // The align components are added while the objects are inactive, so their setup runs on
        // activation, after the positions and tween ends are set.
        Screen.SetResolution(1440, 1080, true);
        var top = Inactive("top", typeof(TweenPosition));
        top.transform.localPosition = new Vector3(10, 20, 0);
        var tween = top.GetComponent<TweenPosition>();
        tween.from = new Vector3(10, 20, 0);
        tween.to = new Vector3(10, -100, 0);
        LibComponent(top, "SetAlign", "m_mode", "Top");
        var corner = Inactive("corner");
        corner.transform.localPosition = new Vector3(-300, -400, 0);
        LibComponent(corner, "SetAlign", "m_mode", "Left_Bottom");
        top.SetActive(true);
        corner.SetActive(true);
        // Top moves the object and both tween ends up by 180 on this 1440x1080 screen: 20 -> 200
        // and -100 -> 80. Left_Bottom moves y down by 180: -400 -> -580.
        Near(new Vector3(10, 200, 0), top.transform.localPosition);
        Near(new Vector3(10, 200, 0), tween.from);
        Near(new Vector3(10, 80, 0), tween.to);
        Near(new Vector3(-300, -580, 0), corner.transform.localPosition);

        var keep = new GameObject("keep");
        LibComponent(keep, "SetScale", "m_mode", "fullScreenKeepScale");
        var all = new GameObject("all");
        LibComponent(all, "SetScale", "m_mode", "fullScreenAllContent");
        var wide = new GameObject("wide");
        LibComponent(wide, "SetScale", "m_mode", "fullForizontalKeepScale");
        EngineHost.Frame();
        // r is the screen aspect over the 9:16 design aspect, (1440/1080)/(9/16) ≈ 2.37. keep
        // scales evenly by r, while the other two stretch only x.
        float r = (1440f / 1080f) / (9f / 16f);
        Near(new Vector3(r, r, 1), keep.transform.localScale);
        Near(new Vector3(r, 1, 1), all.transform.localScale);
        Near(new Vector3(r, 1, 1), wide.transform.localScale);
        // On a narrower screen, 1080x2400, the ratio is 0.5625/0.45 = 1.25, recomputed within one
        // frame. keep scales evenly, all stretches only y, and wide keeps the scale it was given.
        Screen.SetResolution(1080, 2400, true);
        wide.transform.localScale = new Vector3(2, 2, 2);
        EngineHost.Frame();
        Near(new Vector3(1.25f, 1.25f, 1), keep.transform.localScale);
        Near(new Vector3(1, 1.25f, 1), all.transform.localScale);
        Near(new Vector3(2, 2, 2), wide.transform.localScale);

        Screen.SetResolution(1000, 500, true);
        var source = new GameObject("source").AddComponent<Camera>();
        // An orthographic size of 250 on a 500-pixel-high screen makes world units equal pixels,
        // with the origin at the screen centre. The corners are therefore screen pixels (100,400)
        // and (300,200) shifted by (-500,-250).
        source.orthographicSize = 250;
        var view = Inactive("viewport", typeof(UIViewport));
        var vp = view.GetComponent<UIViewport>();
        vp.topLeft = new GameObject("tl").transform;
        vp.topLeft.position = new Vector3(100 - 500, 400 - 250, 0);
        vp.bottomRight = new GameObject("br").transform;
        vp.bottomRight.position = new Vector3(300 - 500, 200 - 250, 0);
        vp.fullSize = 2;
        view.SetActive(true);
        EngineHost.Frame();
        Rect rect = view.GetComponent<Camera>().rect;
        // Rect = (100/1000, 200/500, 200/1000, 200/500). The viewport's orthographic size is
        // fullSize x rect height = 2 x 0.4 = 0.8, and the source camera is found on its own.
        Assert.Equal((0.1f, 0.4f, 0.2f, 0.4f), (MathF.Round(rect.x, 4), MathF.Round(rect.y, 4), MathF.Round(rect.width, 4), MathF.Round(rect.height, 4)));
        Assert.Equal(0.8f, view.GetComponent<Camera>().orthographicSize, 4);
        Assert.Same(source, vp.sourceCamera);
    }

    [Fact]
    public void ViewAnimations_BodyAnimSequenceFramesZheZhao()
    {
        World.Fresh();
        new GameObject("DelayedTask").AddComponent<DelayedTask>();
        var ui = new GameObject("UI Root").transform;
        // The half-scale root makes the destination at world (5,6) appear as local (10,12) for
        // panels under it.
        ui.localScale = Vector3.one / 2;
        var dest = new GameObject("dest").transform;
        dest.position = new Vector3(5, 6, 0);
        var grow = Inactive("grow", typeof(BodyAnim));
        grow.GetComponent<BodyAnim>().animType = BodyAnim.AnimType.Biger;
        grow.GetComponent<BodyAnim>().mDestination = dest;
        grow.SetActive(true);
        // Biger starts at zero scale. FormLeft starts 1080 to the left of its parent.
        Near(Vector3.zero, grow.transform.localScale);
        var slide = Inactive("slide", typeof(BodyAnim));
        var left = slide.GetComponent<BodyAnim>();
        left.animType = BodyAnim.AnimType.FormLeft;
        left.mDestination = dest;
        slide.transform.SetParent(ui, false);
        slide.SetActive(true);
        Near(new Vector3(-1080, 0, 0), slide.transform.localPosition);
        var right = Inactive("right", typeof(BodyAnim));
        var fromRight = right.GetComponent<BodyAnim>();
        fromRight.animType = BodyAnim.AnimType.FormRight;
        fromRight.mDestination = dest;
        right.transform.SetParent(ui, false);
        right.SetActive(true);
        EngineHost.Run(0.2f);
        // FormRight adds no TweenPosition before StartPos is set. Once it is, the panel starts
        // moving from 500 toward the destination.
        Assert.Null(right.GetComponent<TweenPosition>());
        fromRight.StartPos = new Vector3(500, 0, 0);
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.InRange(right.transform.localPosition.x, 300, 500);
        EngineHost.Run(0.5f);
        Near(Vector3.one, grow.transform.localScale);
        Near(new Vector3(10, 12, 0), slide.transform.localPosition);
        Near(new Vector3(10, 12, 0), right.transform.localPosition);
        Near(Vector3.one, right.transform.localScale);
        int closed = 0;
        // Playing in reverse returns each panel to its start pose and calls each callback exactly
        // once.
        left.BodyPlayReverse(() => closed++);
        grow.GetComponent<BodyAnim>().BodyPlayReverse(() => closed++);
        fromRight.BodyPlayReverse(() => closed++);
        EngineHost.Run(0.5f);
        Near(new Vector3(-1080, 0, 0), slide.transform.localPosition);
        Near(Vector3.zero, grow.transform.localScale);
        Near(Vector3.zero, right.transform.localScale);
        Assert.Equal(3, closed);
        // Reactivating replays the opening animation and does not call the close callbacks again.
        foreach (var panel in new[] { slide, grow, right })
        {
            panel.SetActive(false);
            panel.SetActive(true);
        }
        EngineHost.Run(0.5f);
        Assert.Equal(3, closed);
        Near(new Vector3(10, 12, 0), slide.transform.localPosition);
        Near(Vector3.one, grow.transform.localScale);
        Near(Vector3.one, right.transform.localScale);

        var loop = new GameObject("loop").AddComponent<UISprite>();
        var once = new GameObject("once").AddComponent<UISprite>();
        // The loop starts on frame 1 and wraps from 7 to 0. The once animation stops at its last
        // frame, fx3, without returning to fx0.
        PlaySequenceFrame.PlayAnimate(loop.gameObject, "pao", 8, 8);
        PlaySequenceFrame.PlayAnimate(once.gameObject, "fx", 4, 10, PlayType.Once);
        var loopSeen = new List<string>();
        var onceSeen = new List<string>();
        for (int i = 0; i < 44; i++)
        {
            EngineHost.Frame();
            if (loopSeen.LastOrDefault() != loop.spriteName) loopSeen.Add(loop.spriteName);
            if (onceSeen.LastOrDefault() != once.spriteName) onceSeen.Add(once.spriteName);
        }
        Assert.Equal(new[] { "pao1", "pao2", "pao3", "pao4", "pao5", "pao6", "pao7", "pao0", "pao1", "pao2", "pao3", "pao4" }, loopSeen);
        Assert.Equal(new[] { "fx1", "fx2", "fx3" }, onceSeen);
        // Removing the animation freezes the sprite on the frame it showed.
        PlaySequenceFrame.RemoveAnimateCom(loop.gameObject);
        EngineHost.Run(0.5f);
        Assert.Equal("pao4", loop.spriteName);

        var shade = Inactive("shade", typeof(UISprite), typeof(ZheZhaoAnim));
        shade.GetComponent<ZheZhaoAnim>().alpha = 0.6f;
        shade.SetActive(true);
        var sprite = shade.GetComponent<UISprite>();
        // The alpha starts at 0 on enable and reaches the configured 0.6 within about 0.45 s,
        // between 0.2 and 0.4 after 0.15 s. Each re-enable starts the fade from 0 again.
        Assert.Equal(0f, sprite.alpha);
        EngineHost.Run(0.15f);
        Assert.InRange(sprite.alpha, 0.2f, 0.4f);
        EngineHost.Run(0.3f);
        Assert.Equal(0.6f, sprite.alpha, 4);
        shade.SetActive(false);
        shade.SetActive(true);
        Assert.Equal(0f, sprite.alpha);
        EngineHost.Run(0.4f);
        Assert.Equal(0.6f, sprite.alpha, 4);
        // The component also adds a SetScale component to its object, looked up by name.
        Assert.NotNull(shade.GetComponent(typeof(CalcUtil).Assembly.GetType("SOLMEREN.Lib.SetScale")));
    }

    class Thing { }

    [Fact]
    public void EventManagerDelayedTaskSingleton()
    {
        World.Fresh();
        var events = EventManager.GetInstance;
        var seen = new List<object>();
        Event_CallBack listener = s => seen.Add(s);
        // The same listener added twice runs twice per dispatch. Each remove drops one
        // registration, and further removes or unknown events do nothing.
        events.AddEventListener("gift", listener);
        events.AddEventListener("gift", listener);
        events.DispatchEvent("gift", "x");
        Assert.Equal(new object[] { "x", "x" }, seen);
        events.RemoveEventListener("gift", listener);
        events.DispatchEvent("gift", "y");
        Assert.Equal(3, seen.Count);
        events.RemoveEventListener("gift", listener);
        events.DispatchEvent("gift", "z");
        events.DispatchEvent("nobody");
        events.RemoveEventListener("nobody", listener);
        Assert.Equal(3, seen.Count);
        events.AddEventListener("gift", listener);
        events.DispatchEvent("gift");
        Assert.Equal(4, seen.Count);

        new GameObject("DelayedTask").AddComponent<DelayedTask>();
        var ran = new List<string>();
        bool ready = false;
        // Delayed tasks run on DelayedTask.Instance, created just above.
        DelayedTask.Instance.AddDelayedTask(() => ran.Add("timed"), 1f);
        DelayedTask.Instance.AddDelayedTask(() => ran.Add("cond"), () => ready);
        DelayedTask.Instance.AddDelayedTask(() => throw new InvalidOperationException("bad task"), 0.5f);
        EngineHost.Run(0.9f);
        Assert.Empty(ran);
        // A throwing task is logged as an error with its message and does not stop the other
        // tasks. The 1 s task runs between 0.9 s and 1.1 s.
        Assert.Contains(EngineHost.Log, l => l.StartsWith("Error:") && l.Contains("bad task"));
        EngineHost.Run(0.2f);
        Assert.Equal(new[] { "timed" }, ran);
        // The condition task runs within two frames after its condition turns true.
        ready = true;
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(new[] { "timed", "cond" }, ran);

        Thing a = Singleton<Thing>.Instance;
        // Init returns the existing instance. After ReleaseInstance the next Instance access
        // builds a new object.
        Assert.Same(a, Singleton<Thing>.Init());
        Singleton<Thing>.ReleaseInstance();
        Assert.NotSame(a, Singleton<Thing>.Instance);
        Assert.NotNull(Singleton<Thing>.Instance);
    }

    [Fact]
    public void PlatformBridge_AndroidForwardsIosOnlyOnIPhone()
    {
        World.Fresh();
        // Before Init nothing is forwarded, and the getters return defaults or a fixed message for
        // the icon URL.
        AndroidManager.IsAdReady("skin");
        AndroidManager.OrderPay(1);
        Assert.Empty(AndroidActivity.Calls);
        Assert.Equal(0, AndroidManager.GetIconCount());
        Assert.Equal(0, AndroidManager.GetGiftCtrlFlagUse(4));
        Assert.False(AndroidManager.IsSupportExit());
        Assert.False(AndroidManager.IsMoreGameBtn());
        Assert.Equal("the iconURL is null...", AndroidManager.GetIconURL(0));

        AndroidActivity.IconCount = 2;
        AndroidActivity.IconUrls.Clear();
        AndroidActivity.IconUrls.AddRange(new[] { "http://a/1.png", "http://a/2.png" });
        // After Init every call is recorded as a string, in call order. FinishLevel is recorded as
        // TJCustomEvent(L1,win), and the getters GetIconCount, GetIconURL and isSupportExit appear
        // as calls too.
        AndroidManager.Init();
        AndroidManager.IsAdReady("skin");
        AndroidManager.OpenAd("skin");
        AndroidManager.CloseAd("skin");
        AndroidManager.UseCDKey("K1");
        AndroidManager.OrderPay(1);
        AndroidManager.OrderPay(2, "u");
        AndroidManager.OrderPay(3, 600, "v");
        AndroidManager.TJCustomEvent("ev");
        AndroidManager.TJCustomEvent("ev", "lb");
        AndroidManager.StartLevel("L1");
        AndroidManager.FinishLevel("L1", "win");
        AndroidManager.OnIconClicked(1);
        AndroidManager.ShockPhone();
        AndroidManager.OpenExitGame();
        AndroidManager.OpenMoreGame();
        AndroidManager.OpenRank();
        AndroidManager.ApplicationExit();
        Assert.Equal(2, AndroidManager.GetIconCount());
        Assert.Equal("http://a/2.png", AndroidManager.GetIconURL(1));
        Assert.False(AndroidManager.IsSupportExit());
        Assert.Equal(new[] { "isAdReady(skin)", "openAd(skin)", "closeAd(skin)", "useCDKey(K1)", "orderPay(1)", "orderPay(2,u)",
            "orderPay(3,600,v)", "TJCustomEvent(ev)", "TJCustomEvent(ev,lb)", "startLevel(L1)", "TJCustomEvent(L1,win)",
            "OnIconClicked(1)", "ShockPhone()", "openExitGame()", "openMoreGame()", "openRank()", "ApplicationExit()",
            "GetIconCount()", "GetIconURL(1)", "isSupportExit()" }, AndroidActivity.Calls);

        World.Fresh();
        var ads = new GameObject("ADManager").AddComponent<ADManager>();
        // One frame lets the ADManager start up before its calls are forwarded.
        EngineHost.Frame();
        ads.ShockPhone();
        ads.TJCustomEvent("e2", "l2");
        ads.CloseAd("gift_mfzs");
        Assert.Equal(new[] { "ShockPhone()", "TJCustomEvent(e2,l2)", "closeAd(gift_mfzs)" }, AndroidActivity.Calls);
        // The iOS bridge throws when it is called off an iPhone build.
        Assert.ThrowsAny<Exception>(() => IOSManager.ShockPhone());
    }
}
