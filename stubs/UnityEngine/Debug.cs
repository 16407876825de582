// Stand-in for the Unity engine, written for this project: the log, kept in Engine.Log and written to standard output.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(Text(message));
        }

        public static void LogError(object message)
        {
            Write("Error: " + Text(message));
        }

        static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.Out.WriteLine(line);
        }
    }
}
