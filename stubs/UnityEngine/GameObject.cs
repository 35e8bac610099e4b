// Stand-in for UnityEngine.GameObject: components, activation (OnEnable/OnDisable), hierarchy lookups.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public partial class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;
        internal bool _dontDestroy;
        /// <summary>True for a prefab asset or its parts: never in the scene, no lifecycle.</summary>
        internal bool _isAsset;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            _isAsset = asset;
            _transform = new Transform();
            Attach(_transform);
            if (!asset) Engine.AddRoot(this);
        }

        public GameObject gameObject => this;
        public Transform transform => _transform;
        public int layer { get; set; }
        /// <summary>
        /// Any string is accepted as a tag in this stub, unlike Unity, whose tag setter throws for
        /// a tag that is not defined in the project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy
        {
            get
            {
                for (var t = _transform; t != null; t = t._parent)
                    if (!t.gameObject._activeSelf) return false;
                return !_destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value) return;
            bool was = activeInHierarchy;
            _activeSelf = value;
            bool now = activeInHierarchy;
            if (was != now) Engine.PropagateActive(this, now);
        }

        void Attach(Component c)
        {
            c._gameObject = this;
            _components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (req.m_Type0 != null && GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
            if (type == typeof(Transform)) return _transform;
            if (type == typeof(RectTransform) && !(_transform is RectTransform)) return BecomeRect();
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (!_isAsset) Engine.Awaken(c);
            return c;
        }

        internal RectTransform BecomeRect()
        {
            var old = _transform;
            var rt = new RectTransform();
            rt.CopyFrom(old);
            int i = _components.IndexOf(old);
            rt._gameObject = this;
            _components[i] = rt;
            _transform = rt;
            old._destroyed = true;
            return rt;
        }

        /// <summary>Adds a component without Awake (used while building prefabs and clones).</summary>
        internal Component AddRaw(Component c)
        {
            if (c is Transform) throw new InvalidOperationException();
            Attach(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => _components.FirstOrDefault(c => c && type.IsInstanceOfType(c));
        public T[] GetComponents<T>() => _components.Where(c => c && c is T).Cast<T>().ToArray();
        public T GetComponentInChildren<T>(bool includeInactive = false) => _transform.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _transform.GetComponentsInChildren<T>(includeInactive);

        /// <summary>Finds an active scene object by name, or by a path such as "Canvas/Panel".</summary>
        public static GameObject Find(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var root in Engine.SceneRoots())
                    if (root.name == parts[0] && root.activeInHierarchy)
                    {
                        var t = root.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return Engine.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        /// <summary>
        /// A method name that no component has is skipped silently in this stub, unlike Unity,
        /// whose default SendMessage logs an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in _components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = null;
                for (var t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                         .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= 1);
                if (m == null) continue;
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal override void DestroySelf()
        {
            if (_destroyed) return;
            foreach (var child in _transform._children.ToArray()) child.gameObject.DestroySelf();
            bool active = activeInHierarchy;
            foreach (var c in _components.ToArray())
                if (c is MonoBehaviour mb) Engine.Teardown(mb, active);
            foreach (var c in _components) c._destroyed = true;
            _transform._parent?._children.Remove(_transform);
            Engine.RemoveRoot(this);
            _destroyed = true;
        }
    }
}
