using System;
using Com.Mimedor.Unity.Core;
using UnityEngine;

namespace IMonkeyCourseWare
{
    public class APIManager : XSingleton<APIManager>
    {
        private IAPIAdapter _adapter;

        /// <summary>
        /// True off-device (neither Android nor iOS), where EditorAdapter simulates the native host.
        /// </summary>
        public bool IsNoNative { get; set; }

        protected override void Awake()
        {
            base.Awake();
            IsNoNative = Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer;
            // The adapter is picked by platform: Android, iOS, or the C# simulation elsewhere.
            _adapter = Application.platform == RuntimePlatform.Android ? gameObject.AddComponent<Android.AndroidAdapter>() : Application.platform == RuntimePlatform.IPhonePlayer ? gameObject.AddComponent<iOS.IOSAdapter>() : (IAPIAdapter)gameObject.AddComponent<EditorAdapter>();
            if (IsNoNative) Debug.LogWarning("No native api call will use with C# simulate");
        }
        /// <summary>
        /// 使用这个调用 APIManager 内部 API
        /// </summary>
        /// <param name="state"></param>
        /// <param name="api"></param>
        /// <param name="request"></param>
        /// <param name="callBack"></param>
        /// <param name="regAPI"></param>
        public void SendRequest(object state, string api, string request, CallBack callBack = null, bool regAPI = false)
        {
            _adapter.SendRequest(state, api, request, callBack, regAPI);
        }

        public string LocalRoot => _adapter.GetLocalRoot();

        /// <summary>
        /// 本地化Cache路径
        /// </summary>
        public static string SLocalRoot => S.LocalRoot;

        public string TORNEFENRoot => _adapter.GetTORNEFENRoot();

        /// <summary>
        /// Add call back, must use RemoveApiHandle to remove
        /// </summary>
        /// <param name="api"></param>
        /// <param name="request"></param>
        /// <param name="handle"></param>
        /// <param name="state"></param>
        public void AddApiHandle(string api, string request, CallBack handle, object state)
        {
            // Only one persistent handler per API can exist; a second AddApiHandle for the same
            // API throws.
            SendRequest(state, api, request, handle, true);
        }

        /// <summary>
        /// Remove call back of the Api
        /// </summary>
        /// <param name="api"></param>
        public void RemoveApiHandle(string api)
        {
            // Drops every handler for the API, one-shot requests still waiting on it included.
            _adapter.RemoveRequest(api);
        }

        // 使用这个调用JAVA Response
        public void TryToResponse(string api, string data, int index = -1)
        {
            string json = JsonUtility.ToJson(new Response
            {
                API = api,
                Result = data,
                Index = index
            });
            Debug.Log($"Try to Call :{json}");
            _adapter.NativeCallUnity(json);
        }

        public void ClearAllRequest()
        {
            _adapter.ClearAllRequest();
        }
    }
}
