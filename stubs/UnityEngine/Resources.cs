// Stand-in for the Unity engine, written for this project: loading prefabs (views), textures and text assets by path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text)
        {
            this.text = text;
        }

        public string text { get; }
    }

    public static class Resources
    {
        static readonly string s_root = Path.Combine(AppContext.BaseDirectory, "Resources");
        static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        /// <summary>A prefab from the view path.txt, else a Texture2D from path.png, else null; cached per path.
        /// Prefabs stay out of the world (no life cycle, not found); Instantiate makes live copies.</summary>
        public static Object Load(string path)
        {
            Object found;
            if (s_cache.TryGetValue(path, out found))
            {
                return found;
            }
            string file = Path.Combine(s_root, path);
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (File.Exists(file + ".txt"))
            {
                found = ViewParser.Parse(path, name, File.ReadAllLines(file + ".txt"));
            }
            else if (File.Exists(file + ".png"))
            {
                found = Texture2D.FromPng(file + ".png", name);
            }
            s_cache[path] = found;
            return found;
        }

        /// <summary>A TextAsset holds the text of path.txt (a config table); any other type is Load(path)'s.</summary>
        public static T Load<T>(string path) where T : Object
        {
            string file = Path.Combine(s_root, path + ".txt");
            return typeof(T) == typeof(TextAsset) && File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : Load(path) as T;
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
                    World.MarkDestroyed(go);
                }
                else if (o != null)
                {
                    o.destroyed = true;
                }
            }
            s_cache.Clear();
        }
    }
}
