// Stand-in for the Unity engine: keys, mouse and touch, fed by the host a frame at a time.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Space = 32, S = 115, UpArrow = 273, RightArrow = 275, LeftArrow = 276 }

    public enum TouchPhase { Began, Moved, Stationary, Ended }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public static class Input
    {
        internal static readonly List<(KeyCode key, int from, int to)> keys = new List<(KeyCode, int, int)>();
        internal static readonly List<(int button, int frame)> clicks = new List<(int, int)>();
        internal static (float dx, float dy, int from, int to) touch = (0, 0, -1, -1);

        public static bool GetKey(KeyCode key) => keys.Exists(k => k.key == key && k.from <= Engine.frame && Engine.frame < k.to);
        public static bool GetKeyDown(KeyCode key) => keys.Exists(k => k.key == key && k.from == Engine.frame);
        public static bool GetMouseButtonDown(int button) => clicks.Contains((button, Engine.frame));
        public static int touchCount => touch.from <= Engine.frame && Engine.frame <= touch.to ? 1 : 0;

        /// <summary>A finger that begins at the screen's centre, moves by (dx, dy) the next frame, stays, and lifts.</summary>
        public static Touch GetTouch(int index)
        {
            int k = Engine.frame - touch.from;
            var centre = new Vector2(Screen.width / 2f, Screen.height / 2f);
            return new Touch
            {
                position = k == 0 ? centre : new Vector2(centre.x + touch.dx, centre.y + touch.dy),
                phase = k == 0 ? TouchPhase.Began : Engine.frame == touch.to ? TouchPhase.Ended : k == 1 ? TouchPhase.Moved : TouchPhase.Stationary,
            };
        }
    }

    public static partial class Engine
    {
        static int Frames(float seconds) => (int)Math.Round(seconds / Time.deltaTime);

        /// <summary>Host side: the key goes down on the next frame and stays held for the given seconds (one frame at least).</summary>
        public static void PressKey(KeyCode key, float seconds = 0)
        {
            Input.keys.RemoveAll(k => k.to <= frame);
            Input.keys.Add((key, frame, frame + Math.Max(1, Frames(seconds))));
        }

        public static void ClickMouse(int button) => Input.clicks.Add((button, frame));

        /// <summary>Host side: a swipe of (dx, dy) pixels, held for the given seconds (three frames at least).</summary>
        public static void Touch(float dx, float dy, float seconds = 0) => Input.touch = (dx, dy, frame, frame + Math.Max(2, Frames(seconds) - 1));
    }
}
