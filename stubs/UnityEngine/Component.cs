// Stand-in for the Unity engine, written for this project: Component, Behaviour and MonoBehaviour.
using System.Collections;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;
        internal bool engineAwoken;
        /// <summary>OnEnable has run and OnDisable has not since: enabled and active in the world.</summary>
        internal bool engineEnabled;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        internal override string GetName()
        {
            return m_gameObject == null ? base.GetName() : m_gameObject.name;
        }

        internal override void SetName(string value)
        {
            if (m_gameObject == null)
            {
                base.SetName(value);
            }
            else
            {
                m_gameObject.name = value;
            }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return m_gameObject.GetComponentInChildren<T>(includeInactive);
        }

        // Hooks of the life cycle; MonoBehaviour calls the script's methods, engine components do their own work.
        internal virtual bool IsEnabledFlag()
        {
            return true;
        }

        internal virtual void EngineAwake()
        {
        }

        internal virtual void EngineEnable()
        {
        }

        internal virtual void EngineDisable()
        {
        }

        internal virtual void EngineDestroy()
        {
        }

        /// <summary>Per-frame work of an engine component (not MonoBehaviour), after the Updates.</summary>
        internal virtual void EngineFrame()
        {
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        /// <summary>Turning it on or off calls OnEnable or OnDisable when the object is active in the world.</summary>
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value)
                {
                    return;
                }
                m_Enabled = value;
                if (m_gameObject != null && m_gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        World.Activate(this);
                    }
                    else
                    {
                        World.Deactivate(this);
                    }
                }
            }
        }

        internal override bool IsEnabledFlag()
        {
            return m_Enabled;
        }
    }

    /// <summary>A script: its life-cycle methods are found by name, public or not (World.Life).</summary>
    public class MonoBehaviour : Behaviour
    {
        internal bool engineStarted;

        internal override void EngineAwake()
        {
            World.Call(this, World.Life(GetType()).awake, null);
        }

        internal override void EngineEnable()
        {
            World.Call(this, World.Life(GetType()).onEnable, null);
        }

        internal override void EngineDisable()
        {
            World.Call(this, World.Life(GetType()).onDisable, null);
        }

        internal override void EngineDestroy()
        {
            World.Call(this, World.Life(GetType()).onDestroy, null);
        }

        /// <summary>Runs the routine at once up to its first yield; it stops when the object is deactivated or destroyed.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return World.StartCoroutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            if (routine != null)
            {
                World.StopCoroutines(this, routine);
            }
        }

        /// <summary>Nothing calls it; it stands so that Window.Invoke compiles.</summary>
        public void Invoke(string methodName, float time)
        {
        }
    }
}
