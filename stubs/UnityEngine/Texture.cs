// Stand-in for the Unity engine, written for this project: textures (sizes only; every pixel is black).
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Texture : Object
    {
        /// <summary>
        /// The size is held only internally; unlike Unity's Texture, no width or height property is
        /// exposed.
        /// </summary>
        internal int m_width;
        internal int m_height;
    }

    public enum TextureFormat
    {
        RGB565 = 7,
    }

    public class Texture2D : Texture
    {
        internal Texture2D(int width, int height)
        {
            m_width = width;
            m_height = height;
        }

        /// <summary>
        /// The format and mipmap arguments are ignored and only the size is kept, so EncodeToPNG
        /// always writes 8-bit RGB, while Unity stores pixels in the format asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
        {
        }

        /// <summary>Reads nothing: there is no screen.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Uploads nothing, whereas Unity copies pixel changes to the GPU here.
        /// </summary>
        public void Apply()
        {
        }

        /// <summary>A valid PNG of the texture's size, black (8-bit RGB).</summary>
        public byte[] EncodeToPNG()
        {
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            WriteBig(header, 0, (uint)m_width);
            WriteBig(header, 4, (uint)m_height);
            header[8] = 8;
            header[9] = 2;
            WriteChunk(png, "IHDR", header);
            MemoryStream data = new MemoryStream();
            using (ZLibStream z = new ZLibStream(data, CompressionLevel.Fastest, true))
            {
                byte[] row = new byte[1 + m_width * 3];
                for (int y = 0; y < m_height; ++y)
                {
                    z.Write(row, 0, row.Length);
                }
            }
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        /// <summary>A texture of the size in a PNG file's header; null if it is not a PNG.</summary>
        internal static Texture2D FromPng(string file, string name)
        {
            byte[] head = new byte[24];
            using (FileStream f = File.OpenRead(file))
            {
                if (f.Read(head, 0, 24) < 24 || head[0] != 137 || head[1] != 80)
                {
                    return null;
                }
            }
            Texture2D tex = new Texture2D(ReadBig(head, 16), ReadBig(head, 20));
            tex.name = name;
            return tex;
        }

        static int ReadBig(byte[] b, int at)
        {
            return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3];
        }

        static void WriteBig(byte[] b, int at, uint value)
        {
            b[at] = (byte)(value >> 24);
            b[at + 1] = (byte)(value >> 16);
            b[at + 2] = (byte)(value >> 8);
            b[at + 3] = (byte)value;
        }

        static void WriteChunk(Stream png, string type, byte[] data)
        {
            byte[] length = new byte[4];
            WriteBig(length, 0, (uint)data.Length);
            png.Write(length, 0, 4);
            byte[] typeAndData = new byte[4 + data.Length];
            Encoding.ASCII.GetBytes(type, 0, 4, typeAndData, 0);
            Buffer.BlockCopy(data, 0, typeAndData, 4, data.Length);
            png.Write(typeAndData, 0, typeAndData.Length);
            byte[] crc = new byte[4];
            WriteBig(crc, 0, Crc32(typeAndData));
            png.Write(crc, 0, 4);
        }

        static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in bytes)
            {
                crc ^= b;
                for (int k = 0; k < 8; ++k)
                {
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
                }
            }
            return crc ^ 0xFFFFFFFF;
        }
    }
}
