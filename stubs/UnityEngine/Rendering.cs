// Stand-in for the engine's rendering parts: renderers, materials, textures with a real PNG encoder, cameras and particles.
using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class ParticleSystem : Component
    {
        public float startSize { get; set; } = 1f;
    }

    // An orthographic camera whose view is two world units high.
    public class Camera : Behaviour
    {
        const float halfHeight = 1f;

        /// <summary>
        /// Points are placed by their offset from the camera alone, whatever their depth. A
        /// perspective Unity camera draws farther points closer to the screen centre.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float pixels = Screen.height / 2f / halfHeight;
            return new Vector3(Screen.width / 2f + local.x * pixels, Screen.height / 2f + local.y * pixels, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float pixels = Screen.height / 2f / halfHeight;
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / pixels, (position.y - Screen.height / 2f) / pixels, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3
    }

    public class Texture2D : Object
    {
        readonly int width;
        readonly int height;
        readonly byte[] pixels;

        /// <summary>
        /// The format and mipChain arguments are ignored, so every texture holds three bytes a
        /// pixel. Unity honours the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new byte[width * height * 3];
        }

        // The screen reads as blank (black) pixels.
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = Math.Max(0, destY); y < Math.Min(height, destY + (int)source.height); y++)
                for (int x = Math.Max(0, destX); x < Math.Min(width, destX + (int)source.width); x++)
                    Array.Clear(pixels, (y * width + x) * 3, 3);
        }

        public void Apply()
        {
        }

        public byte[] EncodeToPNG()
        {
            int stride = width * 3;
            byte[] raw = new byte[(stride + 1) * height];
            for (int y = 0; y < height; y++)
                Buffer.BlockCopy(pixels, (height - 1 - y) * stride, raw, y * (stride + 1) + 1, stride);
            byte[] compressed;
            using (MemoryStream buffer = new MemoryStream())
            {
                using (ZLibStream zlib = new ZLibStream(buffer, CompressionLevel.Optimal)) zlib.Write(raw, 0, raw.Length);
                compressed = buffer.ToArray();
            }
            byte[] header = new byte[13];
            WriteBigEndian(header, 0, (uint)width);
            WriteBigEndian(header, 4, (uint)height);
            header[8] = 8;
            header[9] = 2;
            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] chunk = new byte[data.Length + 12];
            WriteBigEndian(chunk, 0, (uint)data.Length);
            Encoding.ASCII.GetBytes(type, 0, 4, chunk, 4);
            Buffer.BlockCopy(data, 0, chunk, 8, data.Length);
            WriteBigEndian(chunk, data.Length + 8, Crc32.Compute(chunk, 4, data.Length + 4));
            s.Write(chunk, 0, chunk.Length);
        }

        static void WriteBigEndian(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24);
            b[at + 1] = (byte)(v >> 16);
            b[at + 2] = (byte)(v >> 8);
            b[at + 3] = (byte)v;
        }
    }

    internal static class Crc32
    {
        static readonly uint[] table = MakeTable();

        static uint[] MakeTable()
        {
            uint[] t = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                t[n] = c;
            }
            return t;
        }

        internal static uint Compute(byte[] data) { return Compute(data, 0, data.Length); }

        internal static uint Compute(byte[] data, int offset, int count)
        {
            uint c = 0xFFFFFFFFu;
            for (int i = offset; i < offset + count; i++) c = table[(c ^ data[i]) & 0xFF] ^ (c >> 8);
            return c ^ 0xFFFFFFFFu;
        }
    }
}
