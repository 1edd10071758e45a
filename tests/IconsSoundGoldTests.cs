/*
 * Tests three launch-scene features by stepping the EngineHost frame loop. The first is the icon
 * strip, which loads pictures from a loopback HTTP server and moves to another picture on each
 * click. The second is SoundManager.Play, which spawns a copy of a named AudioSource child and
 * follows the music and sound settings. The third is GoldPanel's counting gold label. Until polls
 * frames until a condition holds. Serve answers with PNGs whose width encodes the requested index,
 * so a test can tell which picture an Image shows.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SOLMEREN.Lib;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class IconsSoundGoldTests
{
    /// <summary>
    /// Runs at most 300 frames and stops early once done is true, then asserts it. Pictures arrive
    /// from another thread between frames, so waiting means polling rather than a fixed number of
    /// frames.
    /// </summary>
    static void Until(Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) EngineHost.Frame();
        Assert.True(done());
    }

    // Serves /N.png as an (N+1)x1 PNG for N < good, 404 otherwise.
    static HttpListener Serve(int good, out string root)
    {
        // Port 0 lets the OS choose a free loopback port. The probe reads the port and stops so
        // that HttpListener can register that prefix.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        var http = new HttpListener();
        http.Prefixes.Add(root);
        http.Start();
        Task.Run(async () =>
        {
            while (http.IsListening)
            {
                HttpListenerContext c;
                // GetContextAsync throws once the using block disposes the listener, and that ends
                // the serving loop.
                try { c = await http.GetContextAsync(); } catch { return; }
                // "/3.png" parses to 3. Any path that does not parse becomes -1 and is answered
                // with 404.
                int n = int.TryParse(c.Request.Url.AbsolutePath.Trim('/').Replace(".png", ""), out int v) ? v : -1;
                // The width is n+1 so that index 0 still gives a 1-pixel-wide image. An empty body
                // stands for 404 on the next line.
                byte[] png = n >= 0 && n < good ? new Texture2D(n + 1, 1).EncodeToPNG() : new byte[0];
                c.Response.StatusCode = png.Length > 0 ? 200 : 404;
                c.Response.OutputStream.Write(png, 0, png.Length);
                c.Response.Close();
            }
        });
        return http;
    }

    [Fact]
    public void IconsShowByCountLoadPicturesAndRotateOnClick()
    {
        World.Fresh();
        using HttpListener http = Serve(7, out string root);
        AndroidActivity.IconCount = 7;
        AndroidActivity.IconUrls = Enumerable.Range(0, 7).Select(i => root + i + ".png").ToList();
        LaunchScene.Build();
        GameObject top = LaunchScene.Find("IconManager/topIcons"), bottom = LaunchScene.Find("IconManager/bottomIcons");
        Image Img(int b) => LaunchScene.Find((b < 5 ? "IconManager/bottomIcons/Icon0" : "IconManager/topIcons/Icon0") + b).GetComponent<Image>();
        // Reverses Serve's encoding: a sprite 4 pixels wide means picture 3. The value is -1 while
        // no sprite is set.
        int Shown(int b) => Img(b).sprite == null ? -1 : Img(b).sprite.texture.width - 1;
        // Buttons 1 to 4 sit under bottomIcons and buttons 5 and 6 under topIcons. With seven URLs
        // they should start on pictures 0 to 5.
        Until(() => Enumerable.Range(1, 6).All(b => Shown(b) == b - 1));
        Assert.True(top.activeSelf && bottom.activeSelf);

        void Click(int b, int reported)
        {
            Assert.True(UICamera.Click(Img(b).gameObject));
            Assert.Equal("OnIconClicked(" + reported + ")", AndroidActivity.Calls.Last(c => c.StartsWith("OnIconClicked")));
        }
        // Each click reports the index shown before the click. Button 1 moves from 0 to 6, the
        // only index not on screen, and its next click reports 6 and wraps to 0.
        Click(1, 0);
        Until(() => Shown(1) == 6);
        Click(1, 6);
        Until(() => Shown(1) == 0);
        // Points entry 6 at a path the server answers with 404, so button 2's next load fails.
        AndroidActivity.IconUrls[6] = root + "9.png";
        int errors = EngineHost.Log.Count;
        Click(2, 1);
        // Only lines logged after the snapshot in errors count, so an earlier 404 cannot satisfy
        // the wait.
        Until(() => EngineHost.Log.Skip(errors).Any(l => l.Contains("404")));
        // After the failed load the button keeps its old picture 1. The next click still reports
        // index 6, whose picture never loaded.
        Assert.Equal(1, Shown(2));
        Click(2, 6);

        // Top is shown at counts 2, 3 and 6, bottom at 4, 5 and 6, and neither at 1.
        foreach (var (count, showTop, showBottom) in new[] { (1, false, false), (2, true, false), (3, true, false), (4, false, true), (5, false, true), (6, true, true) })
        {
            AndroidActivity.IconCount = count;
            IconManager.Instance.OpenIcons();
            Assert.Equal((showTop, showBottom), (top.activeSelf, bottom.activeSelf));
        }

        World.Fresh();
        AndroidActivity.IconCount = 3;
        AndroidActivity.IconUrls = Enumerable.Range(0, 3).Select(i => root + i + ".png").ToList();
        LaunchScene.Build();
        // With three URLs, top buttons 5 and 6 start on pictures 0 and 1. Clicking 5 moves it to
        // 2, the one index left.
        Until(() => Shown(5) == 0 && Shown(6) == 1);
        Click(5, 0);
        Until(() => Shown(5) == 2);
    }

    [Fact]
    public void SoundPlayCopiesClipMutesAndCleansUp()
    {
        World.Fresh();
        LaunchScene.Build();
        EngineHost.Frame();
        GameObject manager = LaunchScene.Find("SoundManager");
        // The clip is 1 second long, which sets the cleanup timing checked at the end.
        var clip = new AudioClip("click", 1f);
        LaunchScene.Make("Click", manager.transform, typeof(AudioSource)).GetComponent<AudioSource>().clip = clip;
        // An unknown name returns null rather than throwing.
        Assert.Null(SoundManager.Play("Nope"));

        AudioSource once = SoundManager.Play("Click"), loop = SoundManager.Play("Click", 0, 0.5f, true);
        Assert.True(!once.loop && loop.loop && !once.playOnAwake);
        Assert.Equal((clip, 0.5f, "Click"), (once.clip, once.volume, once.gameObject.name));
        // Play returns a new source named after the clip child, not the template child itself.
        Assert.NotSame(manager.transform.Find("Click").GetComponent<AudioSource>(), once);

        // MusicSturt 1 switches BGM off but still leaves effects at the volume asked for.
        GameController.Instance.SetMusicSturt("MusicSturt", 1);
        Assert.False(SoundManager.instance.BGM.enabled);
        Assert.Equal(0.8f, SoundManager.Play("Click", 0, 0.8f).volume);
        // With SoundSturt 1, new plays are created at volume 0 instead of being skipped.
        GameController.Instance.SetMusicSturt("SoundSturt", 1);
        AudioSource muted = SoundManager.Play("Click", 0, 0.8f);
        Assert.Equal(0f, muted.volume);
        // After 0.9 s the 1 s one-shots still exist. By 1.2 s they are destroyed, while the
        // looping source stays.
        EngineHost.Run(0.9f);
        Assert.True(once != null && muted != null);
        EngineHost.Run(0.3f);
        Assert.True(once == null && muted == null && loop != null);
    }

    [Fact]
    public void GoldPanelShowsGoldAndCountsUp()
    {
        World.Fresh();
        Singleton<GameMainModel>.Instance.PlayerGold = 100;
        var go = new GameObject("GoldPanel");
        LaunchScene.Make("AddButton", go.transform, typeof(UISprite), typeof(BoxCollider));
        var tween = LaunchScene.Make("GoldLabel", go.transform, typeof(UILabel), typeof(TweenText)).GetComponent<TweenText>();
        // GoldPanel is added after its children exist. One frame later the label shows the model's
        // 100 without a count-up.
        tween.enabled = false;
        go.AddComponent<GoldPanel>();
        EngineHost.Frame();
        UILabel label = tween.GetComponent<UILabel>();
        Assert.Equal("100", label.text);

        // SetGoldNum adds to the shown amount and counts up over about a second: at 0.5 s the
        // label is between 101 and 149, and at 1.1 s it reads 150. A further 25 then gives 175.
        GoldPanel.Instance.SetGoldNum(50);
        EngineHost.Run(0.5f);
        Assert.InRange(long.Parse(label.text), 101, 149);
        EngineHost.Run(0.6f);
        Assert.Equal("150", label.text);
        GoldPanel.Instance.SetGoldNum(25);
        EngineHost.Run(1.1f);
        Assert.Equal("175", label.text);
    }
}
