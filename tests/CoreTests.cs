/*
 * Covers the shared core pieces. These are the singleton helper, components that run invoked
 * actions on the main thread in the next frame, and awaiting Unity yield instructions. They also
 * include turning tasks into coroutines, the settings asset, and app gates with their enter, run,
 * update and exit hooks. The last tests cover JSON lookup helpers with MD5 checks and the FPS
 * display. Tests run on the simulated engine, advance frames or seconds, and assert what has run
 * by then.
 */
using System;
using System.Collections;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Com.Mimedor.Unity.Core;
using Com.Mimedor.Unity.Core.Setting;
using Com.Mimedor.Unity.Core.Utility;
using LitJson;
using Mimedor.Com.Unity.Core.Asyncoroutine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CoreTests
{
    /// <summary>
    /// A bare subclass, so the singleton and invoke queue can be used with no added behavior.
    /// </summary>
    class Probe : ComponentAsync { }

    [Fact]
    public void XSingletonFindsOrCreatesOneAndResetDestroysIt()
    {
        Engine.Start();
        // TryGet and G report absence without creating anything; S picks up a component already
        // placed in the scene.
        Assert.False(XSingleton<Probe>.TryGet().Item1);
        Assert.Null(XSingleton<Probe>.G());
        var placed = new GameObject("placed").AddComponent<Probe>();
        Assert.Same(placed, XSingleton<Probe>.S);
        // Reset destroys the object by the next frame and forgets it, so Singleton then creates a
        // new one named after the type.
        XSingleton<Probe>.Reset();
        Engine.Frame();
        Assert.False(placed.gameObject);
        Assert.Null(XSingleton<Probe>.G());
        var made = XSingleton<Probe>.Singleton;
        Assert.Equal(typeof(Probe).ToString(), made.name);
        Assert.Same(made, XSingleton<Probe>.TryGet().Item2);
    }

    [Fact]
    public void InvokeFromAnotherThreadRunsOnTheMainThreadNextFrame()
    {
        Engine.Start();
        var probe = new GameObject("p").AddComponent<Probe>();
        int ranOn = -1;
        AsyncCall call = null;
        // Invoke is called from a pool thread and only queues the action, so nothing has run when
        // the task finishes.
        Task.Run(() => call = probe.Invoke(() => ranOn = Thread.CurrentThread.ManagedThreadId)).Wait();
        Assert.Equal(-1, ranOn);
        Engine.Frame();
        Assert.Equal(Thread.CurrentThread.ManagedThreadId, ranOn);
        Assert.True(call.IsCompleted);
        // A null action throws at once rather than failing later on the main thread.
        Assert.Throws<NullReferenceException>(() => probe.Invoke(null));
    }

    [Fact]
    public void AnActionThatQueuesItselfAgainRunsOnceAFrame()
    {
        Engine.Start();
        var probe = new GameObject("p").AddComponent<Probe>();
        int runs = 0;
        // Each run queues itself again; the new call waits for the next frame instead of running
        // in the same drain, so one frame gives 1 run and five more give 5, where it stops
        // queuing.
        void Poll() { if (++runs < 5) probe.Invoke(Poll); }
        probe.Invoke(Poll);
        Engine.Frame();
        Assert.Equal(1, runs);
        Engine.RunFrames(5);
        Assert.Equal(5, runs);
    }

    class Waits : CustomYieldInstruction
    {
        public int Left = 2;
        /// <summary>
        /// Left is tested before it is decremented, so keepWaiting is true for two reads and false
        /// on the third.
        /// </summary>
        public override bool keepWaiting => Left-- > 0;
    }

    static IEnumerator TwoFrames() { yield return null; yield return null; }

    async Task<float> AwaitEachYield()
    {
        await new WaitForNextFrame();
        await new WaitForSeconds(0.5f);
        await new WaitForSecondsRealtime(0.2f);
        await new WaitForEndOfFrame();
        await new WaitForFixedUpdate();
        int n = 0;
        // WaitUntil ends once n passes 3, leaving n at 4; WaitWhile then counts it down until it
        // reaches 0.
        await new WaitUntil(() => ++n > 3);
        await new WaitWhile(() => --n > 0);
        await new Waits();
        await TwoFrames();
        await XSingleton<AwaiterCoroutineer>.S.StartCoroutine(TwoFrames());
        await SceneManager.LoadSceneAsync("Null");
        return Time.time;
    }

    [Fact]
    public void EachYieldInstructionCanBeAwaited()
    {
        Engine.Start();
        SceneManager.Register("Null", () => { });
        var task = AwaitEachYield();
        Assert.True(Engine.RunUntil(() => task.IsCompleted, 5));
        // At least 0.7 seconds of game time: the 0.5 second wait plus the 0.2 second realtime
        // wait.
        Assert.True(task.Result >= 0.7f);
        Assert.Equal("Null", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void WaitForMainThreadResumesAWorkerOnTheMainThread()
    {
        Engine.Start();
        int main = Thread.CurrentThread.ManagedThreadId, resumed = -1;
        var worker = Task.Run(async () => { await new WaitForMainThread(); resumed = Thread.CurrentThread.ManagedThreadId; });
        // Frames take no real time here: give the worker real time to post before each frame.
        Assert.True(Engine.RunUntil(() => { Thread.Sleep(10); return worker.IsCompleted; }, 10));
        Assert.Equal(main, resumed);
    }

    [Fact]
    public void ATaskCanBeYieldedFromACoroutine()
    {
        Engine.Start();
        var source = new TaskCompletionSource<int>();
        int got = 0;
        IEnumerator Routine()
        {
            // AsCoroutine gives an object a coroutine can yield on, and Result is read from it
            // after the coroutine resumes.
            var wait = source.Task.AsCoroutine();
            yield return wait;
            got = wait.Result;
        }
        // A task that faults ends the coroutine yielding on it, logged; the others go on.
        var failing = new TaskCompletionSource<int>();
        IEnumerator Failing() { yield return failing.Task.AsCoroutine(); got = -1; }
        var probe = new GameObject("c").AddComponent<Probe>();
        probe.StartCoroutine(Failing());
        probe.StartCoroutine(Routine());
        Engine.RunFrames(3);
        Assert.Equal(0, got);
        int logged = 0;
        Application.logMessageReceived += (text, stack, type) => logged += type == LogType.Exception ? 1 : 0;
        failing.SetException(new InvalidOperationException());
        source.SetResult(7);
        Engine.RunFrames(2);
        // The completed task hands 7 to Routine, the faulted one ends Failing before it sets -1,
        // and exactly one exception is logged.
        Assert.Equal((7, 1), (got, logged));
        Assert.Throws<NullReferenceException>(() => ((Task)null).AsCoroutine());
    }

    [Fact]
    public void SettingsComeFromTheShippedAssetAndTryCreateAddsOnlyMissingKeys()
    {
        Engine.Start();
        // An unknown key gives an empty string, not null.
        Assert.Equal("1.0.0", SettingManager.S.GetValue("App.Version"));
        Assert.Equal("", SettingManager.S.GetValue("No.Such.Key"));
        var asset = ScriptableObject.CreateInstance<SettingAsset>();
        Assert.Equal("", asset.GetValue("a"));
        asset.TryCreate("a", "1", "int");
        asset.TryCreate("a", "2", "int");
        Assert.Equal("1", asset.GetValue("a"));
        // An emptied value makes the key count as missing, so the next TryCreate fills it in place
        // rather than adding a second key.
        asset.Keys[0].Value = "";
        asset.TryCreate("a", "3", "int");
        Assert.Single(asset.Keys);
        Assert.Equal("3", asset.GetValue("a"));
    }

    /// <summary>
    /// Appends one letter per hook, so the call order can be read from Log.
    /// </summary>
    class CountingGate : AppGate
    {
        public string Log = "";
        protected override void OnUpdate(CancellationToken? token = null) => Log += "u";
        protected override Task OnEnter(CancellationToken? token = null) { Log += "e"; return Task.CompletedTask; }
        protected override Task OnExit(CancellationToken? token = null) { Log += "x"; return Task.CompletedTask; }
        protected override Task OnRunning(CancellationToken? token = null) { Log += "r"; return Task.CompletedTask; }
    }

    [Fact]
    public void GatesForwardToTheirHooks()
    {
        Engine.Start();
        var gate = new GameObject("g").AddComponent<CountingGate>();
        AppGate.Enter(gate).Wait();
        AppGate.Run(gate).Wait();
        gate.Invoke(() => gate.Log += "i");
        Engine.Frame();
        AppGate.Exit(gate).Wait();
        // Expected order is enter, run, the invoked action, update, exit, that is eriux: the
        // invoked action runs before OnUpdate in the same frame.
        Assert.Equal("erux".Insert(2, "i"), gate.Log);

        var invoke = new GameObject("i").AddComponent<InvokeGate>();
        string seen = "";
        invoke.InvokeEnter = t => { seen += "enter"; throw new InvalidOperationException("boom"); };
        invoke.InvokeExit = t => { seen += ",exit"; return Task.CompletedTask; };
        AppGate.Enter(invoke).Wait();
        // Enter does not call InvokeEnter; it has run once Run and Exit are done, and its
        // exception does not keep InvokeExit from running.
        Assert.Equal("", seen);
        AppGate.Run(invoke).Wait();
        AppGate.Exit(invoke).Wait();
        Assert.Equal("enter,exit", seen);
    }

    [Fact]
    public void NullGateLoadsTheNullScene()
    {
        Engine.Start();
        SceneManager.Register("Null", () => new GameObject("empty"));
        var old = new GameObject("old");
        var gate = new GameObject("n").AddComponent<NullGate>();
        // The gate survives the scene load, while the object named old is gone once the load
        // completes.
        UnityEngine.Object.DontDestroyOnLoad(gate);
        var enter = AppGate.Enter(gate);
        Assert.True(Engine.RunUntil(() => enter.IsCompleted, 2));
        Assert.False(old);
        Assert.NotNull(GameObject.Find("empty"));
    }

    [Fact]
    public void JsonHelpersAndMd5()
    {
        var json = JsonMapper.ToObject("{\"a\":\"x\",\"b\":{\"c\":[1,2]}}");
        // _ returns a found flag with the value; a missing key or a non-object gives false, _s
        // gives null for a missing key, _0 takes the first entry, and _json returns the sub-object
        // as JSON text.
        Assert.Equal((true, "x"), (json._("a").Item1, json._("a").Item2.ToString()));
        Assert.False(json._("z").Item1);
        Assert.False(JsonMapper.ToObject("[1]")._("a").Item1);
        Assert.Null(json._s("z"));
        Assert.Equal("x", json._0().Item2.ToString());
        Assert.False(JsonMapper.ToObject("[]")._0().Item1);
        Assert.Equal("{\"c\":[1,2]}", json._json("b"));

        // ProcessMd5 gives lowercase hex; CheckMd5 compares exactly, so uppercase hex and an empty
        // hash fail, and a stream is hashed from its current position.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Md5Tools.ProcessMd5("abc"));
        Assert.False(Md5Tools.CheckMd5("abc", ""));
        Assert.False(Md5Tools.CheckMd5("abc", "900150983CD24FB0D6963F7D28E17F72"));
        var stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes("xabc"));
        stream.Position = 1;
        Assert.True(Md5Tools.CheckMd5(stream, "900150983cd24fb0d6963f7d28e17f72"));
    }

    [Fact]
    public void DisplayFpsCountsFramesShowsItsLabelAndRunsInvokedActions()
    {
        Engine.Start();
        var fps = DisplayFPS.S;
        bool ran = false;
        fps.Invoke(() => ran = true);
        Engine.RunSeconds(1.05f);
        Assert.True(ran);
        // After a little over one second, showFps holds 30, the frames counted over that second.
        Assert.Equal(30, fps.showFps);
        Assert.DoesNotContain("FPS:", Engine.DumpScreen());
        fps.IsShow = true;
        Engine.Frame();
        // The label is drawn only once IsShow is set.
        Assert.Contains("GUI: FPS:30,0", Engine.DumpScreen());
    }
}
