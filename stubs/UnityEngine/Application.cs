// Stand-in for the Unity engine, written for this project: the application (levels, data folder, quit).
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>At the end of the current frame (or of the next Engine.Step when called between frames),
        /// destroys every root object not marked DontDestroyOnLoad and calls the builder the host registered
        /// with Engine.RegisterScene. An unregistered name logs an error and changes nothing.</summary>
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

        /// <summary>Sets Engine.HasQuit and raises Engine.Quitting.</summary>
        public static void Quit()
        {
            Engine.Quit();
        }
    }
}
