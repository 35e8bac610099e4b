/*
 * Routes the bridge operations to native functions that DllImport("__Internal") resolves inside
 * the iOS app binary itself, not in a separate library. Logs use the same
 * "type--condition--stackTrace" layout as on Android.
 */
using System.Runtime.InteropServices;
using UnityEngine;

namespace IMonkeyCourseWare.iOS
{
    public class IOSAdapter : BridgeAdapter
    {
        /// <summary>
        /// Each extern declaration must match the name of an exported C function in the app's
        /// native code.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void unity_call_native(string request);

        [DllImport("__Internal")]
        public static extern void unity_print_log(string log);

        [DllImport("__Internal")]
        public static extern string get_local_root();

        public override string GetLocalRoot()
        {
            return get_local_root();
        }
        

        [DllImport("__Internal")]
        public static extern string get_tornefen_root(); 
        public override string GetTORNEFENRoot()
        {
            return get_tornefen_root();
        }

        protected override void UnityCallNative(string request)
        {
            unity_call_native(request);
        }

        protected override void UnityPrintLog(string condition, string stackTrace, LogType type)
        {
            unity_print_log($"{type}--{condition}--{stackTrace}");
        }
    }
}
