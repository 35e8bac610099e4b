/*
 * Stands in for the native host side of the bridge. Requests that Unity sends through
 * UnityCallNative are parsed into a Request, answered with canned JSON, and sent back through
 * TryCallAPI, which wraps each payload in a Response and hands it to NativeCallUnity. A request's
 * Index picks the path: any value other than -1 gets an answer, mostly with that index echoed
 * back, while -1 reaches only a short list of audio and course APIs. mk.initFinish starts
 * RunVideo, which replays timed video events from a JSON file and shares the Paused flag with the
 * mk.setVideoEventFinish handler. Update also lets keyboard keys fire single video events by hand.
 */
using System.IO;
using Mimedor.Com.Unity.Core.Asyncoroutine;
using UnityEngine;
using LitJson;
using Com.Mimedor.Unity.Core.Utility;

namespace IMonkeyCourseWare
{
    public class EditorAdapter : BridgeAdapter
    {
        /// <summary>
        /// Shared by RunVideo, which sets it for each entry before that entry's delay, and by the
        /// mk.setVideoEventFinish request, which clears it. Every wait on it follows such an
        /// assignment, so the starting value of true never holds up a replay by itself. Each
        /// mk.initFinish starts a separate replay, and all of them read and write this one field.
        /// </summary>
        bool Paused = true;

        /// <summary>
        /// On iOS and Android players the root is the NoNative folder under streaming assets. Every
        /// other platform, the editor included, uses the persistent data path.
        /// </summary>
        public override string GetLocalRoot()
        {
            if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer)
            {
                return Path.Combine(Application.streamingAssetsPath, "NoNative");
            }
            if (UnityEngine.Application.platform == RuntimePlatform.Android)
            {
                return Path.Combine(Application.streamingAssetsPath, "NoNative");
            }
            return UnityEngine.Application.persistentDataPath;
        }

        /// <summary>
        /// Only an iOS player builds the path from GetLocalRoot. Elsewhere the folder is Android on
        /// an Android player and iOS on any other platform, so the editor reads the iOS bundles.
        /// That package-relative path is resolved against the process's current directory by
        /// Path.GetFullPath.
        /// </summary>
        public override string GetTORNEFENRoot()
        {
            if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) 
            {
                return GetLocalRoot() +"/tornefen_ab";
            }
            string platformFolder = "Android";
            if (UnityEngine.Application.platform != UnityEngine.RuntimePlatform.Android)
            {
                platformFolder = "iOS";
            }
            return Path.GetFullPath("Packages/com.rensavel.lorvivio/StreamingAssets/AssetBundle/" + platformFolder);
        }

        /// <summary>
        /// Replays a static video script. After the file parses it waits one second, sends
        /// mk.onVideoBegin, then walks the numbered keys event_1, event_2 and so on. It stops at
        /// the first number with no event key, so a gap ends the replay. Because it is async void,
        /// UnityCallNative does not wait for it and returns at once.
        /// </summary>
        async void RunVideo( string path )
        {
            string text = File.ReadAllText( path );
            Debug.LogWarning( $"VideoEvent:{text}" );
            JsonData jsonData = JsonMapper.ToObject( text );
            // The tuple's first item says whether the parsed data held the entries the loop reads.
            // When it is false the error is logged and nothing is sent, not even mk.onVideoBegin.
            var ( found, entries ) = jsonData.TryGetKey();
            if ( !found ) {
                Debug.LogError( $"Load ERROR: {jsonData.ToJson()}" );
                return;
            }
            await new WaitForSeconds( 1f );
            TryCallAPI( "mk.onVideoBegin", "{}" );
            for ( int i = 1 ; ; i++ ) {
                var ( hasEvent, eventId ) = entries.TryGetKey( string.Format( "event_{0}", i ) );
                if ( !hasEvent ) {
                    break;
                }
                // time_N is a wait measured from the end of the previous step, not from the start
                // of the video. With time_1 = 2 and time_2 = 3, event 1 goes out about 3 s after
                // the replay starts (1 s lead-in plus 2 s) and event 2 about 3 s after that, or
                // later if a pause was held. A missing or unparsable time leaves delay at 0.
                float.TryParse( entries.TryGetKey( string.Format( "time_{0}", i ) ).Item2?.ToString(), out float delay );
                JsonData needPause = entries.TryGetKey( string.Format( "need_pause_{0}", i ) ).Item2;
                JsonData eventJson = new JsonData();
                // The id is sent as a string, whatever JSON type the file used for it.
                eventJson["id"] = eventId.ToString();
                // Paused is set for every entry, before its delay, so a mk.setVideoEventFinish
                // that comes during the delay still counts. A "need_pause_N" value above 0 holds
                // the replay until mk.setVideoEventFinish clears it. A missing, zero or
                // non-numeric value lets it run straight through.
                Paused = int.TryParse( needPause?.ToString(), out int pause ) && pause > 0;
                await new WaitForSeconds( delay );
                // An id that is not an integer, or is negative, still costs its delay but sends no
                // event. For example, event_2 = -1 with time_2 = 4 just adds 4 s of silence before
                // entry 3.
                if ( !int.TryParse( eventId.ToString(), out int id ) || id < 0 ) {
                    continue;
                }
                // Blocks only for entries whose need_pause value turned Paused on and that have
                // not yet been released.
                await new WaitUntil( () => !Paused );
                // Sent with index -1, the same value UnityCallNative treats as a message with no
                // index.
                TryCallAPI( "mk.onVideoEvent", eventJson.ToJson(), -1);
            }
        }

        /// <summary>
        /// Requests with an Index other than -1 take the first switch, where most answers echo that
        /// index. A few audio answers go out with -1 instead, and mk.getSystemInfoSync gets no
        /// answer. Requests with Index -1 take the second switch, where any API not listed is
        /// dropped without a reply.
        /// </summary>
        protected override void UnityCallNative(string request)
        {
            Request req = JsonUtility.FromJson<Request>(request);
            if (req.Index != -1)
            {
                // rootPath is worked out for every indexed request, before the API is looked at.
                // On desktop the start.txt file must therefore exist even for APIs that never use
                // the path.
                string rootPath = "";
                if (UnityEngine.Application.platform == RuntimePlatform.IPhonePlayer || UnityEngine.Application.platform == RuntimePlatform.Android)
                {
                    rootPath = Path.Combine(GetLocalRoot(), "TestConfig");
                }
                else
                {
                    string dirName = "../../CourseConfig";
                    string fileName = "start.txt";
                    // Application.dataPath is the Assets folder, so two levels up leaves the
                    // project folder. For a project at work/game, dataPath work/game/Assets
                    // resolves to work/CourseConfig.
                    var realPath = Path.GetFullPath(Path.Combine(Application.dataPath, dirName));
                    var text = File.ReadAllText(Path.Combine(realPath, fileName));
                    // The file's contents, trimmed of a trailing newline or spaces, name the folder.
                    rootPath = Path.Combine(realPath, text.Trim());
                }
                switch (req.API)
                {
                    case "mk.getSystemInfoSync":
                        break;
                    case "mk.getSystemInfo":
                        JsonData jsonData = new JsonData();
                        // The only field in this reply. It carries the folder from which
                        // mk.initFinish later reads config/StaticVideoConfig.json.
                        jsonData["section_path"] = rootPath;
                        TryCallAPI(req.API, JsonMapper.ToJson(jsonData), req.Index);
                        break;
                    case "mk.setVideoEventFinish":
                        // Clears the flag for every running replay at once and is not tied to any
                        // event id. When nothing is paused it has no lasting effect, since
                        // RunVideo reassigns the flag for each entry.
                        Paused = false;
                        break;
                    case "mk.initFinish":
                        // Not awaited. No reply is sent for mk.initFinish itself, and the replay
                        // keeps running while later requests are handled.
                        RunVideo(Path.Combine(rootPath, "config", "StaticVideoConfig.json"));
                        break;
                    case "mk.unityModuleReady":
                        Debug.LogWarning("准备就绪。。。");
                        break;
                    case "mk.getUserInfo":
                        TestGetUserInfo(req);
                        break;
                    case "mk.addGold":
                        TestAddGold(req);
                        break;
                    case "mk.request":
                        TryCallAPI(req.API, "{}", req.Index);
                        break;
                    case "mk.voiceMerge":
                        TestMergeAudios(req);
                        break;
                    case "mk.gameBackClick":
                        TestGameBackClick(req);
                        break;
                    case "mk.hmkAiAudioMicControl":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.hmkAiAudioCancel":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.onHmkAiAudioProcessNotify":
                        TestOnMIMEDORAudioProcessNotify(req);
                        break;
                    case "mk.onHmkAiAudioResultNotify":
                        TestOnMIMEDORAudioResultNotify(req);
                        break;
                    case "mk.hmkAiAudioStart":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.onHmkAiMicStartClickNotify":
                        TryCallAPI(req.API, "{}");
                        break;
                    case "mk.onHmkAiMicEndClickNotify":
                        TryCallAPI(req.API, "{\"file_name\":\"my_file/my_file_name\",\"audio_duration\":\"10\"}");
                        break;
                    case "mk.offHmkAiAudioProcessNotify":
                        TryCallAPI(req.API, "{}");
                        break;
                    case "mk.offHmkAiAudioResultNotify":
                        TryCallAPI(req.API, "{}");
                        break;
                    case "mk.playVideo":
                        TestPlayVideo(req);
                        break;

                    default:
                        // Unknown indexed APIs still get an empty object back under their own
                        // index, so a caller waiting on that index is answered.
                        TryCallAPI(req.API, "{}", req.Index);
                        break;
                }
            }
            else
            {
                switch (req.API)
                {
                    case "mk.startCourse":
                        TestPlayCourse();
                        break;
                    case "mk.hmkAiAudioMicControl":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.hmkAiAudioCancel":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.onHmkAiAudioProcessNotify":
                        TestOnMIMEDORAudioProcessNotify(req);
                        break;
                    case "mk.onHmkAiAudioResultNotify":
                        TestOnMIMEDORAudioResultNotify(req);
                        break;
                    case "mk.hmkAiAudioStart":
                        TryCallAPI(req.API, "{\"code\":\"0\",\"msg\":\"\"}");
                        break;
                    case "mk.onHmkAiMicStartClickNotify":
                        TryCallAPI(req.API, "{}");
                        break;
                    case "mk.onHmkAiMicEndClickNotify":
                        TryCallAPI(req.API, "{\"file_name\":\"my_file/my_file_name\",\"audio_duration\":\"10\"}");
                        break;
                    case "mk.offHmkAiAudioProcessNotify":
                        TryCallAPI(req.API, "{}");
                        break;
                    case "mk.offHmkAiAudioResultNotify":
                        TryCallAPI(req.API, "{}");
                        break;

                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Polled each frame by Unity. Each listed key sends one mk.onVideoEvent with a fixed id
        /// and no index, without going through RunVideo's pause handling.
        /// </summary>
        void Update()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                Debug.LogWarning("开始：展示课件");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100000\"}");
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                Debug.LogWarning("开始：开场点名");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100001\"}");
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                Debug.LogWarning("开始：1V1互动问答");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100002\"}");
            }

            if (Input.GetKeyDown(KeyCode.F))
            {
                Debug.LogWarning("开始：群体问答");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100003\"}");
            }

            if (Input.GetKeyDown(KeyCode.G))
            {
                Debug.LogWarning("开始：结尾大表扬");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100004\"}");
            }

            if (Input.GetKeyDown(KeyCode.H))
            {
                Debug.LogWarning("开始：结尾发红包");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100005\"}");
            }

            if (Input.GetKeyDown(KeyCode.X))
            {
                Debug.LogWarning("开始：英语PK");
                TryCallAPI("mk.onVideoEvent", "{\"id\":\"100010\"}");
            }
        }

        protected override void UnityPrintLog(string condition, string stackTrace, UnityEngine.LogType type)
        {
            
        }

        /// <summary>
        /// Every simulated answer passes through here. The payload string is nested as the Result
        /// field of a Response, so it is JSON text inside JSON, and index defaults to -1 for
        /// messages that are not replies. The message is logged, then fed back into the bridge
        /// through NativeCallUnity.
        /// </summary>
        void TryCallAPI(string api, string data, int index = -1)
        {
            string sendJson = JsonUtility.ToJson(new Response() { API = api, Result = data, Index = index });

            Debug.Log(api + " ->" + sendJson);

            NativeCallUnity(sendJson);
        }

        //获取用户信息
        async void TestGetUserInfo(Request req)
        {
            // Each of these helpers waits a short while before answering, so the UnityCallNative
            // call that started it has already returned when the reply arrives.
            await new WaitForSeconds(1);
            TryCallAPI(req.API, "{\"userId\":12,\"userName\":\"TestUser\",\"userAvatar\":\"https://static.example/images/avatar.jpeg\",\"credits\":11}", req.Index);
        }
        //下金币
        async void TestAddGold(Request req)
        {
            await new WaitForSeconds(1);
            //{
            //    "credits":"35", //发送数量
            //    "user_type":"2",//1，小学;2，初中；3，高中
            //}
            TryCallAPI(req.API, "{\"credits\":\"35\",\"user_type\":\"2\"}", req.Index);
        }
        //录音拼接
        async void TestMergeAudios(Request req)
        {
            await new WaitForSeconds( 2 );
            TryCallAPI(req.API, "{\"code\":200,\"msg\":\"play over\"}", req.Index);
        }
        //返回事件
        async void TestGameBackClick(Request req)
        {
            await new WaitForSeconds(1);
            // Random.Range with integer bounds excludes the upper one, so r is 0 or 1 and the two
            // outcomes are about equally likely. The reply goes out under a different API name
            // from the request and without its index.
            var r = Random.Range( 0, 2 );
            string api = r >= 1 ? "mk.onExitGame" : "mk.onResetGame";
            TryCallAPI(api,"{}");
        }

        //播放老课
        async void TestPlayCourse()
        {
            await new WaitForSeconds(0.5f);
        }
        //音视频播放
        async void TestPlayVideo(Request req)
        {
            // The request is answered first, with its own index. Ten mk.onPlayVideoInfo updates
            // then follow, for progress 0.1 up to 1.0, one every 0.1 s, so the whole run takes
            // about 1.1 s.
            await new WaitForSeconds(0.1f);
            TryCallAPI(req.API, "{\"code\":200,\"msg\":\"play start\"}", req.Index);
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.1\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.2\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.3\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.4\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.5\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.6\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.7\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.8\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"0.9\"}");
            await new WaitForSeconds(0.1f);
            TryCallAPI("mk.onPlayVideoInfo", "{\"code\":200,\"msg\":\"playing\",\"progress\":\"1.0\"}");
        }

        //评测过程回调
        async void TestOnMIMEDORAudioProcessNotify(Request req)
        {
            await new WaitForSeconds(1);
            //{
            //    "score":90,
            //    "hit_index":1（1、该朗读内容的下一个朗读内容评测answer里已经包含上一个朗读内容的答案；2、1V1问答时，index按顺序给）
            //}
            JsonData data = new JsonData();
            // Builds {"data":{"score":90,"hit_index":1},"scene_id":1107} and sends it without the
            // request's index, so it reaches Unity as a notification rather than a reply.
            JsonData jsonInfo = new JsonData();
            jsonInfo["score"] = 90;
            jsonInfo["hit_index"] = 1;
            data["data"] = jsonInfo;
            data["scene_id"] = 1107;
            TryCallAPI(req.API, data.ToJson());
        }

        //收到评测结果回调
        async void TestOnMIMEDORAudioResultNotify(Request req)
        {
            // Answers after one second with a fixed three-star result, again without the request's
            // index.
            await new WaitForSeconds(1);
            //{
            //	"star":3,result_index： 录音题id
            //}
            TryCallAPI(req.API, "{\"star\":3,\"result_index\":1}");
        }
    }
}
