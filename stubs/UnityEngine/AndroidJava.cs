// Stand-in for UnityEngine.AndroidJavaClass/AndroidJavaObject: Java objects of the device, played by whoever plays the
// device (a test or a host): it sets each class's static fields and what each object answers to a method, and reads the
// calls each object received.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        static readonly Dictionary<(string, string), object> _statics = new Dictionary<(string, string), object>();
        readonly Dictionary<string, Func<object[], object>> _answers = new Dictionary<string, Func<object[], object>>();

        public AndroidJavaObject(string className, params object[] args) { ClassName = className; }

        public string ClassName { get; }

        /// <summary>The calls this object received, in order (the device side reads them).</summary>
        public List<(string method, object[] args)> Calls { get; } = new List<(string, object[])>();

        /// <summary>The device side: what this object answers (or does) when the method is called.</summary>
        public void Answer(string method, Func<object[], object> answer) => _answers[method] = answer;

        public T Call<T>(string methodName, params object[] args) => (T)Invoke(methodName, args);

        public void Call(string methodName, params object[] args) => Invoke(methodName, args);

        object Invoke(string method, object[] args)
        {
            Calls.Add((method, args));
            if (!_answers.TryGetValue(method, out var answer)) throw new Exception($"java.lang.NoSuchMethodError: no method {method} in {ClassName}");
            return answer(args);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (!_statics.TryGetValue((ClassName, fieldName), out var v)) throw new Exception($"java.lang.NoSuchFieldError: no static field {fieldName} in {ClassName}");
            return (T)v;
        }

        public void SetStatic<T>(string fieldName, T val) => _statics[(ClassName, fieldName)] = val;

        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
