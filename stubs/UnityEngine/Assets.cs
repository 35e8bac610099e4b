// Stand-in for Unity's assets: ScriptableObject, TextAsset, art placeholders, Resources over Assets/Resources,
// AssetBundle over a folder, the prefab file reader and Instantiate's deep copy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine
{
    public partial class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            Engine.Send(so, "Awake");
            Engine.Send(so, "OnEnable");
            return so;
        }
    }

    public partial class TextAsset : Object
    {
        readonly byte[] _bytes;
        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { _bytes = bytes; }
        public string text => Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF');
        public override string ToString() => text;
    }

    /// <summary>Art is a blank placeholder named after the asset.</summary>
    public partial class Texture : Object
    {
        public virtual int width { get; set; } = 2;
        public virtual int height { get; set; } = 2;
    }
    public partial class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public partial class Sprite : Object
    {
        public Texture2D texture { get; internal set; } = new Texture2D();
        public Rect rect => new Rect(0, 0, texture.width, texture.height);
    }
    public partial class Font : Object { }
    public partial class Shader : Object { public static Shader Find(string name) => new Shader { name = name }; }
    public partial class Material : Object
    {
        public Shader shader { get; set; } = new Shader();
        public Material() { }
    }

    public static partial class Resources
    {
        static readonly Dictionary<(string, Type), Object> _cache = new Dictionary<(string, Type), Object>();

        internal static string Root => Path.Combine(Engine.ProjectRoot, "Assets", "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            lock (_cache)
            {
                if (_cache.TryGetValue((path, type), out var o) && o) return o;
                o = AssetFiles.Load(Root, path, type);
                if (o) _cache[(path, type)] = o;
                return o;
            }
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // This stub only forgets the cached results, so the next Load reads the file again and
            // gives a new object. The operation it returns is already done.
            lock (_cache) _cache.Clear();
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }

    public partial class AssetBundle : Object
    {
        readonly string _dir;
        readonly Dictionary<(string, Type), Object> _assets = new Dictionary<(string, Type), Object>();

        AssetBundle(string dir) { _dir = dir; name = Path.GetFileName(dir); }

        /// <summary>A bundle here is a folder; its assets are the files in it.</summary>
        public static AssetBundle LoadFromFile(string path)
        {
            if (!Directory.Exists(path)) { Debug.LogError($"Unable to open archive file: {path}"); return null; }
            return new AssetBundle(path);
        }

        public T LoadAsset<T>(string name) where T : Object => (T)LoadAsset(name, typeof(T));
        public Object LoadAsset(string name, Type type)
        {
            if (_assets.TryGetValue((name, type), out var o) && o) return o;
            o = AssetFiles.Load(_dir, name, type);
            if (o) _assets[(name, type)] = o;
            return o;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects) foreach (var o in _assets.Values) if (o) o._destroyed = true;
            _assets.Clear();
            _destroyed = true;
        }
    }

    /// <summary>Reads an asset file by the type asked for: text, .asset (JSON), .prefab (JSON); art is a placeholder.</summary>
    internal static class AssetFiles
    {
        static readonly string[] TextExt = { ".json", ".txt", ".bytes", ".csv", ".xml", ".lua" };

        static string FindFile(string dir, string path, params string[] exts)
        {
            var full = Path.Combine(dir, path);
            // A path that already names an existing file, extension included, is accepted as it
            // is. Unity's Resources.Load expects the path without its extension.
            if (Path.HasExtension(path) && File.Exists(full)) return full;
            foreach (var ext in exts)
                if (File.Exists(full + ext)) return full + ext;
            return null;
        }

        internal static Object Load(string dir, string path, Type type)
        {
            string file;
            if (typeof(TextAsset).IsAssignableFrom(type) || type == typeof(Object) && (file = FindFile(dir, path, ".prefab")) == null)
            {
                file = FindFile(dir, path, TextExt);
                return file == null ? null : new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                file = FindFile(dir, path, ".asset");
                if (file == null) return null;
                var so = (ScriptableObject)Activator.CreateInstance(type, true);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(file), so);
                so.name = Path.GetFileNameWithoutExtension(file);
                Engine.Send(so, "Awake");
                Engine.Send(so, "OnEnable");
                return so;
            }
            if (type == typeof(GameObject) || type == typeof(Object) || typeof(Component).IsAssignableFrom(type))
            {
                file = FindFile(dir, path, ".prefab");
                if (file == null) return null;
                var go = Prefabs.Read(File.ReadAllText(file), Path.GetFileNameWithoutExtension(file));
                return type == typeof(GameObject) || type == typeof(Object) ? go : go.GetComponent(type);
            }
            return Art(type, Path.GetFileNameWithoutExtension(path));
        }

        internal static Object Art(Type type, string name)
        {
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var o = (Object)Activator.CreateInstance(type);
            o.name = name;
            if (o is Sprite s) s.texture.name = name;
            return o;
        }
    }

    /// <summary>The prefab format: {"name","active","components":[{"type":...,field:value}],"children":[...]}.</summary>
    internal static class Prefabs
    {
        internal static GameObject Read(string json, string name)
        {
            using var doc = JsonDocument.Parse(json);
            var fixups = new List<Action>();
            var root = Build(doc.RootElement, null, fixups, name);
            foreach (var f in fixups) f();
            return root;
        }

        static GameObject Build(JsonElement e, GameObject parent, List<Action> fixups, string name = null)
        {
            var go = new GameObject(e.TryGetProperty("name", out var n) ? n.GetString() : name ?? "GameObject", true);
            var root = parent == null ? go : parent.transform.root.gameObject;
            if (parent != null) go.transform.SetParent(parent.transform, false);
            if (e.TryGetProperty("active", out var a)) go._activeSelf = a.GetBoolean();
            if (e.TryGetProperty("components", out var comps))
                foreach (var c in comps.EnumerateArray())
                {
                    var typeName = c.GetProperty("type").GetString();
                    var type = FindType(typeName) ?? throw new InvalidOperationException($"Prefab {root.name}: no component type {typeName}");
                    var comp = type == typeof(Transform) ? go.transform : type == typeof(RectTransform) ? (go.transform as RectTransform ?? go.BecomeRect()) : go.GetComponent(type) is Component had && type.IsDefined(typeof(DisallowMultipleComponent), true) ? had : go.AddComponent(type);
                    var el = c.Clone();
                    fixups.Add(() => Serial.Fill(comp, el, (path, t) => Reference(root, path, t)));
                }
            if (e.TryGetProperty("children", out var children))
                foreach (var ch in children.EnumerateArray()) Build(ch, go, fixups);
            return go;
        }

        static object Reference(GameObject root, string path, Type t)
        {
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                var tr = path.Length == 0 ? root.transform : root.transform.Find(path);
                if (tr == null) throw new InvalidOperationException($"Prefab {root.name}: no object at '{path}'");
                return t == typeof(GameObject) ? tr.gameObject : (object)tr.gameObject.GetComponent(t);
            }
            return AssetFiles.Art(t, path);
        }

        static readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();

        internal static Type FindType(string name)
        {
            lock (_types)
            {
                if (_types.TryGetValue(name, out var t)) return t;
                t = Engine.ScriptAssemblies().Append(typeof(Prefabs).Assembly)
                    .SelectMany(a => { try { return a.GetTypes(); } catch { return Type.EmptyTypes; } })
                    .Where(x => typeof(Component).IsAssignableFrom(x) && (x.FullName == name || x.Name == name))
                    .OrderBy(x => x.FullName == name ? 0 : 1).FirstOrDefault();
                return _types[name] = t;
            }
        }
    }

    /// <summary>Instantiate: copies a hierarchy (or a component's hierarchy, or another object) and points references
    /// inside it at the copies; the copies then wake as new scene objects.</summary>
    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldStays, Vector3? position, Quaternion? rotation)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject so)
            {
                var copy = (ScriptableObject)Activator.CreateInstance(so.GetType(), true);
                Serial.CopyFields(so, copy, o => o);
                copy.name = so.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            // Any other object is copied here with MemberwiseClone, a shallow copy that keeps the
            // original's name. Unity's Instantiate adds "(Clone)" to the name.
            if (srcGo == null) { var m = (Object)typeof(object).GetMethod("MemberwiseClone", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(original, null); return m; }

            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var clone = CopyTree(srcGo, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component c && !(c is Transform))
                    Serial.CopyFields(c, pair.Value, o => o != null && map.TryGetValue(o, out var to) ? to : o);
            clone.name = srcGo.name + "(Clone)";
            if (parent != null) clone.transform.SetParent(parent, worldStays);
            if (position.HasValue) clone.transform.position = position.Value;
            if (rotation.HasValue) clone.transform.rotation = rotation.Value;
            Engine.Adopt(clone);
            return original is GameObject ? clone : map[original];
        }

        static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, true) { layer = src.layer, tag = src.tag };
            go._activeSelf = src._activeSelf;
            if (src.transform is RectTransform srt)
            {
                var rt = go.BecomeRect();
                rt.anchorMin = srt.anchorMin; rt.anchorMax = srt.anchorMax; rt.pivot = srt.pivot;
                rt.sizeDelta = srt.sizeDelta; rt.anchoredPosition3D = srt.anchoredPosition3D;
            }
            else go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go; map[src.transform] = go.transform;
            foreach (var c in src._components)
            {
                if (c is Transform || !c) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)copy).SetEnabledRaw(b.enabled);
                go.AddRaw(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform)
            {
                var cc = CopyTree(child.gameObject, map);
                cc.transform._parent = go.transform;
                go.transform._children.Add(cc.transform);
            }
            return go;
        }
    }
}
