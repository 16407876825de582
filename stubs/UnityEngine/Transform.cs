// Stand-in for the Unity engine, written for this project: position, rotation, scale and the tree of objects.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>World values compose through the parents: position = parent.position + parent.rotation * (parent scale * local).</summary>
    public class Transform : Component, IEnumerable
    {
        Vector3 m_localPosition = Vector3.zero;
        Quaternion m_localRotation = Quaternion.identity;
        Vector3 m_localScale = Vector3.one;
        internal Transform m_parent;
        internal readonly List<Transform> m_children = new List<Transform>();

        internal Transform()
        {
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        /// <summary>worldPositionStays keeps the world position, rotation and scale; otherwise the local ones.</summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (ReferenceEquals(parent, m_parent))
            {
                return;
            }
            for (Transform t = parent; t != null; t = t.m_parent)
            {
                if (ReferenceEquals(t, this))
                {
                    Debug.LogError("Cannot make a transform the child of itself or of its own child.");
                    return;
                }
            }
            GameObject go = m_gameObject;
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            Vector3 worldScale = lossyScale;
            bool wasActive = go.activeInHierarchy;

            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            else if (go.inWorld)
            {
                World.roots.Remove(go);
            }
            m_parent = parent;
            if (parent != null)
            {
                parent.m_children.Add(this);
            }
            else if (go.inWorld)
            {
                World.roots.Add(go);
            }

            if (worldPositionStays)
            {
                rotation = worldRotation;
                position = worldPosition;
                m_localScale = parent == null ? worldScale : Div(worldScale, parent.lossyScale);
            }
            bool nowActive = go.activeInHierarchy;
            if (wasActive != nowActive)
            {
                World.PropagateActive(go, nowActive);
            }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        /// <summary>
        /// An index outside 0..childCount-1 throws the List's ArgumentOutOfRangeException here,
        /// whereas Unity throws a UnityException saying the transform child is out of bounds.
        /// </summary>
        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>The descendant at a path of child names ("a/b"), inactive ones included; null if none.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            // A null path fails inside Split with a NullReferenceException, whereas Unity's Find
            // throws an ArgumentNullException.
            foreach (string part in path.Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                Transform next = null;
                foreach (Transform child in t.m_children)
                {
                    if (child.m_gameObject.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                t = next;
            }
            return t;
        }

        public IEnumerator GetEnumerator()
        {
            // The children are copied before enumeration starts, so reparenting inside a foreach
            // does not change what the loop visits. Unity's enumerator reads the live children by
            // index, so removing one there skips the child after it.
            return m_children.ToArray().GetEnumerator();
        }

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set { m_localRotation = value; }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set { m_localScale = value; }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { m_localRotation = Quaternion.Euler(value); }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.ToWorld(m_localPosition); }
            set { m_localPosition = m_parent == null ? value : m_parent.ToLocal(value); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? m_localRotation : m_parent.rotation * m_localRotation; }
            set { m_localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        /// <summary>The product of the local scales up the tree (rotation ignored).</summary>
        public Vector3 lossyScale
        {
            get { return m_parent == null ? m_localScale : Vector3.Scale(m_parent.lossyScale, m_localScale); }
        }

        Vector3 ToWorld(Vector3 point)
        {
            Vector3 p = m_localPosition + m_localRotation * Vector3.Scale(m_localScale, point);
            return m_parent == null ? p : m_parent.ToWorld(p);
        }

        Vector3 ToLocal(Vector3 world)
        {
            Vector3 p = m_parent == null ? world : m_parent.ToLocal(world);
            return Div(Quaternion.Inverse(m_localRotation) * (p - m_localPosition), m_localScale);
        }

        static Vector3 Div(Vector3 a, Vector3 b)
        {
            return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
        }
    }
}
