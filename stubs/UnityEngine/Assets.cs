// Stand-in for the Unity engine: assets (Material, Mesh, Shader, Texture, Sprite) and the rendering, audio and cloth component shells
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    /// <summary>
    /// Assets hold plain values in memory, and nothing is drawn. Shader.Find builds a new shader
    /// for any name and never gives null, unlike Unity, which returns null for unknown names.
    /// </summary>
    public class Shader : Object
    {
        internal Shader() { }

        public static Shader Find(string name)
        {
            Shader s = new Shader();
            s.name = name;
            return s;
        }
    }

    public class Material : Object
    {
        public Material(Shader shader)
        {
            this.shader = shader;
            color = Color.white;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            mainTexture = source.mainTexture;
            name = source.name;
        }

        public Shader shader { get; set; }
        public Color color { get; set; }
        public Texture mainTexture { get; set; }
    }

    public class Mesh : Object
    {
        public Mesh() { }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        internal int texWidth;
        internal int texHeight;

        internal Texture() { }

        public virtual int width { get { return texWidth; } set { texWidth = value; } }
        public virtual int height { get { return texHeight; } set { texHeight = value; } }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        readonly TextureFormat textureFormat;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        /// <summary>
        /// mipChain is ignored, and no mipmaps are kept.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.textureFormat = textureFormat;
            Resize(width, height);
        }

        void Resize(int w, int h)
        {
            texWidth = Math.Max(0, w);
            texHeight = Math.Max(0, h);
            pixels = new Color[texWidth * texHeight];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color(0f, 0f, 0f, 1f);
        }

        /// <summary>
        /// Out-of-range coordinates are always clamped here, while Unity clamps or repeats them
        /// according to the texture's wrap mode.
        /// </summary>
        public Color GetPixel(int x, int y)
        {
            if (texWidth == 0 || texHeight == 0) return Color.clear;
            x = Mathf.Clamp(x, 0, texWidth - 1);
            y = Mathf.Clamp(y, 0, texHeight - 1);
            return pixels[y * texWidth + x];
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x < 0 || y < 0 || x >= texWidth || y >= texHeight) return;
            pixels[y * texWidth + x] = color;
        }

        /// <summary>
        /// Uploads nothing here, while Unity copies the pixel changes to the GPU.
        /// </summary>
        public void Apply() { }

        /// <summary>
        /// Fills the area with opaque black instead of copying it from the screen or active render
        /// target, as Unity does.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            int w = (int)source.width, h = (int)source.height;
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    SetPixel(destX + x, destY + y, new Color(0f, 0f, 0f, 1f));
        }

        public byte[] EncodeToPNG()
        {
            bool alpha = textureFormat != TextureFormat.RGB24;
            int channels = alpha ? 4 : 3;
            int w = Math.Max(1, texWidth), h = Math.Max(1, texHeight);
            byte[] raw = new byte[h * (1 + w * channels)];
            int p = 0;
            for (int row = h - 1; row >= 0; row--)
            {
                raw[p++] = 0;
                for (int x = 0; x < w; x++)
                {
                    Color c = GetPixel(x, row);
                    raw[p++] = ToByte(c.r);
                    raw[p++] = ToByte(c.g);
                    raw[p++] = ToByte(c.b);
                    if (alpha) raw[p++] = ToByte(c.a);
                }
            }

            byte[] compressed;
            using (MemoryStream ms = new MemoryStream())
            {
                using (ZLibStream z = new ZLibStream(ms, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
                compressed = ms.ToArray();
            }

            using (MemoryStream png = new MemoryStream())
            {
                png.Write(new byte[] { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A }, 0, 8);
                byte[] header = new byte[13];
                WriteInt(header, 0, w);
                WriteInt(header, 4, h);
                header[8] = 8;
                header[9] = (byte)(alpha ? 6 : 2);
                WriteChunk(png, "IHDR", header);
                WriteChunk(png, "IDAT", compressed);
                WriteChunk(png, "IEND", new byte[0]);
                return png.ToArray();
            }
        }

        static byte ToByte(float f) { return (byte)Math.Round(Mathf.Clamp01(f) * 255f); }

        static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4];
            WriteInt(len, 0, data.Length);
            s.Write(len, 0, 4);
            byte[] typeBytes = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(typeBytes, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(typeBytes, 0xFFFFFFFFu);
            crc = Crc(data, crc) ^ 0xFFFFFFFFu;
            byte[] crcBytes = new byte[4];
            WriteInt(crcBytes, 0, (int)crc);
            s.Write(crcBytes, 0, 4);
        }

        static uint Crc(byte[] data, uint crc)
        {
            foreach (byte b in data)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
            }
            return crc;
        }
    }

    public class Sprite : Object
    {
        Texture2D spriteTexture;

        internal Sprite() { }

        /// <summary>
        /// rect and pivot are dropped here, while Unity's sprite keeps them as its rect and pivot.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            Sprite s = new Sprite();
            s.spriteTexture = texture;
            return s;
        }

        public Texture2D texture { get { return spriteTexture; } }
    }

    public class Renderer : Component
    {
        bool isEnabled = true;
        Material shared;
        bool instanced;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public Material sharedMaterial
        {
            get { return shared; }
            set
            {
                shared = value;
                instanced = false;
            }
        }

        public Material material
        {
            get
            {
                if (!instanced && shared != null)
                {
                    Material copy = new Material(shared);
                    copy.name = shared.name + " (Instance)";
                    shared = copy;
                    instanced = true;
                }
                return shared;
            }
            set
            {
                shared = value;
                instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];

        /// <summary>
        /// Indices past the end grow the list here, while Unity needs positionCount to cover the
        /// index first.
        /// </summary>
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0) return;
            if (index >= points.Length) Array.Resize(ref points, index + 1);
            points[index] = position;
        }
    }

    public class TrailRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }
        /// <summary>
        /// mesh is the same object as sharedMesh here, while Unity's mesh getter first gives the
        /// filter its own copy.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;

        public float aspect
        {
            get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; }
        }

        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float w = Screen.width > 0 ? Screen.width : 1f;
            float h = Screen.height > 0 ? Screen.height : 1f;
            float nx = position.x / w * 2f - 1f;
            float ny = position.y / h * 2f - 1f;
            float halfH = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * position.z;
            float halfW = halfH * aspect;
            Vector3 local = new Vector3(nx * halfW, ny * halfH, position.z);
            return transform.position + transform.rotation * local;
        }
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
        public bool interactable { get; set; } = true;
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;

        public void Play() { }
    }

    public class Cloth : Component
    {
        public Vector3 externalAcceleration { get; set; }
        public Vector3 randomAcceleration { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic { get; set; }
    }
}
