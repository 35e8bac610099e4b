/*
 * Forms the shared bridge between Unity and a native host, with platform subclasses supplying the
 * transport and roots. SendRequest records a handler under its API name and request index, then
 * passes the Request as JSON to native code. Native replies arrive as Response JSON in
 * NativeCallUnity, and CompletedHandle dispatches them by API and index. Index -1 marks a
 * persistent registered handler. Non-negative indices come from NextId and are removed after their
 * first reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace IMonkeyCourseWare
{
    public abstract class BridgeAdapter : MonoBehaviour, IAPIAdapter
    {
        /// <summary>
        /// The outer key is the API name and the inner key is the request index.
        /// </summary>
        private readonly Dictionary<string, Dictionary<int, Handler>> _handlers = new Dictionary<string, Dictionary<int, Handler>>();

        private int _index;

        private readonly Queue<int> _oneShotIndices = new Queue<int>();
        public abstract string GetLocalRoot();

        public abstract string GetTORNEFENRoot();
        protected abstract void UnityCallNative(string request);
        protected abstract void UnityPrintLog(string condition, string stackTrace, LogType type);

        protected int NextId()
        {
            // The counter wraps to 0 at int.MaxValue, so the ids it hands out stay non-negative
            // and never collide with -1.
            if (_index == int.MaxValue) _index = 0;

            return _index++;
        }

        private class Handler
        {
            public string API { get; set; }

            public Request Request { get; set; }

            public CallBack Call { get; set; }

            public object State { get; set; }

            public bool AutoCompleted { get; set; }

            public override string ToString()
            {
                return $"[{Request.Index}]{API}";
            }
        }

        private bool AddHandler(Handler handler)
        {
            if (!_handlers.TryGetValue(handler.API, out var handlers))
            {
                handlers = new Dictionary<int, Handler>();
                _handlers.Add(handler.API, handlers);
            }

            // Registered handlers all use index -1, so a second registration for the same API
            // lands here and SendRequest throws.
            if (handlers.TryGetValue(handler.Request.Index, out var old))
            {
                Debug.LogError($"Existed of {old} ");
                return false;
            }

            handlers.Add(handler.Request.Index, handler);

            return true;
        }

        public void SendRequest(object state, string api, string request, CallBack callBack, bool regAPI)
        {
            Request r = new Request
            {
                Data = request,
                API = api,
                Index = regAPI ? -1 : NextId()
            };

            Handler handler = new Handler
            {
                Request = r,
                Call = callBack,
                API = api,
                State = state,
                AutoCompleted = !regAPI
            };
            print($" SendRequest:{api}->{request} ");
            // The handler is stored before native code is called, so a reply cannot arrive before
            // it is registered.
            if (AddHandler(handler))
                UnityCallNative(JsonUtility.ToJson(r));
            else
                throw new Exception("Send request error");
        }
        protected virtual void Awake()
        {
            // 添加日志回调监听
            Application.logMessageReceivedThreaded += UnityPrintLog;
        }
        public void RemoveRequest(string api)
        {
            if (!_handlers.TryGetValue(api, out var handler)) return;

            // This drops every handler of the API, both pending one-shot requests and the
            // registered handler.
            _handlers.Remove(api);
        }
        public void CompletedHandle(Response result)
        {
            if(_handlers.TryGetValue(result.API, out var handlers))
            {
                // A reply with index -1 is a broadcast: every handler of the API runs, and the
                // one-shot handlers are removed afterwards. Unlike the indexed path, a null Result
                // is passed through as is.
                if (result.Index == -1)
                {
                    _oneShotIndices.Clear();
                    // A copy is walked, so a callback may send a new request for the same API.
                    foreach (var item in new List<KeyValuePair<int, Handler>>(handlers))
                    {
                        item.Value.Call?.Invoke(item.Value.State, result.Result);
                        if (item.Value.AutoCompleted)
                            _oneShotIndices.Enqueue(item.Key);
                    }

                    // The one-shot handlers are removed once every handler has run.
                    while (_oneShotIndices.Count > 0)
                        handlers.Remove(_oneShotIndices.Dequeue());
                    return;
                }

                if (handlers.TryGetValue(result.Index, out var handler))
                {
                    // A one-shot handler is removed before its callback, so it is gone even if the
                    // callback throws.
                    if (handler.AutoCompleted)
                        handlers.Remove(result.Index);

                    handler.Call?.Invoke(handler.State, result.Result ?? "{}");
                    return;
                }
            }
            // This is reached when the API is unknown or no handler has the reply's index.
            Debug.LogError($"Notfound API:{result.API} of index:{result.Index}");
        }
        public void NativeCallUnity(string result)
        {
            Response r = JsonUtility.FromJson<Response>(result);
            Debug.Log("Response:" + result);
            CompletedHandle(r);
        }

        public void ClearAllRequest()
        {
            foreach (var item in _handlers)
            {
                Queue<int> pendingIndices = new Queue<int>();
                foreach (var key in item.Value.Keys)
                {
                    // Only one-shot indices are collected, so registered handlers (-1) survive.
                    // The keys are gathered first because a dictionary cannot be changed while it
                    // is being enumerated.
                    if (key >= 0)
                        pendingIndices.Enqueue(key);
                }

                while (pendingIndices.Count > 0)
                    item.Value.Remove(pendingIndices.Dequeue());
            }
        }
    }
}
