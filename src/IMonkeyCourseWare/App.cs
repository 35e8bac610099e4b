/*
 * Runs the course app as a singleton. It creates a Lua environment whose require reads scripts
 * from the local cache root, and it switches between gates (AppGate components). StartGate queues
 * a gate. One drain loop at a time moves to the main thread and calls ChangeGate, which exits and
 * destroys the old gate, waits for the frame end, unloads unused assets, enters the new gate and
 * starts its run without waiting. The file also has helpers for loading LorviVio games, quality,
 * orientation, frame rate and URP camera settings.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering.Universal;
using System.Threading.Tasks;
using Mimedor.Com.Unity.Core.Asyncoroutine;
using Com.Mimedor.Unity.Core;
using Com.Mimedor.Unity.Core.Setting;
using Com.Mimedor.Unity.UI;
using XLua;

namespace IMonkeyCourseWare
{
    [SettingConfig(Key = "App.Version", Label = "Version")]
    public class App : XSingleton<App>, IGateManager
    {
        public AppVersion Version { get; private set; }
        private APIManager _apiManager;
        public ILorviVioLoader Loader;
        private Queue<AppGate> _queue = new Queue<AppGate>();

        private Action _actionReleaseEnv;
        /// <summary>The course scripts' Lua environment; require finds files through LoadFiles.</summary>
        public LuaEnv LuaEnv { get; private set; }
        /// <summary>
        ///  接管一些api
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            _apiManager = APIManager.S;
            Loader = new LorviVio.LorviVioLoader();
            // The version string is read from the setting key named in the class attribute.
            Version = new AppVersion(SettingManager.S.GetValue("App.Version"));
            print($"App version:{Version}");
            LuaEnv = new LuaEnv();
            // The loader returns null when none of its three candidate files exists.
            LuaEnv.AddLoader(LoadFiles);
        }

        private void OnDestroy()
        {
            // The null check covers a destroy that happens before Awake created the environment.
            LuaEnv?.Dispose();
        }

        private byte[] LoadFramework(string path)
        {
            // The path is resolved under the local cache root, and null means the file is missing.
            path = Path.Combine(APIManager.SLocalRoot, path);
            if (File.Exists(path))
                return File.ReadAllBytes(path);
            return null;
        }

        protected byte[] LoadFiles(ref string path)
        {
            // The paths are tried in order, and the first existing file wins. Example: require
            // "main" tries framework/framework/main.lua, then framework/course/main.lua, then
            // main.lua.
            return LoadFramework("framework/framework/" + path + ".lua") ??
                   LoadFramework("framework/course/" + path + ".lua") ??
                   LoadFramework(path + ".lua");
        }

        #region IGateManager API
        /// <summary>
        /// 获取当前门区
        /// </summary>
        /// <returns></returns>
        public AppGate GetCurrent()
        {
            return _gate;
        }
        /// <summary>
        /// 退出门判断...
        /// </summary>
        /// <returns></returns>
        public async void LoadNull()
        {
            // This goes through the same queue as StartGate, so the current gate is exited before
            // the FreeNull gate enters.
            await StartGate<FreeNull>();
        }

        /// <summary>
        /// 过门前释放脚本，防止bug
        /// </summary>
        public void TryToRelease()
        {
            _actionReleaseEnv?.Invoke();
        }
        /// <summary>
        /// 绑定释放脚本的函数
        /// </summary>
        /// <param name="envAction"></param>
        public void BindLuaRelease(Action envAction)
        {
            // Only one release action is kept, so a later bind replaces the earlier one.
            _actionReleaseEnv = envAction;
        }
        /// <summary>
        /// This flag makes sure at most one TryStart loop drains the queue at a time.
        /// </summary>
        private volatile bool _isRunning;
        /// <summary>
        /// 构建一个门区
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T CreateGate<T>() where T : AppGate, new()
        {
            // The new() constraint is not used for construction; the gate is added as a component
            // on the App object.
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// 启动一个门区
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="gate"></param>
        /// <returns></returns>
        public async Task<T> StartGate<T>(T gate = null) where T : AppGate, new()
        {
            if (gate == null)
                gate = CreateGate<T>();
            _queue.Enqueue(gate);
            // The awaited task is already complete, so the method runs synchronously up to its
            // return.
            await Task.CompletedTask;
            async void TryStart()
            {
                // A call made while a switch is in progress returns at once, and its gate stays
                // queued.
                if (_isRunning) return;
                _isRunning = true;
                // Unity objects may only be touched on the main thread, so the loop moves there
                // before switching.
                await new WaitForMainThread();
                if (_queue.Count > 0)
                {
                    // Only one gate is switched per pass.
                    await ChangeGate(_queue.Dequeue());
                }

                _isRunning = false;
                // Example: A is entering when B is queued, so B's TryStart returns early. After A
                // finishes, the flag clears, B is still queued, and this call switches to it.
                if (_queue.Count > 0) TryStart();
            }

            TryStart();
            // The gate is returned before it has been entered.
            return gate;
        }
        /// <summary>
        /// 切换门
        /// </summary>
        /// <param name="gate"></param>
        /// <returns></returns>
        private async Task ChangeGate(AppGate gate)
        {
            if (_gate != null)
            {
                // The old gate's Exit is awaited before its token is cancelled and its component
                // is destroyed.
                await AppGate.Exit(_gate, _gate.TokenSource.Token);
                _gate.TokenSource.Cancel();
                Destroy(_gate);
            }

            //wait for endofframe;
            //强制GC
            async void RunGate(AppGate g)
            {
                // RunGate is async void, so ChangeGate, and with it the queue, does not wait for
                // the gate's Run to finish.
                await AppGate.Run(g, g.TokenSource.Token);
            }

            // Unity defers Destroy, so waiting for the frame end lets the old gate go before
            // unused assets are unloaded.
            await new WaitForEndOfFrame();
            UnloadResources();
            _gate = gate;
            // The new gate is entered before its Run starts.
            await AppGate.Enter(_gate, _gate.TokenSource.Token);
            RunGate(_gate);
        }

        private AppGate _gate;
        /// <summary>
        /// 开启一个简单的门（门逻辑在方法内）
        /// </summary>
        /// <param name="state"></param>
        /// <param name="enter"></param>
        /// <param name="exit"></param>
        /// <param name="tick"></param>
        public async void StartInvoke(object state, Action<object> enter, Action<object> exit, TickFunc tick)
        {
            var gate = CreateGate<InvokeGate>();
            gate.GateName = "lua_gate";

            gate.InvokeEnter = async token =>
            {
                Debug.Log("InvokeGate Enter");
                enter?.Invoke(state);
                if (tick != null)
                {
                    // The enter delegate polls tick once per frame and finishes only when tick
                    // returns true or the gate's token is cancelled.
                    while (!tick(state))
                    {
                        await new WaitForNextFrame();
                        // The null-conditional check treats a missing token as not cancelled.
                        if (token?.IsCancellationRequested == true) break;
                    }
                }
            };
            gate.InvokeExit = async token =>
            {
                Debug.Log("Invoke Gate Exit");
                exit?.Invoke(state);
                await Task.CompletedTask;
            };
            await StartGate(gate);
        }
        #endregion

        #region LorviVio
        /// <summary>
        /// 加载壁纸游戏
        /// </summary>
        /// <param name="gameID"></param>
        /// <param name="level"></param>
        /// <param name="call"></param>
        /// <param name="state"></param>
        public void LoadLorviVio(int gameID, int level, Action<string, object> call, Action<object> pressBack, Action<object> loadedBack, object state)
        {
            if (Loader == null)
            {
                // With no loader, the callback still fires, with an empty string.
                call?.Invoke("", state);
                return;
            }
            // Each wrapper adds the caller's state object to the loader's callback.
            Loader.Laod(gameID, level, (str) =>
             {
                 print($"Load:{gameID} - {level}");
                 call?.Invoke(str, state);
             }, () =>
             {
                 pressBack?.Invoke(state);
             }, () =>
             {
                 loadedBack?.Invoke(state);
             });
        }

        #endregion


        #region Tune

        public void SetQuality(int level)
        {
            // The level is an index into the project's quality levels.
            QualitySettings.SetQualityLevel(level);
            print($"Seting Quality {level}");
        }

        public void SetLandscape()
        {
            // Only landscape-left is allowed, so the screen cannot auto-rotate to any other
            // orientation.
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = false;
            print("SetLandscape");
        }

        public void SetPortrait()
        {
            // Both portrait orientations are allowed, and both landscape orientations are not.
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            print("SetPortrait");
        }

        /// <summary>
        /// 设置最大的FPS
        /// 为0时为默认
        /// </summary>
        /// <param name="frame"></param>
        public void SetFrameRate(int frame)
        {
            Application.targetFrameRate = frame;
            print($"TargetFrameRate  {frame}");
        }

        public virtual void UnloadResources()
        {
            // This runs on every gate change, from ChangeGate.
            Resources.UnloadUnusedAssets();
        }

        #endregion



        #region Render Feature
        /// <summary>
        /// 設定是否使用後處理
        /// </summary>
        /// <param name="active"></param>
        public void SetCameraPostProcessing(bool active)
        {
            // The camera is found by the object name "Camera", and if no such object exists
            // nothing changes.
            GameObject cameraObj = GameObject.Find("Camera");
            if (cameraObj != null)
            {
                var renderer = cameraObj.GetComponent<Camera>().GetUniversalAdditionalCameraData();
                renderer.renderPostProcessing = active;
            }
        }
        /// <summary>
        /// 設定相機使用的 Renderer Feature
        /// </summary>
        /// <param name="index"></param>
        public void SetCameraRenderer(int index)
        {
            // The renderer is set on the UI base canvas's world camera, and the index selects an
            // entry in the URP renderer list.
            var baseCanvas = XSingleton<UIManager>.S.BaseCanvas;
            var data = baseCanvas.worldCamera.GetUniversalAdditionalCameraData();
            data.SetRenderer(index);
        }
        #endregion

    }
}
