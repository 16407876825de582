// Stand-in for the Unity engine, written for this project: the deep copy behind Object.Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Copies the tree and each component's serialized fields (public or [SerializeField], not [NonSerialized],
    /// readonly or delegates). References into the tree point to the copies; lists and arrays are copied; any
    /// other class keeps the new instance's own value.
    /// </summary>
    internal static class Cloner
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<Type, List<FieldInfo>> s_fields = new Dictionary<Type, List<FieldInfo>>();

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays)
        {
            if (Object.IsNull(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject source = original as GameObject;
            Component component = original as Component;
            if (source == null && component != null)
            {
                source = component.gameObject;
            }
            if (source == null)
            {
                // Only game objects and components can be copied here, and any other Object
                // throws; Unity's Instantiate also copies other Objects, such as a
                // ScriptableObject.
                throw new ArgumentException("Instantiate copies objects and components, not " + original.GetType().Name);
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = CopyTree(source, map);
            foreach (KeyValuePair<object, object> pair in new List<KeyValuePair<object, object>>(map))
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            if (parent == null || worldPositionStays)
            {
                root.transform.localPosition = source.transform.position;
                root.transform.localRotation = source.transform.rotation;
            }
            if (parent != null)
            {
                root.transform.SetParent(parent, worldPositionStays);
            }
            if (parent == null || parent.gameObject.inWorld)
            {
                World.Enter(root);
            }
            return (Object)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name, false);
            go.tag = source.tag;
            go.layer = source.layer;
            go.m_active = source.m_active;
            Transform from = source.transform;
            Transform to = go.transform;
            to.localPosition = from.localPosition;
            to.localRotation = from.localRotation;
            to.localScale = from.localScale;
            map[source] = go;
            map[from] = to;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.m_gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in from.m_children)
            {
                GameObject childCopy = CopyTree(child.m_gameObject, map);
                childCopy.transform.m_parent = to;
                to.m_children.Add(childCopy.transform);
            }
            return go;
        }

        static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(source.GetType()))
            {
                object copy;
                if (TryCopy(f.GetValue(source), map, out copy))
                {
                    f.SetValue(target, copy);
                }
            }
        }

        static List<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> fields;
            if (s_fields.TryGetValue(type, out fields))
            {
                return fields;
            }
            fields = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(Declared))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        fields.Add(f);
                    }
                }
            }
            s_fields[type] = fields;
            return fields;
        }

        static bool TryCopy(object value, Dictionary<object, object> map, out object copy)
        {
            copy = value;
            if (value == null)
            {
                return true;
            }
            Object o = value as Object;
            if ((object)o != null)
            {
                object mapped;
                if (map.TryGetValue(o, out mapped))
                {
                    copy = mapped;
                }
                return true;
            }
            Type type = value.GetType();
            if (type.IsValueType || type == typeof(string))
            {
                return true;
            }
            if (value is Delegate)
            {
                return false;
            }
            if (type.IsArray && type.GetArrayRank() == 1)
            {
                Array from = (Array)value;
                Array to = Array.CreateInstance(type.GetElementType(), from.Length);
                for (int i = 0; i < from.Length; ++i)
                {
                    object element;
                    if (TryCopy(from.GetValue(i), map, out element))
                    {
                        to.SetValue(element, i);
                    }
                }
                copy = to;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList from = (IList)value;
                IList to = (IList)Activator.CreateInstance(type);
                foreach (object item in from)
                {
                    object element;
                    // A list element that cannot be copied, such as a [Serializable] class
                    // instance, becomes null in the copy. Unity would copy that element.
                    to.Add(TryCopy(item, map, out element) ? element : null);
                }
                copy = to;
                return true;
            }
            // A field holding any other class instance, such as a [Serializable] class or a
            // dictionary, is left out, so the copy keeps the value its own constructor or field
            // initializer gave it. Unity instead deep-copies the fields of a [Serializable] class
            // into a new instance.
            return false;
        }
    }
}
