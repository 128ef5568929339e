// Stand-in for UnityEngine.Texture, Texture2D, RenderTexture and Cubemap: sizes and pixels kept in memory, nothing drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        internal int _width;
        internal int _height;

        public virtual int width { get { return _width; } set { _width = value; } }
        public virtual int height { get { return _height; } set { _height = value; } }
        public FilterMode filterMode { get; set; } = FilterMode.Bilinear;
    }

    public class Texture2D : Texture
    {
        Color[] _pixels;

        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            _width = width;
            _height = height;
            this.format = format;
            _pixels = new Color[width * height];
        }

        static Texture2D s_white;

        public static Texture2D whiteTexture
        {
            get
            {
                if (s_white == null)
                {
                    s_white = new Texture2D(4, 4);
                    for (int i = 0; i < s_white._pixels.Length; i++) s_white._pixels[i] = Color.white;
                }
                return s_white;
            }
        }

        public void SetPixel(int x, int y, Color color) { _pixels[y * _width + x] = color; }
        /// <summary>
        /// Apply does nothing because pixels only live in _pixels; Unity uploads them to the GPU.
        /// </summary>
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }

    public class RenderTexture : Texture
    {
        static readonly List<RenderTexture> s_pool = new List<RenderTexture>();

        public int depth { get; set; }
        public RenderTextureFormat format { get; set; }
        public int antiAliasing { get; set; } = 1;

        public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }

        public RenderTexture(int width, int height, int depth, RenderTextureFormat format)
        {
            _width = width;
            _height = height;
            this.depth = depth;
            this.format = format;
        }

        /// <summary>
        /// Returns true without allocating anything, where Unity creates the GPU resource and can
        /// fail.
        /// </summary>
        public bool Create() { return true; }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
        {
            for (int i = 0; i < s_pool.Count; i++)
            {
                RenderTexture rt = s_pool[i];
                if (rt._width == width && rt._height == height && rt.depth == depthBuffer && rt.format == format)
                {
                    s_pool.RemoveAt(i);
                    return rt;
                }
            }
            return new RenderTexture(width, height, depthBuffer, format);
        }

        public static RenderTexture GetTemporary(int width, int height, int depthBuffer)
        {
            return GetTemporary(width, height, depthBuffer, RenderTextureFormat.Default);
        }

        public static RenderTexture GetTemporary(int width, int height)
        {
            return GetTemporary(width, height, 0, RenderTextureFormat.Default);
        }

        public static void ReleaseTemporary(RenderTexture temp)
        {
            // Pooled textures stay in s_pool for the rest of the run, whereas Unity frees
            // temporary textures that go unused for a few frames.
            if (temp != null && !s_pool.Contains(temp)) s_pool.Add(temp);
        }
    }

    public class Cubemap : Texture
    {
        readonly Color[][] _faces = new Color[6][];

        public TextureFormat format { get; private set; }

        public Cubemap(int size, TextureFormat format, bool mipmap)
        {
            _width = size;
            _height = size;
            this.format = format;
            for (int i = 0; i < 6; i++) _faces[i] = new Color[size * size];
        }

        public void SetPixel(CubemapFace face, int x, int y, Color color) { _faces[(int)face][y * _width + x] = color; }
        public void Apply() { }
        public void Apply(bool updateMipmaps) { }
    }
}
