// Stand-in for the Unity engine, written for this project: the base of every engine object.
namespace UnityEngine
{
    /// <summary>A destroyed object compares equal to null and converts to false, as in the engine.</summary>
    public class Object
    {
        static int s_nextId;

        internal readonly int engineId = ++s_nextId;
        internal bool destroyed;
        string m_name = string.Empty;

        public string name
        {
            get { return GetName(); }
            set { SetName(value); }
        }

        internal virtual string GetName()
        {
            return m_name;
        }

        internal virtual void SetName(string value)
        {
            m_name = value ?? string.Empty;
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = IsNull(a);
            bool bNull = IsNull(b);
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if ((object)o == null && other != null)
            {
                return false;
            }
            return this == o;
        }

        public override int GetHashCode()
        {
            return engineId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        /// <summary>Destroys at the end of the frame (a GameObject with its children and components).</summary>
        public static void Destroy(Object obj)
        {
            World.Destroy(obj, 0f);
        }

        /// <summary>Destroys at the end of the frame in which t seconds of scaled time have passed.</summary>
        public static void Destroy(Object obj, float t)
        {
            World.Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            Component c = target as Component;
            if (go == null && c != null)
            {
                go = c.gameObject;
            }
            if (!IsNull(go))
            {
                go.dontDestroyOnLoad = true;
            }
        }

        /// <summary>A deep copy of the object's tree in the world (root named "(Clone)"); a component gives its copy.</summary>
        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return (T)Cloner.Clone(original, parent, instantiateInWorldSpace);
        }
    }
}
