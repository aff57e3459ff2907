// Stand-in for the Unity engine: objects, components, behaviours and transforms, plainly.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int s_NextId;
        internal readonly int id = ++s_NextId;
        internal bool destroyed;
        string m_Name;

        public virtual string name { get => m_Name; set => m_Name = value; }

        static bool IsNull(Object o) => (object)o == null || o.destroyed;
        public static implicit operator bool(Object o) => !IsNull(o);
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        public static T Instantiate<T>(T original) where T : Object => Engine.Clone(original, null, null);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Clone(original, parent, null);
        /// <summary>
        /// The rotation argument is dropped, and the stub's Transform has no rotation to take it;
        /// Unity's Instantiate gives the clone that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Engine.Clone(original, null, position);
        public static void Destroy(Object obj, float t = 0) => Engine.Destroy(obj, t);
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (var c in Engine.Components<T>()) return c;
            return null;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene = true;
        public bool activeSelf { get; private set; } = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            SetTransform(new Transform());
            Engine.objects.Add(this);
        }

        internal void SetTransform(Transform t)
        {
            if (transform != null)
            {
                t.SetParent(transform.parent);
                t.localPosition = transform.localPosition;
                foreach (var child in transform.children.ToArray()) child.SetParent(t);
                transform.SetParent(null);
                components.Remove(transform);
            }
            t.gameObject = this;
            components.Insert(0, t);
            transform = t;
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        /// <summary>Host side: what a scene file would hold. A Transform subtype replaces the transform.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            if (c is Transform t) SetTransform(t);
            else { c.gameObject = this; components.Add(c); }
            if (Engine.live && inScene && activeInHierarchy) Engine.Wake(this);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Walk(Transform t)
            {
                // Inactive objects are walked too; Unity's GetComponentsInChildren<T>() without
                // includeInactive leaves out components on inactive objects.
                foreach (var c in t.gameObject.components) if (c is T x) found.Add(x);
                foreach (var child in t.children) Walk(child);
            }
            Walk(transform);
            return found.ToArray();
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;

        public Vector3 position
        {
            // World position here is just local positions added up the parent chain; Unity also
            // applies each parent's rotation and scale.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>
        /// Always world up in this stub; Unity's transform.up turns with the object's rotation.
        /// </summary>
        public Vector3 up => Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += translation;

        /// <summary>Host side: keeps the world position, as the engine's SetParent does.</summary>
        public void SetParent(Transform newParent)
        {
            var world = position;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
            position = world;
        }
    }

    public class RectTransform : Transform { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class MonoBehaviour : Component
    {
        class Routine { public IEnumerator body; public float until; public bool stopped; }
        class Repeat { public MethodInfo method; public float next, rate; }
        readonly List<Routine> m_Routines = new List<Routine>();
        readonly List<Repeat> m_Repeats = new List<Repeat>();
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing here, where Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { body = routine };
            m_Routines.Add(r);
            Advance(r);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var r in m_Routines.ToArray()) if (r.body == routine) Stop(r);
        }

        public void StopAllCoroutines()
        {
            foreach (var r in m_Routines.ToArray()) Stop(r);
        }

        void Stop(Routine r)
        {
            r.stopped = true;
            m_Routines.Remove(r);
        }

        void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Engine.LogException(e); more = false; }
            if (!more) { Stop(r); return; }
            r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : Time.deltaTime);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            var m = Engine.FindMethod(GetType(), methodName, Type.EmptyTypes);
            m_Repeats.Add(new Repeat { method = m, next = Time.time + time, rate = repeatRate });
        }

        internal void Resume()
        {
            foreach (var r in m_Routines.ToArray())
                if (!r.stopped && Time.time + 0.0001f >= r.until) Advance(r);
            foreach (var r in m_Repeats.ToArray())
                if (Time.time + 0.0001f >= r.next)
                {
                    r.next += r.rate;
                    Engine.Call(this, r.method);
                }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
        public int order { get; set; }
    }
}
