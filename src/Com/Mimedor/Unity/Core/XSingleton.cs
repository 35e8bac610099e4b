/*
 * Per-type singleton base for ComponentAsync components. Singleton finds an existing T or creates
 * a GameObject that carries one, while TryGet and G only report the current instance and never
 * create it. Awake records the instance and keeps it across scene loads, and Reset destroys it so
 * the next Singleton access makes a new one.
 */
using UnityEngine;

namespace Com.Mimedor.Unity.Core
{
    /// <summary>
    /// 单列模式的辅助类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class XSingleton<T> : ComponentAsync where T : ComponentAsync , new()
    {
        protected static T _instance;

        public static T Singleton
        {
            get
            {
                // Unity's Object truth test is also false for destroyed objects, so a destroyed
                // instance is replaced here.
                if (!_instance)
                {
                    _instance = FindObjectOfType(typeof(T)) as T;

                    if (!_instance)
                    {
                        _instance = new GameObject(typeof(T).ToString()).AddComponent<T>();
                    }
                }

                return _instance;
            }
        }

        public static void Reset()
        {
            if (_instance)
            {
                Destroy(_instance.gameObject);
                _instance = default;
            }
        }

        /// <summary>
        /// 保留之前的T单列的属性 与 <see cref="XSingleton{T}.Singleton"/>保持一致
        /// </summary>
        public static T S => Singleton;

        /// <summary>
        /// 重载此方法需要调用base.Awake
        /// </summary>
        protected virtual void Awake()
        {
            // A second instance only logs an error and still replaces the stored reference below.
            if (_instance)
            {
                Debug.LogError(string.Format("Had create {0}", _instance));
            }

            _instance = this as T;
            DontDestroyOnLoad(gameObject);
        }

        public static (bool, T) TryGet()
        {
            if (_instance)
            {
                return (true, _instance);
            }
            else
            {
                return (false, default);
            }
        }

        public static T G()
        {
            if (_instance)
            {
                return _instance;
            }
            return default;
        }
    }
}
