// Stand-in for the Unity engine, written for this project: the host's entry into the engine (not a Unity API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>What the engine player does and the host must now drive: a world reset, scene builders and frames.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>A new world: every object goes without callbacks; all state is cleared.</summary>
        public static void Reset()
        {
            World.Reset();
            Log.Clear();
            HasQuit = false;
        }

        public static void RegisterScene(string name, Action build)
        {
            World.scenes[name] = build;
        }

        /// <summary>One frame: time, Start and Update (then animators and LateUpdate), coroutines,
        /// physics triggers, end-of-frame coroutines, destruction, then a requested level load.</summary>
        public static void Step()
        {
            World.Step();
        }

        /// <summary>Steps frames for that many seconds of unscaled game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 1e-3);
            for (int i = 0; i < frames; ++i)
            {
                Step();
            }
        }

        /// <summary>Root objects of the world, in creation order (an object that becomes a root again goes last).</summary>
        public static List<GameObject> Roots
        {
            get { return World.roots; }
        }

        /// <summary>Every Debug.Log line (LogError lines start "Error: ").</summary>
        public static List<string> Log { get; } = new List<string>();

        public static bool HasQuit { get; internal set; }
    }
}
