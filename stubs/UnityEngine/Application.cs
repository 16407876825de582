// Stand-in for the Unity engine, written for this project: the application (levels, data folder, quit).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>At the end of the current (or, between frames, the next) Step: destroys the roots not marked
        /// DontDestroyOnLoad and calls the builder registered for the name; an unknown name logs an error.</summary>
        public static void LoadLevel(string name)
        {
            World.LoadLevel(name);
        }

        /// <summary>The folder "persistent" beside the program, created on first use.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Path.Combine(AppContext.BaseDirectory, "persistent");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit()
        {
            Engine.HasQuit = true;
        }
    }
}
