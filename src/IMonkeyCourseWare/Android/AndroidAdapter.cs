/*
 * Routes the bridge operations to Java methods on the current Android activity, which Awake looks
 * up once and caches. Every override calls through that cached object, so none of them works
 * before Awake has run.
 */
using UnityEngine;

namespace IMonkeyCourseWare.Android
{
    public class AndroidAdapter : BridgeAdapter
    {
        private AndroidJavaObject _activity;

        protected override void Awake()
        {
            base.Awake();
            var unityPlayer = new AndroidJavaClass("com.mimedor.imonkey.unity.UnityPlayerActivity");
            // Reads the activity from the static currentActivity field of the named Java class.
            _activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        }

        public override string GetLocalRoot()
        {
            return _activity.Call<string>("getLocalRoot");
        }

        protected override void UnityCallNative(string request)
        {
            _activity.Call("unityCallNative", request);
        }

        protected override void UnityPrintLog(string condition, string stackTrace, LogType type)
        {
            // Joins the parts with "--", so an error log becomes "Error--message--trace".
            string log = $"{type}--{condition}--{stackTrace}";
            _activity.Call("unityPrintLog", log);
        }

        public override string GetTORNEFENRoot()
        {
            return _activity.Call<string>("getTORNEFENRoot");
        }
    }
}
