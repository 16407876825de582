// Stand-in for the Unity engine, written for this project: an object of the world with its components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        readonly Transform m_transform;
        internal bool m_active = true;
        /// <summary>False for prefabs (views) and for copies being built: no life cycle, never found.</summary>
        internal bool inWorld;
        internal bool dontDestroyOnLoad;
        string m_tag = "Untagged";

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inWorld)
        {
            this.name = name;
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            components.Add(m_transform);
            this.inWorld = inWorld;
            if (inWorld)
            {
                World.roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_tag; }
            // Any string is accepted here, while Unity throws when the tag has not been defined in
            // the project.
            set { m_tag = value; }
        }

        /// <summary>
        /// Any int is stored, with no check of Unity's 0 to 31 layer range.
        /// </summary>
        public int layer { get; set; }

        public bool CompareTag(string tag)
        {
            return m_tag == tag;
        }

        public bool activeSelf
        {
            get { return m_active; }
        }

        public bool activeInHierarchy
        {
            get { return inWorld && !destroyed && ActiveChain(); }
        }

        /// <summary>This object and all its parents are active themselves (in the world or not).</summary>
        internal bool ActiveChain()
        {
            for (Transform t = m_transform; t != null; t = t.m_parent)
            {
                if (!t.m_gameObject.m_active)
                {
                    return false;
                }
            }
            return true;
        }

        public void SetActive(bool value)
        {
            if (m_active == value || destroyed)
            {
                return;
            }
            bool was = activeInHierarchy;
            m_active = value;
            bool now = activeInHierarchy;
            if (was != now)
            {
                World.PropagateActive(this, now);
            }
        }

        /// <summary>This object and its descendants, parents first.</summary>
        internal void CollectTree(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in m_transform.m_children.ToArray())
            {
                child.m_gameObject.CollectTree(into);
            }
        }

        // ---- components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (destroyed)
            {
                return null;
            }
            if (componentType == typeof(Transform))
            {
                return m_transform;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_gameObject = this;
            components.Add(c);
            if (inWorld)
            {
                World.AddComponent(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    found.Add((T)(object)c);
                }
            }
            return found.ToArray();
        }

        /// <summary>Components of this object and its descendants, parents first; inactive objects only if asked.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            if (includeInactive || ActiveChain())
            {
                CollectComponents(found, includeInactive);
            }
            return found.ToArray();
        }

        void CollectComponents<T>(List<T> into, bool includeInactive)
        {
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                {
                    into.Add((T)(object)c);
                }
            }
            foreach (Transform child in m_transform.m_children)
            {
                if (includeInactive || child.m_gameObject.m_active)
                {
                    child.m_gameObject.CollectComponents(into, includeInactive);
                }
            }
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        // ---- messages ----

        public void SendMessage(string methodName, object value)
        {
            World.SendMessage(this, methodName, value, true, true);
        }

        // ---- search ----

        /// <summary>The first active object of that name in the world.</summary>
        public static GameObject Find(string name)
        {
            // The name is compared whole, so a name with slashes is not read as a hierarchy path,
            // unlike Unity's Find.
            foreach (GameObject go in ActiveObjects())
            {
                if (go.name == name)
                {
                    return go;
                }
            }
            return null;
        }

        /// <summary>
        /// A tag that is not defined just gives null here, while Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject go in ActiveObjects())
            {
                if (go.m_tag == tag)
                {
                    return go;
                }
            }
            return null;
        }

        static List<GameObject> ActiveObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in World.roots)
            {
                if (root.m_active && !root.destroyed)
                {
                    root.CollectActive(all);
                }
            }
            return all;
        }

        void CollectActive(List<GameObject> into)
        {
            into.Add(this);
            foreach (Transform child in m_transform.m_children)
            {
                if (child.m_gameObject.m_active)
                {
                    child.m_gameObject.CollectActive(into);
                }
            }
        }
    }
}
