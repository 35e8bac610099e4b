/*
 * Exercises the app shell in a simulated engine: version parsing and comparison, the gate queue
 * fed by StartGate and StartInvoke, LoadNull teardown, release hooks, display tuning and the plane
 * collider of the bone physics. Most tests call Engine.Start first and then advance time with
 * RunFrames, RunSeconds or RunUntil, so gate work that awaits frames only moves on while frames
 * are run. The helper classes report what happened by appending to the shared static Log, which
 * the ordering tests compare as a whole.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Com.Mimedor.Unity.Core;
using Com.Mimedor.Unity.UI;
using IMonkeyCourseWare;
using Mimedor.Com.Unity.Core.Asyncoroutine;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using UnityEngine.SceneManagement;
using Xunit;

public class AppTests
{
    /// <summary>
    /// Static and shared by every test in the class and never cleared for them, so each test that
    /// compares it calls Log.Clear after Engine.Start.
    /// </summary>
    static readonly List<string> Log = new List<string>();

    /// <summary>An App whose UnloadResources is logged, to see where a gate change unloads.</summary>
    class LoggedApp : App
    {
        /// <summary>
        /// Logs before calling the base, so "unload" appears ahead of whatever the base unload
        /// itself triggers.
        /// </summary>
        public override void UnloadResources() { Log.Add("unload"); base.UnloadResources(); }
    }

    /// <summary>
    /// A gate that logs "name step" for each lifecycle step; EnterFrames makes OnEnter span that
    /// many frames, so a second gate can be queued while this one is still entering.
    /// </summary>
    class StepGate : AppGate
    {
        public int EnterFrames;
        protected override async Task OnEnter(CancellationToken? token = null)
        {
            Log.Add(GateName + " enter");
            // Each await resumes only on a later engine frame, so with EnterFrames 3 the "entered"
            // entry comes at least three frames after "enter".
            for (int i = 0; i < EnterFrames; i++) await new WaitForNextFrame();
            Log.Add(GateName + " entered");
        }
        protected override async Task OnRunning(CancellationToken? token = null) { Log.Add(GateName + " run"); await Task.CompletedTask; }
        /// <summary>
        /// Records whether the gate's token is already cancelled when OnExit runs; the ordering
        /// test expects False here and True in OnDestroy, so cancellation falls between exit and
        /// destruction.
        /// </summary>
        protected override async Task OnExit(CancellationToken? token = null) { Log.Add($"{GateName} exit cancelled={TokenSource.IsCancellationRequested}"); await Task.CompletedTask; }
        protected override void OnUpdate(CancellationToken? token = null) { }
        void OnDestroy() => Log.Add($"{GateName} destroyed cancelled={TokenSource.IsCancellationRequested}");
    }

    [Fact]
    public void AppStartsWithTheShippedVersionAndComparesVersions()
    {
        Engine.Start();
        var app = Host.StartApp();
        Assert.Equal("1.0.0", app.Version.ToString());
        Assert.Same(app, App.S);
        Assert.True(APIManager.S.IsNoNative);
        // Compare reports the first part that differs: 2.5.9 against 1.0.0 gives MajorVersionDiff,
        // 1.1.0 gives DevelopVersionDiff and 1.0.7 gives PatchVersionDiff, while the two-part
        // "1.0" yields Error instead of throwing; only the non-numeric "1.x.0" makes the
        // constructor throw.
        Assert.Equal(VersionCompareType.Ok, app.Version.Compare("1.0.0"));
        Assert.Equal(VersionCompareType.MajorVersionDiff, app.Version.Compare(new AppVersion("2.5.9")));
        Assert.Equal(VersionCompareType.DevelopVersionDiff, app.Version.Compare("1.1.0"));
        Assert.Equal(VersionCompareType.PatchVersionDiff, app.Version.Compare("1.0.7"));
        Assert.Equal(VersionCompareType.Error, app.Version.Compare("1.0"));
        Assert.Throws<Exception>(() => new AppVersion("1.x.0"));
    }

    [Fact]
    public void StartGateChangesQueuedGatesOneAtATimeInOrder()
    {
        Engine.Start();
        Log.Clear();
        var app = new GameObject("App").AddComponent<LoggedApp>();
        var a = app.CreateGate<StepGate>();
        a.GateName = "A";
        a.EnterFrames = 3;
        var b = app.CreateGate<StepGate>();
        b.GateName = "B";
        Assert.Same(a, app.StartGate(a).Result);
        app.StartGate(b);
        // Right after both StartGate calls no gate is current yet; the switch only happens while
        // frames run.
        Assert.Null(app.GetCurrent());
        Engine.RunFrames(10);
        Assert.Same(b, app.GetCurrent());
        // A destroyed Unity object compares as false, so this checks that switching to B destroyed
        // A.
        Assert.False(a);
        // Each switch unloads resources before the next gate enters, and A finishes enter,
        // entered, run and exit before B starts, with A's token cancelled only after OnExit.
        Assert.Equal(new[] { "unload", "A enter", "A entered", "A run", "A exit cancelled=False", "A destroyed cancelled=True",
            "unload", "B enter", "B entered", "B run" }, Log);
    }

    [Fact]
    public void StartInvokeTicksEachFrameUntilDoneAndExitsOnLeave()
    {
        Engine.Start();
        var app = Host.StartApp();
        var calls = new List<string>();
        int ticks = 0;
        // ++ticks == 3 is true only on the third call, and ticks is expected to stay 3 over ten
        // frames, so the tick stops being polled once it returns true.
        app.StartInvoke("s", s => calls.Add("enter " + s), s => calls.Add("exit " + s), s => ++ticks == 3);
        Engine.RunFrames(10);
        Assert.Equal(3, ticks);
        // The invoke runs in a gate named lua_gate, which is still current after its tick has
        // finished.
        Assert.Equal("lua_gate", app.GetCurrent().GateName);
        app.StartGate<StepGate>();
        Engine.RunFrames(3);
        // The enter and exit callbacks each run once, receiving the state "s".
        Assert.Equal(new[] { "enter s", "exit s" }, calls);
    }

    [Fact]
    public void StartInvokeStopsTickingOnceTheGateIsLeft()
    {
        Engine.Start();
        var app = Host.StartApp();
        var calls = new List<string>();
        // Null state and null enter callback are accepted; the tick always returns false, so only
        // leaving the gate can end it.
        app.StartInvoke(null, null, s => calls.Add("exit"), s => { calls.Add("tick"); return false; });
        Engine.RunFrames(2);
        app.StartGate<StepGate>();
        Engine.RunFrames(5);
        // The exit entry being last shows that no tick ran after the exit callback.
        Assert.Equal("exit", calls[^1]);
    }

    /// <summary>
    /// Logs its disable and destroy so the UI teardown done by LoadNull can be checked in order.
    /// </summary>
    class Page : MonoBehaviour
    {
        void OnDisable() => Log.Add("page hidden");
        void OnDestroy() => Log.Add("page destroyed");
    }

    [Fact]
    public void LoadNullFreesSceneRequestsAndUi()
    {
        Engine.Start();
        Log.Clear();
        using var course = new CourseFolder();
        var app = Host.StartApp();
        var sceneThing = new GameObject("SceneThing");
        var ui = XSingleton<UIManager>.S;
        new GameObject("Page", typeof(Page)).transform.SetParent(ui.BaseCanvas.transform, false);
        // The expected log has no "reply", so this request's callback does not run in the two
        // seconds after LoadNull.
        APIManager.S.SendRequest(null, "mk.getUserInfo", "{}", (s, r) => Log.Add("reply"));
        app.LoadNull();
        Engine.RunSeconds(2);
        // LoadNull ends in a gate named FreeNull on a scene named Null: the loose scene object is
        // destroyed, the app survives, and the UI base canvas loses every child.
        Assert.Equal("FreeNull", app.GetCurrent().GateName);
        Assert.Equal("Null", SceneManager.GetActiveScene().name);
        Assert.False(sceneThing);
        Assert.True(app);
        Assert.Equal(0, ui.BaseCanvas.transform.childCount);
        Assert.Equal(new[] { "page hidden", "page destroyed" }, Log);
    }

    [Fact]
    public void AfterAMiniGameTheRendererIsSetOnTheUiCameraAndFreeAllEndsInNull_TheNextGameLoadsTheUnloadedBundlesAgain()
    {
        var game = MiniGame.Start(1, 1);
        game.App.SetCameraRenderer(3);
        Assert.Contains("UICamera [renderer 3]", Engine.DumpScreen());
        // Unloading the asset bundles clears the shared commonBgAb reference, which the next game
        // load must fill again.
        LorviVioManager.Instance.UnLoadAssetBundle();
        Assert.False(EternalGameObject.commonBgAb);
        game.App.LoadNull();
        Engine.RunSeconds(2);
        Assert.Equal("Null", SceneManager.GetActiveScene().name);
        game.Load(2, 1);
        // A true result means game.Loads reached 2 before the limit of 5 passed to RunUntil.
        Assert.True(Engine.RunUntil(() => game.Loads == 2, 5));
        Assert.True(EternalGameObject.commonBgAb && EternalGameObject.imageColorChangeVAb);
        Assert.Empty(game.Errors);
    }

    [Fact]
    public void HostLuaLinesRequireFilesFromFrameworkThenCourseThenRoot()
    {
        Engine.Start();
        using var course = new CourseFolder();
        // Module a exists in framework/framework and framework/course, b in framework/course and
        // at the root, c only at the root, so each one shows which location wins.
        foreach (var (file, text) in new[] { ("framework/framework/a.lua", "return 'framework'"), ("framework/course/a.lua", "return 'course a'"),
                     ("framework/course/b.lua", "return 'course'"), ("b.lua", "return 'root b'"), ("c.lua", "return 'root'") })
        {
            var path = System.IO.Path.Combine(Application.persistentDataPath, file);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, text);
        }
        var output = new System.IO.StringWriter();
        // Each "lua" line writes one output line; a call last in a return list expands to all its
        // results, so the parentheses keep only require('c')'s module value. The missing module d
        // yields a line starting with "error:" that names it.
        Host.Run(new System.IO.StringReader("lua return require('a'), require('b'), (require('c'))\nlua require('d')\nquit"), output);
        var lines = output.ToString().Split('\n');
        // framework/framework beats framework/course for a, and framework/course beats the root
        // for b.
        Assert.Equal("framework course root", lines[0]);
        Assert.StartsWith("error:", lines[1]);
        Assert.Contains("d", lines[1]);
    }

    [Fact]
    public void TryToReleaseRunsTheBoundRelease()
    {
        Engine.Start();
        var app = Host.StartApp();
        // With nothing bound, TryToRelease must not throw; once bound, one call runs the release
        // exactly once.
        app.TryToRelease();
        int released = 0;
        app.BindLuaRelease(() => released++);
        app.TryToRelease();
        Assert.Equal(1, released);
    }

    [Fact]
    public void TuningSetsQualityOrientationFrameRateAndCameras()
    {
        Engine.Start();
        var app = Host.StartApp();
        app.SetQuality(2);
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        app.SetPortrait();
        Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
        // Portrait allows upside-down portrait but no landscape; landscape then allows only
        // landscape left.
        Assert.True(Screen.autorotateToPortraitUpsideDown && !Screen.autorotateToLandscapeLeft);
        app.SetLandscape();
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.True(Screen.autorotateToLandscapeLeft && !Screen.autorotateToPortrait && !Screen.autorotateToLandscapeRight);
        app.SetFrameRate(30);
        Assert.Equal(30, Application.targetFrameRate);
        var setting = Resources.Load<Com.Mimedor.Unity.Core.Setting.SettingAsset>("Setting");
        // After UnloadResources, loading Setting again yields a new asset instance rather than the
        // cached one.
        app.UnloadResources();
        Assert.NotSame(setting, Resources.Load<Com.Mimedor.Unity.Core.Setting.SettingAsset>("Setting"));

        // The first call has no camera to work on and must not fail; the second turns on
        // post-processing for the camera created in between.
        app.SetCameraPostProcessing(true);
        var camera = new GameObject("Camera").AddComponent<Camera>();
        app.SetCameraPostProcessing(true);
        Assert.True(camera.GetUniversalAdditionalCameraData().renderPostProcessing);
        app.SetCameraRenderer(2);
        Assert.Contains("UICamera [renderer 2]", Engine.DumpScreen());
        // Restores the global frame rate to Unity's default of -1 so later tests start from it.
        Application.targetFrameRate = -1;
    }

    [Fact]
    public void PlaneColliderPushesParticlesBackToTheAllowedSide()
    {
        Engine.Start();
        // The plane passes through position plus m_Center, (0,0,1) + (0,1,0) = (0,1,1), which is
        // where point sits.
        var collider = new GameObject("Plane").AddComponent<DynamicBonePlaneCollider>();
        collider.transform.position = new Vector3(0, 0, 1);
        collider.m_Center = new Vector3(0, 1, 0);
        var point = new Vector3(0, 1, 1);
        var axes = new[] { Vector3.right, Vector3.up, Vector3.forward };
        foreach (DynamicBoneColliderBase.Direction d in Enum.GetValues(typeof(DynamicBoneColliderBase.Direction)))
            foreach (DynamicBoneColliderBase.Bound b in Enum.GetValues(typeof(DynamicBoneColliderBase.Bound)))
            {
                collider.m_Direction = d;
                collider.m_Bound = b;
                // Indexing axes by the enum value takes Direction's values 0, 1, 2 as X, Y, Z;
                // Outside allows the positive side of that axis and Inside the negative one.
                var allowedSide = axes[(int)d] * (b == DynamicBoneColliderBase.Bound.Outside ? 1 : -1);
                // along keeps 0.5 on the two axes lying in the plane and 0 on the normal. For Y
                // and Outside, p starts at (0.5,0.5,1.5), half a unit below the plane, and must
                // come back as (0.5,1,1.5).
                var along = new Vector3(0.5f, 0.5f, 0.5f) - axes[(int)d] * 0.5f;
                var p = point - allowedSide * 0.5f + along;
                Assert.True(collider.Collide(ref p, 0.1f));
                // The particle is moved onto the plane itself, keeping its sideways offset; the
                // radius 0.1 is not added to the push.
                Assert.True(p == point + along);
                var q = point + allowedSide * 0.5f;
                // q lies 0.5 into the allowed side, more than the 0.1 radius, so Collide reports
                // nothing and leaves q unchanged.
                Assert.False(collider.Collide(ref q, 0.1f));
                Assert.True(q == point + allowedSide * 0.5f);
            }
    }
}
