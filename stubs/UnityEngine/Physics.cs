// Stand-in for the Unity engine, written for this project: colliders, rigidbodies and trigger events.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The world box: rotation is ignored.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>Centre at position + center * lossyScale, size * lossyScale (rotation ignored).</summary>
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                Vector3 c = transform.position + new Vector3(center.x * scale.x, center.y * scale.y, center.z * scale.z);
                Vector3 s = new Vector3(System.Math.Abs(size.x * scale.x), System.Math.Abs(size.y * scale.y), System.Math.Abs(size.z * scale.z));
                return new Bounds(c, s);
            }
        }
    }

    public enum CollisionDetectionMode
    {
        /// <summary>
        /// Continuous is the only member and has the value 0, so a new Rigidbody reads Continuous,
        /// while Unity's enum starts at Discrete, its default.
        /// </summary>
        Continuous,
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public CollisionDetectionMode collisionDetectionMode;
    }

    /// <summary>Each frame, two enabled colliders of active objects that newly overlap, one a trigger and one with a
    /// Rigidbody on its object or a parent, send OnTriggerEnter(the other) to every MonoBehaviour of both.</summary>
    internal static class Triggers
    {
        static HashSet<long> s_overlaps = new HashSet<long>();

        internal static void Reset()
        {
            s_overlaps.Clear();
        }

        /// <summary>
        /// Only entering is reported. Unity also sends OnTriggerStay while colliders overlap and
        /// OnTriggerExit when they separate, and this stub sends neither.
        /// </summary>
        internal static void Run()
        {
            List<Collider> colliders = new List<Collider>();
            List<bool> bodies = new List<bool>();
            List<Bounds> boxes = new List<Bounds>();
            foreach (Component c in World.components)
            {
                Collider col = c as Collider;
                if (col != null && !col.destroyed && col.enabled && col.gameObject.activeInHierarchy)
                {
                    colliders.Add(col);
                    bodies.Add(HasBody(col.transform));
                    boxes.Add(col.bounds);
                }
            }
            HashSet<long> overlaps = new HashSet<long>();
            List<Collider> enters = new List<Collider>();
            for (int i = 0; i < colliders.Count; ++i)
            {
                for (int j = i + 1; j < colliders.Count; ++j)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger) || !(bodies[i] || bodies[j]))
                    {
                        continue;
                    }
                    if (!boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    int lo = System.Math.Min(a.engineId, b.engineId);
                    int hi = System.Math.Max(a.engineId, b.engineId);
                    long key = ((long)lo << 32) | (uint)hi;
                    overlaps.Add(key);
                    if (!s_overlaps.Contains(key))
                    {
                        enters.Add(a);
                        enters.Add(b);
                    }
                }
            }
            s_overlaps = overlaps;
            for (int i = 0; i < enters.Count; i += 2)
            {
                Send(enters[i], enters[i + 1]);
                Send(enters[i + 1], enters[i]);
            }
        }

        static bool HasBody(Transform t)
        {
            for (; t != null; t = t.m_parent)
            {
                if (t.m_gameObject.GetComponent<Rigidbody>() != null)
                {
                    return true;
                }
            }
            return false;
        }

        static void Send(Collider self, Collider other)
        {
            if (self.destroyed || other.destroyed)
            {
                return;
            }
            foreach (Component c in self.gameObject.components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    World.Call(c, World.Life(c.GetType()).onTriggerEnter, new object[] { other });
                }
            }
        }
    }
}
