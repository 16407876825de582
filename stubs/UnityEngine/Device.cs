// Stand-in for the Unity engine, written for this project: the screen, the device and the layers.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 720; }
        }
    }

    public static class SystemInfo
    {
        /// <summary>Stable per machine and user: 32 hex digits of a hash of the machine and user names.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        /// <summary>The built-in layers keep their numbers; any other name gets the next free one from 8 on.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            if (!s_layers.TryGetValue(layerName, out layer))
            {
                layer = 8 + s_layers.Count - 5;
                s_layers[layerName] = layer;
            }
            return layer;
        }
    }
}
