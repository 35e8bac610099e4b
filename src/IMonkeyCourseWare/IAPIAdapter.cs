using System;

namespace IMonkeyCourseWare
{
    /// <summary>
    /// The state passed with a request comes back unchanged alongside the result string.
    /// </summary>
    public delegate void CallBack(object state, String result);
    
     public interface IAPIAdapter
    {
        /// <summary>
        /// With regAPI the callback is registered for the API (index -1) and stays until
        /// RemoveRequest; without it the request is one-shot.
        /// </summary>
        void SendRequest(object state, string api, string request, CallBack callBack, bool regAPI);

        void RemoveRequest(string api);
        String GetLocalRoot();
        String GetTORNEFENRoot();


        /// <summary>
        /// The entry point for the host app's replies into Unity.
        /// </summary>
        void NativeCallUnity(String response);
        void ClearAllRequest();
    }
}
