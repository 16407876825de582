// Stand-in for the Unity engine, written for this project: reads a view (Resources/*.txt) into a prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// One line per object, parents first (# comments): path [tag=.. active=false] [Type [member=value ...]] ...
    /// "." is the root, "a/b" the child b of a (missing parents are made; a repeated path is the same object).
    /// A word without '=' is a component type (global namespace or UnityEngine; "Transform" is the object's own);
    /// member=value sets a public or [SerializeField] field or a public settable property of the last one.
    /// A value in double quotes may hold spaces. Values: invariant numbers, enums by name; Vector3 and
    /// Quaternion (x,y,z,w or Euler x,y,z) as a,b,c; lists split by ',' (by ';' for vector elements or when
    /// the value holds one); objects as @path (that object, its Transform or component), res:path (a view) or
    /// null. A mistake throws InvalidDataException naming the file and line.
    /// </summary>
    internal static class ViewParser
    {
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();

        sealed class Pending
        {
            public object target;
            public MemberInfo member;
            public string value;
            public string where;
        }

        internal static GameObject Parse(string path, string rootName, string[] lines)
        {
            GameObject root = new GameObject(rootName, false);
            Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
            objects["."] = root;
            List<Pending> pending = new List<Pending>();
            for (int n = 0; n < lines.Length; ++n)
            {
                string line = lines[n].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string where = "view " + path + ".txt line " + (n + 1);
                List<string> words = Split(line, where);
                GameObject go = At(objects, words[0]);
                Component target = null;
                for (int i = 1; i < words.Count; ++i)
                {
                    string word = words[i];
                    int eq = word.IndexOf('=');
                    if (eq < 0)
                    {
                        target = AddComponent(go, word, where);
                        continue;
                    }
                    string key = word.Substring(0, eq);
                    string value = word.Substring(eq + 1);
                    if (target == null)
                    {
                        SetObject(go, key, value, where);
                        continue;
                    }
                    MemberInfo member = FindMember(target.GetType(), key);
                    if (member == null)
                    {
                        throw new InvalidDataException(where + ": " + target.GetType().Name + " has no settable member '" + key + "'");
                    }
                    Pending p = new Pending();
                    p.target = target;
                    p.member = member;
                    p.value = value;
                    p.where = where;
                    if (IsObjectType(ElementType(MemberType(member))))
                    {
                        pending.Add(p);
                    }
                    else
                    {
                        Assign(p, objects);
                    }
                }
            }
            foreach (Pending p in pending)
            {
                Assign(p, objects);
            }
            return root;
        }

        static List<string> Split(string line, string where)
        {
            List<string> words = new List<string>();
            System.Text.StringBuilder word = new System.Text.StringBuilder();
            bool inWord = false;
            for (int i = 0; i < line.Length; ++i)
            {
                char ch = line[i];
                if (char.IsWhiteSpace(ch))
                {
                    if (inWord)
                    {
                        words.Add(word.ToString());
                        word.Length = 0;
                        inWord = false;
                    }
                    continue;
                }
                inWord = true;
                if (ch != '"')
                {
                    word.Append(ch);
                    continue;
                }
                for (++i; ; ++i)
                {
                    if (i >= line.Length)
                    {
                        throw new InvalidDataException(where + ": a quote is not closed");
                    }
                    ch = line[i];
                    if (ch == '"')
                    {
                        break;
                    }
                    word.Append(ch);
                }
            }
            if (inWord)
            {
                words.Add(word.ToString());
            }
            return words;
        }

        static GameObject At(Dictionary<string, GameObject> objects, string path)
        {
            string key = path.Trim('/');
            if (key.Length == 0)
            {
                key = ".";
            }
            GameObject go;
            if (objects.TryGetValue(key, out go))
            {
                return go;
            }
            int slash = key.LastIndexOf('/');
            GameObject parent = slash < 0 ? objects["."] : At(objects, key.Substring(0, slash));
            go = new GameObject(key.Substring(slash + 1), false);
            go.transform.SetParent(parent.transform, false);
            objects[key] = go;
            return go;
        }

        static void SetObject(GameObject go, string key, string value, string where)
        {
            switch (key)
            {
                case "tag":
                    go.tag = value;
                    break;
                case "active":
                    go.m_active = bool.Parse(value);
                    break;
                default:
                    throw new InvalidDataException(where + ": an object has tag and active, not '" + key + "' (name a component first)");
            }
        }

        static Component AddComponent(GameObject go, string typeName, string where)
        {
            Type type = FindType(typeName);
            if (type == null)
            {
                throw new InvalidDataException(where + ": no component type '" + typeName + "'");
            }
            return go.AddComponent(type);
        }

        static Type FindType(string name)
        {
            Type found;
            if (s_types.TryGetValue(name, out found))
            {
                return found;
            }
            found = SearchType(name);
            if (found != null)
            {
                s_types[name] = found;
            }
            return found;
        }

        static Type SearchType(string name)
        {
            Type inEngine = null;
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in assembly.GetTypes())
                {
                    if (!typeof(Component).IsAssignableFrom(t))
                    {
                        continue;
                    }
                    if (t.FullName == name || (t.Name == name && t.Namespace == null && !t.IsNested))
                    {
                        return t;
                    }
                    if (t.Name == name && t.Namespace == "UnityEngine")
                    {
                        inEngine = t;
                    }
                }
            }
            return inEngine;
        }

        static MemberInfo FindMember(Type type, string name)
        {
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, Declared);
                // Public fields marked [NonSerialized] also pass this test and are set, whereas
                // Unity's serializer leaves them alone.
                if (f != null && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), true)))
                {
                    return f;
                }
                PropertyInfo p = t.GetProperty(name, Declared);
                // Settable properties are accepted as well, unlike Unity's serialization, which
                // fills only fields.
                if (p != null && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0)
                {
                    return p;
                }
            }
            return null;
        }

        static Type MemberType(MemberInfo member)
        {
            FieldInfo f = member as FieldInfo;
            return f != null ? f.FieldType : ((PropertyInfo)member).PropertyType;
        }

        /// <summary>The element type of an array or List, else the type itself.</summary>
        static Type ElementType(Type type)
        {
            if (type.IsArray)
            {
                return type.GetElementType();
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return type.GetGenericArguments()[0];
            }
            return type;
        }

        static bool IsObjectType(Type type)
        {
            // Interface types are treated as object references here, whereas Unity's serializer
            // does not fill interface-typed fields by default.
            return typeof(Object).IsAssignableFrom(type) || type.IsInterface;
        }

        static void Assign(Pending p, Dictionary<string, GameObject> objects)
        {
            object value;
            try
            {
                value = Convert(p.value, MemberType(p.member), objects);
            }
            catch (InvalidDataException)
            {
                throw;
            }
            catch (Exception e)
            {
                throw new InvalidDataException(p.where + ": bad value '" + p.value + "' for " + p.member.Name + " (" + e.Message + ")");
            }
            FieldInfo f = p.member as FieldInfo;
            if (f != null)
            {
                f.SetValue(p.target, value);
            }
            else
            {
                ((PropertyInfo)p.member).SetValue(p.target, value);
            }
        }

        static object Convert(string raw, Type type, Dictionary<string, GameObject> objects)
        {
            if (type == typeof(string))
            {
                return raw;
            }
            Type element = ElementType(type);
            if (element != type)
            {
                string[] parts = raw.Length == 0 ? new string[0] : raw.Split(raw.IndexOf(';') >= 0 || IsMultiValue(element) ? ';' : ',');
                if (type.IsArray)
                {
                    Array array = Array.CreateInstance(element, parts.Length);
                    for (int i = 0; i < parts.Length; ++i)
                    {
                        array.SetValue(Convert(parts[i].Trim(), element, objects), i);
                    }
                    return array;
                }
                IList list = (IList)Activator.CreateInstance(type);
                foreach (string part in parts)
                {
                    list.Add(Convert(part.Trim(), element, objects));
                }
                return list;
            }
            if (IsObjectType(type))
            {
                return Reference(raw, type, objects);
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, raw, true);
            }
            if (type == typeof(bool))
            {
                return bool.Parse(raw);
            }
            if (IsMultiValue(type))
            {
                string[] parts = raw.Split(',');
                float[] v = new float[parts.Length];
                for (int i = 0; i < parts.Length; ++i)
                {
                    v[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
                }
                if (type == typeof(Vector3))
                {
                    return new Vector3(v[0], v[1], v.Length > 2 ? v[2] : 0f);
                }
                return v.Length == 3 ? Quaternion.Euler(v[0], v[1], v[2]) : new Quaternion(v[0], v[1], v[2], v[3]);
            }
            return System.Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
        }

        static bool IsMultiValue(Type type)
        {
            return type == typeof(Vector3) || type == typeof(Quaternion);
        }

        static object Reference(string raw, Type type, Dictionary<string, GameObject> objects)
        {
            if (raw.Length == 0 || raw == "null")
            {
                return null;
            }
            GameObject go;
            if (raw.StartsWith("@"))
            {
                string key = raw.Substring(1).Trim('/');
                if (!objects.TryGetValue(key.Length == 0 ? "." : key, out go))
                {
                    throw new InvalidDataException("no object '" + key + "' in this view");
                }
            }
            else if (raw.StartsWith("res:"))
            {
                go = Resources.Load(raw.Substring(4)) as GameObject;
                if (go == null)
                {
                    throw new InvalidDataException("no view " + raw.Substring(4));
                }
            }
            else
            {
                throw new InvalidDataException("expected @path, res:path or null");
            }
            if (type.IsAssignableFrom(typeof(GameObject)))
            {
                return go;
            }
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            Component c = go.GetComponent(type);
            if (c == null)
            {
                throw new InvalidDataException("object '" + go.name + "' has no " + type.Name);
            }
            return c;
        }
    }
}
