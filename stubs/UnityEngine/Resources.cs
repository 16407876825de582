// Stand-in for the Unity engine, written for this project: loading prefabs (views) and textures by path.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();
        static readonly HashSet<string> s_loading = new HashSet<string>();

        /// <summary>A prefab from the view path.txt, else a Texture2D from path.png, else null; cached per path.
        /// Prefabs stay out of the world (no life cycle, not found); Instantiate makes live copies.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (s_cache.TryGetValue(path, out found))
            {
                return found;
            }
            string file = Path.Combine(Engine.ResourcesPath, path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (File.Exists(file + ".txt"))
            {
                if (!s_loading.Add(path))
                {
                    throw new InvalidDataException("view " + path + " refers to itself through res:");
                }
                try
                {
                    found = ViewParser.Parse(path, name, File.ReadAllLines(file + ".txt"));
                }
                finally
                {
                    s_loading.Remove(path);
                }
            }
            else if (File.Exists(file + ".png"))
            {
                found = Texture2D.FromPng(file + ".png", name);
            }
            s_cache[path] = found;
            return found;
        }

        public static void UnloadUnusedAssets()
        {
        }

        internal static void Reset()
        {
            foreach (Object o in s_cache.Values)
            {
                GameObject go = o as GameObject;
                if (go != null)
                {
                    List<GameObject> tree = new List<GameObject>();
                    go.CollectTree(tree);
                    foreach (GameObject g in tree)
                    {
                        g.destroyed = true;
                        foreach (Component c in g.components)
                        {
                            c.destroyed = true;
                        }
                    }
                }
                else if (o != null)
                {
                    o.destroyed = true;
                }
            }
            s_cache.Clear();
            s_loading.Clear();
        }
    }
}
