/*
 * Exercises the API manager that carries named requests between the game and a host. Off-device,
 * an editor adapter answers them using a temporary course folder; on Android, an adapter talks to
 * a faked activity object. Requests go out through SendRequest with a state and a callback. Pushed
 * messages come in through TryToResponse and reach handles registered with AddApiHandle until
 * RemoveApiHandle. Record turns each callback into a tag, state and result line in _got, so a test
 * can compare the whole sequence of replies.
 */
using System;
using System.Collections.Generic;
using System.IO;
using IMonkeyCourseWare;
using IMonkeyCourseWare.Android;
using LitJson;
using UnityEngine;
using Xunit;

public class BridgeTests
{
    /// <summary>
    /// Callback lines in arrival order; xUnit builds a fresh instance of the class for each test,
    /// so the list starts empty every time.
    /// </summary>
    readonly List<string> _got = new List<string>();

    /// <summary>
    /// The state is the first argument of SendRequest or the last of AddApiHandle, as the asserted
    /// strings show.
    /// </summary>
    CallBack Record(string tag) => (state, result) => _got.Add($"{tag} {state} {result}");

    [Fact]
    public void RequestReachesEditorAdapterAndItsReplyComesBackWithTheState()
    {
        Engine.Start();
        using var course = new CourseFolder();
        Host.StartApp();
        var api = APIManager.S;
        Assert.NotNull(api.GetComponent<EditorAdapter>());
        api.SendRequest("s1", "mk.request", "{}", Record("request"));
        api.SendRequest("s2", "mk.getUserInfo", "{}", Record("user"));
        // mk.request answers within the call, while mk.getUserInfo has not answered yet; its reply
        // appears after the 1.1 seconds below.
        Assert.Equal(new[] { "request s1 {}" }, _got);
        Engine.RunSeconds(1.1f);
        Assert.StartsWith("user s2 {\"userId\":12", _got[1]);
        Assert.Equal(Application.persistentDataPath, api.LocalRoot);
        Assert.Equal(APIManager.SLocalRoot, api.LocalRoot);
        // The asset root ends in the iOS asset bundle folder under the package's StreamingAssets.
        Assert.EndsWith(Path.Combine("Packages", "com.rensavel.lorvivio", "StreamingAssets", "AssetBundle", "iOS"), api.TORNEFENRoot);
    }

    [Fact]
    public void ApiHandlesStayUntilRemovedAndOneApiTakesOneHandle()
    {
        Engine.Start();
        using var course = new CourseFolder();
        var api = APIManager.S;
        api.AddApiHandle("mk.onExitGame", "{}", Record("exit"), "s");
        // A second handle for the same API throws instead of replacing the first.
        Assert.Throws<Exception>(() => api.AddApiHandle("mk.onExitGame", "{}", Record("again"), "s"));
        api.TryToResponse("mk.onExitGame", "{\"a\":1}");
        api.TryToResponse("mk.onExitGame", "{\"a\":2}");
        api.SendRequest("t", "mk.getUserInfo", "{}", Record("user"));
        // Clearing drops the pending getUserInfo, whose reply never arrives, but keeps the handle,
        // so the third push still reaches it; the fourth comes after RemoveApiHandle and does not.
        api.ClearAllRequest();
        api.TryToResponse("mk.onExitGame", "{\"a\":3}");
        api.RemoveApiHandle("mk.onExitGame");
        api.TryToResponse("mk.onExitGame", "{\"a\":4}");
        Engine.RunSeconds(1.5f);
        Assert.Equal(new[] { "exit s {\"a\":1}", "exit s {\"a\":2}", "exit s {\"a\":3}" }, _got);
    }

    [Fact]
    public void SystemInfoAnswersTheSectionPathNamedInStartTxt()
    {
        Engine.Start();
        // The start text ends in CRLF, yet the answered section path still matches the plain
        // section folder.
        using var course = new CourseFolder("sec1\r\n");
        string answer = null;
        APIManager.S.SendRequest(null, "mk.getSystemInfo", "{}", (s, r) => answer = r);
        Assert.Equal(course.Section, (string)JsonMapper.ToObject(answer)["section_path"]);
    }

    [Fact]
    public void InitFinishReplaysTheSectionsVideoEventsWithTheirDelaysAndPauses()
    {
        Engine.Start();
        // Four entries: the second has no time or pause keys, and the third has a non-numeric
        // event.
        using var course = new CourseFolder(videoConfig: @"{""video"":{
            ""event_1"":""100001"",""time_1"":""0.5"",""need_pause_1"":""1"",
            ""event_2"":""100002"",
            ""event_3"":""skip"",""time_3"":""1"",""need_pause_3"":""1"",
            ""event_4"":""100003"",""time_4"":""0.2"",""need_pause_4"":""0""}}");
        var api = APIManager.S;
        api.AddApiHandle("mk.onVideoBegin", "{}", (s, r) => _got.Add($"{Time.time:0.0} begin"), null);
        api.AddApiHandle("mk.onVideoEvent", "{}", (s, r) => _got.Add($"{Time.time:0.0} {JsonMapper.ToObject(r)["id"]}"), null);
        api.SendRequest(null, "mk.initFinish", "{}");
        Engine.RunSeconds(3);
        // Before the finish request only the begin push arrives, at 1.0 seconds, and no event is
        // sent over 3 seconds.
        Assert.Equal(new[] { "1.0 begin" }, _got);
        api.SendRequest(null, "mk.setVideoEventFinish", "{}");
        Engine.RunSeconds(2);
        // The skip entry sends no event, yet its 1 second still counts: 100003 arrives 1.2 seconds
        // after 100002, the third entry's 1 second plus the fourth's 0.2.
        Assert.Equal(new[] { "1.0 begin", "3.0 100001", "3.1 100002", "4.3 100003" }, _got);
    }

    [Fact]
    public void AFinishThatComesDuringAnEntrysDelayReleasesItsPause()
    {
        Engine.Start();
        using var course = new CourseFolder(videoConfig: @"{""video"":{""event_1"":""100001"",""time_1"":""0.5"",""need_pause_1"":""1""}}");
        var api = APIManager.S;
        api.AddApiHandle("mk.onVideoEvent", "{}", (s, r) => _got.Add($"{Time.time:0.0} {JsonMapper.ToObject(r)["id"]}"), null);
        api.SendRequest(null, "mk.initFinish", "{}");
        Engine.RunSeconds(1.2f);
        api.SendRequest(null, "mk.setVideoEventFinish", "{}");
        Engine.RunSeconds(1);
        // The finish comes at 1.2 seconds, during the entry's 0.5 second delay; the event still
        // goes out at 1.5 seconds.
        Assert.Equal(new[] { "1.5 100001" }, _got);
    }

    [Fact]
    public void ABroadcastReachesEveryHandlerThoughOneHasNoCallbackAndOneSendsTheApiAgain()
    {
        Engine.Start();
        using var course = new CourseFolder();
        var api = APIManager.S;
        api.AddApiHandle("mk.hmkAiAudioStart", "{}", Record("start"), "s");
        api.SendRequest(null, "mk.hmkAiAudioStart", "{}");
        // This handle answers a push by sending the same API as a request, so both the push line
        // and the later request reply are expected.
        api.AddApiHandle("mk.getUserInfo", "{}", (s, r) => { _got.Add("pushed " + r); api.SendRequest("t", "mk.getUserInfo", "{}", Record("user")); }, null);
        api.TryToResponse("mk.getUserInfo", "{\"a\":1}");
        Engine.RunSeconds(1.1f);
        // Registering mk.hmkAiAudioStart is itself answered with a broadcast.
        var started = "start s {\"code\":\"0\",\"msg\":\"\"}";
        Assert.Equal(new[] { started, started, "pushed {\"a\":1}" }, _got.GetRange(0, 3));
        Assert.StartsWith("user t {\"userId\":12", _got[3]);
    }

    [Fact]
    public void KeysPushTheirVideoEventIds()
    {
        Engine.Start();
        APIManager.S.AddApiHandle("mk.onVideoEvent", "{}", (s, r) => _got.Add((string)JsonMapper.ToObject(r)["id"]), null);
        // A, S, D, F, G and H give ids 100000 through 100005 and X gives 100010, while B sends
        // nothing, so eight presses yield seven ids.
        foreach (var key in new[] { KeyCode.A, KeyCode.S, KeyCode.D, KeyCode.F, KeyCode.G, KeyCode.H, KeyCode.X, KeyCode.B })
        {
            Input.PressKey(key);
            Engine.Frame();
        }
        Assert.Equal(new[] { "100000", "100001", "100002", "100003", "100004", "100005", "100010" }, _got);
    }

    [Fact]
    public void OnAndroidRequestsAndLogsGoToTheActivityAndItsAnswersComeBack()
    {
        Engine.Start();
        using var course = new CourseFolder();
        // The platform is set before APIManager.S is read in this test, so the manager takes the
        // Android adapter and its LocalRoot from the activity's getLocalRoot.
        Application.platform = RuntimePlatform.Android;
        var activity = new AndroidJavaObject("com.mimedor.imonkey.unity.UnityPlayerActivity");
        new AndroidJavaClass("com.mimedor.imonkey.unity.UnityPlayerActivity").SetStatic("currentActivity", activity);
        var sent = new List<Request>();
        // Each unityCallNative call carries a JSON request whose API, Data and Index are read back
        // below; the Index is echoed in the reply so it finds its callback.
        activity.Answer("unityCallNative", a => { sent.Add(JsonUtility.FromJson<Request>((string)a[0])); return null; });
        activity.Answer("unityPrintLog", a => null);
        activity.Answer("getLocalRoot", a => "/sdcard/course");
        var api = APIManager.S;
        Assert.False(api.IsNoNative);
        Assert.NotNull(api.GetComponent<AndroidAdapter>());
        Assert.Equal("/sdcard/course", api.LocalRoot);
        api.SendRequest("s", "mk.getUserInfo", "{\"x\":1}", Record("user"));
        Assert.Equal(("mk.getUserInfo", "{\"x\":1}"), (sent[0].API, sent[0].Data));
        // The device calls in as UnitySendMessage does: by object name and method name.
        GameObject.Find(api.name).SendMessage("NativeCallUnity", JsonUtility.ToJson(new Response { API = "mk.getUserInfo", Result = "{\"userId\":7}", Index = sent[0].Index }));
        Assert.Equal(new[] { "user s {\"userId\":7}" }, _got);
        Debug.LogWarning("to the device");
        // Log messages reach unityPrintLog as the log type and the text, each followed by two
        // dashes.
        Assert.Contains(activity.Calls, c => c.method == "unityPrintLog" && (string)c.args[0] == "Warning--to the device--");
    }
}
