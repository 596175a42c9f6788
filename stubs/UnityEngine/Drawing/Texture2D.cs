// Stand-in for UnityEngine.Texture2D (Unity engine, not available here): a real pixel array; the screen it reads from is never rendered (opaque black).
namespace UnityEngine
{
    public class Texture2D : Texture
    {
        private readonly Color[] _pixels;

        /// <summary>
        /// mipChain is ignored: the stub keeps a single level of width*height pixels, while Unity
        /// with mipChain true also allocates the smaller mip levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            this.width = width;
            this.height = height;
            format = textureFormat;
            _pixels = new Color[width * height];
            for (int i = 0; i < _pixels.Length; i++)
            {
                _pixels[i] = Stored(Color.clear);
            }
        }

        public TextureFormat format { get; private set; }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && x < width && y >= 0 && y < height)
            {
                _pixels[y * width + x] = Stored(color);
            }
        }

        /// <summary>
        /// recalculateMipMaps is ignored here because the stub has no mip levels.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            int sx = Mathf.RoundToInt(source.x);
            int sy = Mathf.RoundToInt(source.y);
            int w = Mathf.RoundToInt(source.width);
            int h = Mathf.RoundToInt(source.height);
            for (int j = 0; j < h; j++)
            {
                for (int i = 0; i < w; i++)
                {
                    bool onScreen = sx + i >= 0 && sx + i < Screen.width && sy + j >= 0 && sy + j < Screen.height;
                    if (onScreen)
                    {
                        SetPixel(destX + i, destY + j, Color.black);
                    }
                }
            }
        }

        // Unity uploads the pixels to the GPU here; nothing is drawn in this stand-in.
        public void Apply()
        {
        }

        private Color Stored(Color color)
        {
            Color stored = new Color(Mathf.Clamp01(color.r), Mathf.Clamp01(color.g), Mathf.Clamp01(color.b), Mathf.Clamp01(color.a));
            if (format == TextureFormat.RGB24)
            {
                stored.a = 1f;
            }
            return stored;
        }
    }
}
