// Stand-in for the Unity engine, written for this project: an animator of named states with timed events.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// States come from the list field clips, one a state: name[:length][:event[@seconds]]...[:loop], e.g.
    /// Base_Layer.in:1:inEnd (sends inEnd at its end). '_' before the first '.' is a space; no '.' means
    /// "Base Layer". Length 1 s when missing or unknown; an event without @ is at the end and is sent to the
    /// object (no error without a receiver) once per pass, every cycle when looping. The first entry is the
    /// default state ("Base Layer.Default" when none), which disabling restores at time 0.
    /// normalizedTime = time in state / length, growing past 1.
    /// </summary>
    public class Animator : Behaviour
    {
        [SerializeField]
        List<string> clips = new List<string>();
        [SerializeField]
        float m_Speed = 1f;

        sealed class Clip
        {
            public string fullName;
            public string shortName;
            public float length = 1f;
            public bool loop;
            public readonly List<KeyValuePair<float, string>> events = new List<KeyValuePair<float, string>>();
        }

        List<Clip> m_clips;
        Clip m_state;
        double m_time;
        double m_processed;
        bool m_includeStart;
        int m_version;

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public void Play(string stateName)
        {
            Enter(FindClip(stateName), float.NegativeInfinity);
        }

        /// <summary>layer is ignored; normalizedTime (0 = start) sets where the state starts.</summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            Enter(FindClip(stateName), normalizedTime);
        }

        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            Clip clip = State();
            foreach (Clip c in Clips())
            {
                if (Hash(c.fullName) == stateNameHash || Hash(c.shortName) == stateNameHash)
                {
                    clip = c;
                    break;
                }
            }
            Enter(clip, normalizedTime);
        }

        /// <summary>Switches at once (no blend).</summary>
        public void CrossFade(string stateName, float transitionDuration)
        {
            Enter(FindClip(stateName), float.NegativeInfinity);
        }

        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
        {
            // Like the two-argument overload, this switches at once and ignores transitionDuration
            // and layer, while normalizedTime still sets where the state starts; Unity instead
            // blends over transitionDuration.
            Enter(FindClip(stateName), normalizedTime);
        }

        /// <summary>Advances the current state by deltaTime * speed, sending the events it passes.</summary>
        public void Update(float deltaTime)
        {
            Advance(deltaTime * m_Speed);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // layerIndex is ignored, so every layer index reports the one current state, whereas
            // Unity keeps a state per layer.
            Clip clip = State();
            AnimatorStateInfo info = new AnimatorStateInfo();
            info.m_fullName = clip.fullName;
            info.m_shortName = clip.shortName;
            info.m_normalizedTime = (float)(m_time / clip.length);
            return info;
        }

        internal static int Hash(string name)
        {
            unchecked
            {
                int hash = (int)2166136261;
                foreach (char ch in name)
                {
                    hash = (hash ^ ch) * 16777619;
                }
                return hash;
            }
        }

        internal override void EngineDisable()
        {
            m_state = null;
            m_time = 0;
        }

        internal override void EngineFrame()
        {
            Advance(Time.deltaTime * m_Speed);
        }

        // ---- states ----

        List<Clip> Clips()
        {
            if (m_clips == null)
            {
                m_clips = new List<Clip>();
                foreach (string spec in clips)
                {
                    m_clips.Add(Parse(spec));
                }
            }
            return m_clips;
        }

        Clip State()
        {
            if (m_state == null)
            {
                List<Clip> all = Clips();
                Enter(all.Count > 0 ? all[0] : FindClip("Default"), 0f);
            }
            return m_state;
        }

        Clip FindClip(string stateName)
        {
            string full = FullName(stateName);
            foreach (Clip c in Clips())
            {
                if (c.fullName == full || c.shortName == stateName)
                {
                    return c;
                }
            }
            // An unknown name becomes a new state with no events and the default one-second
            // length, and that state is entered; Unity instead warns that the state could not be
            // found.
            Clip unknown = new Clip();
            unknown.fullName = full;
            unknown.shortName = full.Substring(full.IndexOf('.') + 1);
            m_clips.Add(unknown);
            return unknown;
        }

        static string FullName(string name)
        {
            return name.IndexOf('.') < 0 ? "Base Layer." + name : name;
        }

        static Clip Parse(string spec)
        {
            string[] parts = spec.Trim().Split(':');
            Clip clip = new Clip();
            string name = parts[0];
            int dot = name.IndexOf('.');
            if (dot >= 0)
            {
                name = name.Substring(0, dot).Replace('_', ' ') + name.Substring(dot);
            }
            clip.fullName = FullName(name);
            clip.shortName = clip.fullName.Substring(clip.fullName.IndexOf('.') + 1);
            if (parts.Length > 1 && parts[1].Length > 0)
            {
                clip.length = Math.Max(0.001f, float.Parse(parts[1], CultureInfo.InvariantCulture));
            }
            for (int i = 2; i < parts.Length; ++i)
            {
                if (parts[i] == "loop")
                {
                    clip.loop = true;
                    continue;
                }
                string[] ev = parts[i].Split('@');
                float at = ev.Length > 1 ? float.Parse(ev[1], CultureInfo.InvariantCulture) : clip.length;
                clip.events.Add(new KeyValuePair<float, string>(at, ev[0]));
            }
            return clip;
        }

        /// <summary>A normalizedTime of -infinity keeps the time when the state is already playing, else starts at 0.</summary>
        void Enter(Clip clip, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime))
            {
                if (m_state == clip)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            m_state = clip;
            m_time = normalizedTime * clip.length;
            m_processed = m_time;
            m_includeStart = true;
            m_version++;
        }

        void Advance(double delta)
        {
            Clip clip = State();
            double from = m_processed;
            m_time += delta;
            double to = m_time;
            bool includeStart = m_includeStart;
            m_processed = to;
            m_includeStart = false;
            if (clip.events.Count == 0 || to < from)
            {
                return;
            }
            int version = m_version;
            int firstCycle = clip.loop ? (int)Math.Floor(from / clip.length) : 0;
            int lastCycle = clip.loop ? (int)Math.Floor(to / clip.length) : 0;
            for (int cycle = firstCycle; cycle <= lastCycle; ++cycle)
            {
                foreach (KeyValuePair<float, string> ev in clip.events.ToArray())
                {
                    double at = cycle * (double)clip.length + ev.Key;
                    bool passed = (includeStart ? at >= from : at > from) && at <= to + 1e-6;
                    if (!passed)
                    {
                        continue;
                    }
                    World.SendMessage(gameObject, ev.Value, null, false, false);
                    if (version != m_version || destroyed)
                    {
                        return;
                    }
                }
            }
        }
    }

    public struct AnimatorStateInfo
    {
        internal string m_fullName;
        internal string m_shortName;
        internal float m_normalizedTime;

        /// <summary>Matches the full path ("Base Layer.attack") or the short name ("attack").</summary>
        public bool IsName(string name)
        {
            return name == m_fullName || name == m_shortName;
        }

        public int fullPathHash
        {
            get { return Animator.Hash(m_fullName ?? string.Empty); }
        }

        public float normalizedTime
        {
            get { return m_normalizedTime; }
        }
    }
}
