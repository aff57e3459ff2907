// Stand-in for the Unity engine: sound, effects and rendering, plain (they store or print, nothing more).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        /// <summary>
        /// Only logs the clip's name here, where Unity plays the sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("sound: " + clip?.name);
    }

    public class ParticleSystem : Component
    {
        public struct EmissionModule
        {
            public bool enabled { get; set; }
        }

        /// <summary>
        /// Returns an empty struct, so setting emission.enabled changes nothing here. In Unity it
        /// turns the system's emission on or off.
        /// </summary>
        public EmissionModule emission => default;
    }

    public static class Shader
    {
        static readonly Dictionary<string, int> s_Ids = new Dictionary<string, int>();
        static readonly Dictionary<int, float> s_Floats = new Dictionary<int, float>();

        public static int PropertyToID(string name) => s_Ids.TryGetValue(name, out var id) ? id : s_Ids[name] = s_Ids.Count + 1;
        public static void SetGlobalFloat(int nameID, float value) => s_Floats[nameID] = value;
        public static float GetGlobalFloat(int nameID) => s_Floats.TryGetValue(nameID, out var v) ? v : 0;
    }

    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public struct Keyframe
    {
        public float time, value;
        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    /// <summary>Straight lines between its keys.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys = new Keyframe[0];

        public float Evaluate(float time)
        {
            for (int i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                {
                    var a = keys[i - 1];
                    var t = Mathf.Clamp01((time - a.time) / (keys[i].time - a.time));
                    return a.value + (keys[i].value - a.value) * t;
                }
            return keys.Length == 0 ? 0 : keys[keys.Length - 1].value;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component { public float fillAmount = 1; }

    public class CanvasGroup : Component { public float alpha = 1; }

    [Serializable]
    public class RectOffset { public int left; }

    public class LayoutGroup : Component { public RectOffset padding = new RectOffset(); }

    public static class LayoutRebuilder
    {
        /// <summary>
        /// Does nothing here, where Unity recalculates the layout under the root at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    public class Canvas : Component
    {
        public static void ForceUpdateCanvases() { }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>Listeners added at run time are not serialized: a copy starts with none.</summary>
    [Serializable]
    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> m_Calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0) { foreach (var c in m_Calls.ToArray()) c(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1>
    {
        readonly List<UnityAction<T0, T1>> m_Calls = new List<UnityAction<T0, T1>>();
        public void AddListener(UnityAction<T0, T1> call) => m_Calls.Add(call);
        public void Invoke(T0 arg0, T1 arg1) { foreach (var c in m_Calls.ToArray()) c(arg0, arg1); }
    }
}
