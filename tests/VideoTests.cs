/*
 * Covers course-ware media. VideoPlayerManager plays a generated MP4 header and fires timed events
 * through an APIManager handler. PlayableTools lists and binds a timeline's outputs and reports
 * when it stops. LoadCustomAssetResourceManager downloads a texture from a local HTTP server.
 * Every callback appends a timestamped line to _got, and the assertions compare whole sequences,
 * so both order and Time.time matter.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using IMonkeyCourseWare;
using IMonkeyCourseWare.Utility;
using IMonkeyCourseWare.Video;
using LitJson;
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class VideoTests
{
    /// <summary>
    /// xUnit makes a new instance of the class for each test, so each test starts with an empty
    /// list.
    /// </summary>
    readonly List<string> _got = new List<string>();

    /// <summary>
    /// Builds an MP4 box: a 4-byte big-endian size that counts the 8-byte header, the 4-character
    /// type, then the contents. Box("ftyp", "isom") is 12 bytes with size 12.
    /// </summary>
    static byte[] Box(string type, params byte[][] content)
    {
        var head = new byte[8];
        BinaryPrimitives.WriteInt32BigEndian(head, 8 + content.Sum(c => c.Length));
        Encoding.ASCII.GetBytes(type, 0, 4, head, 4);
        return content.Prepend(head).SelectMany(c => c).ToArray();
    }

    /// <summary>An MP4 header: moov with mvhd (timescale 600) and one video trak whose tkhd holds the picture size.</summary>
    static string WriteMp4(string dir, double seconds, int width, int height)
    {
        var mvhd = new byte[100];
        // In mvhd the timescale sits at offset 12 and the duration at 16. Two seconds at 600 units
        // per second gives 1200.
        BinaryPrimitives.WriteUInt32BigEndian(mvhd.AsSpan(12), 600);
        BinaryPrimitives.WriteUInt32BigEndian(mvhd.AsSpan(16), (uint)(seconds * 600));
        var tkhd = new byte[84];
        // tkhd holds width and height as 16.16 fixed point at offsets 76 and 80, so 320 is written
        // as 320 << 16.
        BinaryPrimitives.WriteUInt32BigEndian(tkhd.AsSpan(76), (uint)width << 16);
        BinaryPrimitives.WriteUInt32BigEndian(tkhd.AsSpan(80), (uint)height << 16);
        var path = Path.Combine(dir, "lesson.mp4");
        File.WriteAllBytes(path, Box("ftyp", Encoding.ASCII.GetBytes("isom")).Concat(Box("moov", Box("mvhd", mvhd), Box("trak", Box("tkhd", tkhd)))).ToArray());
        return path;
    }

    VideoPlayerManager StartVideo(CourseFolder course)
    {
        // Each mk.onAddEvents call logs the time and the id taken from its JSON argument.
        APIManager.S.AddApiHandle("mk.onAddEvents", "{}", (s, r) => _got.Add($"{Time.time:0.00} event {JsonMapper.ToObject(r)["id"]}"), null);
        var video = VideoPlayerManager.S;
        // Plays a 2-second 320 by 240 file under the name st, logging when it is ready and when it
        // finishes.
        video.PlayerVideo("st", WriteMp4(course.Root, 2, 320, 240),
            (s, texture) => _got.Add($"{Time.time:0.00} ready {s} {texture.width}x{texture.height}"),
            s => _got.Add($"{Time.time:0.00} finished {s}"));
        return video;
    }

    [Fact]
    public void VideoPlaysWithTimedEventsPausesUntilResumeAndFinishes()
    {
        Engine.Start();
        using var course = new CourseFolder();
        var video = StartVideo(course);
        // The true flag on event 5 pauses playback at 0.5 until Resume. So nothing after event 5
        // appears within the first two seconds, and event 6 comes about half a second after
        // Resume.
        video.AddCallBack(5, 0.5f, true);
        video.AddCallBack(6, 1.0f, false);
        Engine.RunSeconds(2);
        Assert.Equal(new[] { "0.03 ready st 320x240", "0.57 event 5" }, _got);
        video.Resume();
        Engine.RunSeconds(3);
        Assert.Equal(new[] { "0.03 ready st 320x240", "0.57 event 5", "2.53 event 6", "3.50 finished st" }, _got);
    }

    [Fact]
    public void SeekingPastEventsFiresThemOnePerFrame()
    {
        Engine.Start();
        using var course = new CourseFolder();
        var video = StartVideo(course);
        video.AddCallBack(1, 0.2f, false);
        video.AddCallBack(2, 0.4f, false);
        Engine.RunFrames(2);
        // After two frames, seeking to 1.5 passes both events. They fire on consecutive frames, at
        // 0.10 and 0.13, rather than together, and the remaining half second of video ends at
        // 0.57.
        video.SeekToTime(1.5f);
        Engine.RunSeconds(1);
        Assert.Equal(new[] { "0.03 ready st 320x240", "0.10 event 1", "0.13 event 2", "0.57 finished st" }, _got);
    }

    [Fact]
    public void PlayableToolsListBindAndReportStops()
    {
        Engine.Start();
        var asset = ScriptableObject.CreateInstance<PlayableAsset>();
        // Fills the asset with three tracks and a duration of 1.
        JsonUtility.FromJsonOverwrite("{\"m_Tracks\":[\"Animation Track\",\"Audio Track\",\"Animation Track\"],\"m_Duration\":1}", asset);
        var tools = PlayableTools.S;
        Assert.Null(tools.GetOutList(null));
        var outs = tools.GetOutList(asset);
        Assert.Equal(new[] { "Animation Track", "Audio Track", "Animation Track" }, outs.Select(o => o.streamName));
        var director = new GameObject("Intro").AddComponent<PlayableDirector>();
        director.playableAsset = asset;
        var hero = new GameObject("Hero").AddComponent<Animator>();
        // The static BindAnimator puts the animator on each Animation Track and leaves the Audio
        // Track unbound. A null director is accepted.
        PlayableTools.BindAnimator(director, hero);
        Assert.Equal(new UnityEngine.Object[] { hero, null, hero }, outs.Select(o => director.GetGenericBinding(o.sourceObject)));
        PlayableTools.BindAnimator(null, hero);

        // Once the 1-second timeline stops, BindStopped reports the given name and the director,
        // logged at 1.0.
        tools.BindStopped(director, (s, d) => _got.Add($"{Time.time:0.0} {s} {d.name}"), "st");
        var drum = new GameObject("Drum").AddComponent<Animator>();
        // The instance BindAnimator binds one chosen output, even the audio one.
        tools.BindAnimator(director, outs[1], drum);
        Assert.Same(drum, director.GetGenericBinding(outs[1].sourceObject));
        Engine.RunSeconds(1.5f);
        Assert.Equal(new[] { "1.0 st Intro" }, _got);
        // After ClearBind, a second play-through logs nothing more.
        tools.ClearBind();
        director.Play();
        Engine.RunSeconds(1.5f);
        Assert.Single(_got);
    }

    [Fact]
    public void TextureDownloadGivesTheImageAndItsPngBytes()
    {
        Engine.Start();
        var png = new Texture2D(5, 3).EncodeToPNG();
        // Binding port 0 finds a free port. It is released so HttpListener can take it.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using var http = new HttpListener();
        http.Prefixes.Add($"http://127.0.0.1:{port}/");
        http.Start();
        // Serves the PNG at /img.png and 404 elsewhere until the listener is disposed at the end
        // of the test.
        _ = Task.Run(async () =>
        {
            while (http.IsListening)
            {
                var context = await http.GetContextAsync();
                if (context.Request.Url.AbsolutePath == "/img.png") context.Response.OutputStream.Write(png);
                else context.Response.StatusCode = 404;
                context.Response.Close();
            }
        });
        var loader = LoadCustomAssetResourceManager.S;
        loader.StartLoadTextureWWWCor($"http://127.0.0.1:{port}/missing.png");
        RunRealTime(0.5f);
        // A 404 leaves both the texture and its bytes null.
        Assert.Null(loader.GetTexture2DAction());
        Assert.Null(loader.TextureData);

        loader.StartLoadTextureWWWCor($"http://127.0.0.1:{port}/img.png");
        RunRealTime(5f, () => loader.TextureData != null);
        var texture = loader.GetTexture2DAction();
        Assert.Equal((5, 3), (texture.width, texture.height));
        // In PNG, the first 16 bytes are the signature plus the IHDR length and type. Width and
        // height follow as big-endian 5 and 3.
        Assert.Equal(new byte[] { 0, 0, 0, 5, 0, 0, 0, 3 }, loader.TextureData.Skip(16).Take(8));
        // The first eight bytes, the PNG signature, match the encoded image.
        Assert.Equal(png.Take(8), loader.TextureData.Take(8));
    }

    /// <summary>Frames while real time passes (a download runs on another thread), until the condition holds.</summary>
    static void RunRealTime(float seconds, Func<bool> until = null)
    {
        // Runs frames against a wall-clock deadline, sleeping 10 ms between them so the download
        // thread can progress. It stops early once until holds and returns quietly on timeout,
        // leaving the caller's asserts to fail.
        var end = DateTime.UtcNow.AddSeconds(seconds);
        while (DateTime.UtcNow < end && (until == null || !until()))
        {
            Engine.Frame();
            Thread.Sleep(10);
        }
    }
}
