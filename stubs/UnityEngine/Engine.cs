// Stand-in for the Unity engine: the frame loop, scenes, cloning, messages, time, logging and saving.
// Engine's public members are the host's part: they stand for what the editor, scene files and the player do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static partial class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static bool live;
        internal static int frame;
        static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        static readonly List<(Object obj, float due)> s_Doomed = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();
        internal static string pendingScene;

        /// <summary>Registers code that builds a scene's objects, as a scene file would hold them.</summary>
        public static void RegisterScene(string name, Action build) => s_Scenes[name] = build;

        /// <summary>Unloads the scene's objects and builds the named scene; each object gets Awake, then OnEnable.</summary>
        public static void LoadScene(string name)
        {
            pendingScene = null;
            foreach (var go in objects.ToArray()) Mark(go);
            objects = new List<GameObject>();
            s_Doomed.Clear();
            Physics.Reset();
            live = false;
            s_Scenes[name]();
            live = true;
            foreach (var go in objects.ToArray())
                if (go.transform.parent == null && go.activeInHierarchy) Wake(go);
        }

        /// <summary>Takes a hierarchy out of the scene: an asset, to be instantiated.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in go.transform.GetComponentsInChildren<Transform>())
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        /// <summary>The active components of type T in the scene, in the order their objects were made.</summary>
        public static IEnumerable<T> Components<T>()
        {
            foreach (var go in objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components.ToArray())
                        if (c is T t) yield return t;
        }

        /// <summary>Runs one frame: a scene load asked for, Start, FixedUpdate, trigger messages, Update, coroutines and invokes, destroys.</summary>
        public static void Step()
        {
            if (pendingScene != null) LoadScene(pendingScene);
            var behaviours = new List<MonoBehaviour>(Components<MonoBehaviour>());
            foreach (var b in behaviours)
                if (!b.started && Alive(b)) { b.started = true; Call(b, "Start"); }
            // Exactly one FixedUpdate runs per frame here, before the physics step. Unity may run
            // none or several in a frame, depending on how long the frame took.
            foreach (var b in behaviours) if (b.started && Alive(b)) Call(b, "FixedUpdate");
            Physics.Step();
            foreach (var b in behaviours) if (b.started && Alive(b)) Call(b, "Update");
            foreach (var b in Components<MonoBehaviour>()) if (b.awoken) b.Resume();
            foreach (var d in s_Doomed.ToArray())
                if (d.due <= Time.time + 0.0001f) { s_Doomed.Remove(d); Mark(d.obj); }
            frame++;
        }

        static bool Alive(Component c) => !c.destroyed && c.gameObject.activeInHierarchy;

        internal static void Wake(GameObject go)
        {
            if (!live || !go.inScene) return;
            foreach (var b in go.transform.GetComponentsInChildren<MonoBehaviour>())
            {
                if (!Alive(b)) continue;
                if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                Call(b, "OnEnable");
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj) s_Doomed.Add((obj, Time.time + t));
        }

        static void Mark(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) Mark(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                go.transform.SetParent(null);
                objects.Remove(go);
            }
            else if (obj is Component c) c.gameObject.components.Remove(c);
        }

        internal static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            if (s_Methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; m == null && t != null; t = t.BaseType)
                m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args, null);
            return s_Methods[(type, name)] = m;
        }

        internal static void Call(MonoBehaviour b, string message, Collider other = null)
        {
            var m = FindMethod(b.GetType(), message, other == null ? Type.EmptyTypes : new[] { typeof(Collider) });
            if (m != null) Call(b, m, other);
        }

        internal static void Call(MonoBehaviour b, MethodInfo m, params object[] args)
        {
            try { m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e) => Debug.LogError(e);

        internal static void Send(GameObject go, string message, Collider other)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed) Call(b, message, other);
        }

        internal static T Clone<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var src = original as GameObject ?? (original as Component)?.gameObject;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(src, map);
            root.name = src.name + "(Clone)";
            if (parent != null)
            {
                root.transform.SetParent(parent);
                root.transform.localPosition = src.transform.localPosition;
            }
            else root.transform.position = position ?? src.transform.position;
            foreach (var pair in map)
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map);
            if (root.activeInHierarchy) Wake(root);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name) { layer = src.layer, tag = src.tag };
            go.SetActive(src.activeSelf);
            if (src.transform.GetType() != typeof(Transform))
                go.SetTransform((Transform)Activator.CreateInstance(src.transform.GetType()));
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (var c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in src.transform.children)
            {
                var copy = CloneTree(child.gameObject, map);
                copy.transform.SetParent(go.transform);
                copy.transform.localPosition = child.localPosition;
            }
            return go;
        }

        // What the engine serializes: public or [SerializeField] fields of serializable types.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (var t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && Serializable(f.FieldType))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serializable(Type t) =>
            t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || t.IsArray && Serializable(t.GetElementType())
            || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0])
            || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var copy) ? copy : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList l:
                    var list = (IList)Activator.CreateInstance(l.GetType());
                    foreach (var item in l) list.Add(CopyValue(item, map));
                    return list;
            }
            if (value is string || value.GetType().IsValueType) return value;
            var copied = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, copied, map);
            return copied;
        }
    }

    public static class Time
    {
        public static float time => (float)(Engine.frame * 0.02);
        /// <summary>
        /// Here deltaTime is fixed at 0.02 and time is frame × 0.02. In Unity, deltaTime is the
        /// measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        static void Write(object message) => Console.WriteLine($"[{Time.time,7:F2}] {message}");
        public static void Log(object message) => Write(message);
        /// <summary>
        /// Warnings and errors print exactly as plain logs here, with only a time stamp. Unity
        /// marks each message with its severity.
        /// </summary>
        public static void LogWarning(object message) => Write(message);
        public static void LogError(object message) => Write(message);
    }

    public static class Random
    {
        /// <summary>
        /// Seeded with 1 at startup, so every run draws the same sequence. Unity seeds its
        /// generator differently on each start.
        /// </summary>
        static System.Random s_Generator = new System.Random(1);
        public static void InitState(int seed) => s_Generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive <= minInclusive ? minInclusive : s_Generator.Next(minInclusive, maxExclusive);
    }

    /// <summary>Keeps its values in a file in the working folder, so progress survives a restart.</summary>
    public static class PlayerPrefs
    {
        const string k_File = "PlayerPrefs.json";
        static Dictionary<string, string> s_Values;
        static Dictionary<string, string> Values => s_Values ??= File.Exists(k_File)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(k_File))
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        /// <summary>
        /// The file is rewritten on every SetString and DeleteAll. Unity writes preferences to disk
        /// only on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetString(string key, string value) { Values[key] = value; Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        static void Save() => File.WriteAllText(k_File, JsonSerializer.Serialize(Values));
    }

    /// <summary>Public fields of [Serializable] classes; engine objects by instanceID, as the engine writes them.</summary>
    public static class JsonUtility
    {
        static readonly Dictionary<int, Object> s_Written = new Dictionary<int, Object>();
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
            Converters = { new ObjectReference() },
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        if (info.Kind != JsonTypeInfoKind.Object) return;
                        for (int i = info.Properties.Count - 1; i >= 0; i--)
                            if (info.Properties[i].AttributeProvider is PropertyInfo || info.Properties[i].PropertyType.IsGenericType
                                && info.Properties[i].PropertyType.GetGenericTypeDefinition() == typeof(Dictionary<,>))
                                info.Properties.RemoveAt(i);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), s_Options);
        public static T FromJson<T>(string json) => string.IsNullOrEmpty(json) ? default : JsonSerializer.Deserialize<T>(json, s_Options);

        class ObjectReference : JsonConverterFactory
        {
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t);
            public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) =>
                (JsonConverter)Activator.CreateInstance(typeof(Reference<>).MakeGenericType(t));
        }

        class Reference<T> : JsonConverter<T> where T : Object
        {
            public override T Read(ref Utf8JsonReader reader, Type t, JsonSerializerOptions o)
            {
                var id = JsonDocument.ParseValue(ref reader).RootElement.GetProperty("instanceID").GetInt32();
                return s_Written.TryGetValue(id, out var obj) ? obj as T : null;
            }

            public override void Write(Utf8JsonWriter writer, T value, JsonSerializerOptions o)
            {
                if (value != null) s_Written[value.id] = value;
                writer.WriteStartObject();
                writer.WriteNumber("instanceID", value != null ? value.id : 0);
                writer.WriteEndObject();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
        /// <summary>
        /// Returns nothing here, where Unity returns an AsyncOperation. Both calls only record the
        /// scene, which the next Step loads.
        /// </summary>
        public static void LoadSceneAsync(string sceneName) => Engine.pendingScene = sceneName;
    }
}
