// Stand-in for the Unity engine (a host, not rebuilt): textures with real pixels (PNG/JPG read through StbImageSharp,
// PNG written through StbImageWriteSharp) and Sprite. The renderer is not rebuilt: ReadPixels reads a blank black screen.
using System;
using System.IO;

namespace UnityEngine
{
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public TextureFormat format { get; private set; }
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { Init(width, height); format = textureFormat; }
        void Init(int w, int h) { base.width = Math.Max(w, 0); base.height = Math.Max(h, 0); pixels = new Color[base.width * base.height]; }
        public override int width { get => base.width; set => throw new NotSupportedException("Texture width is read-only"); }
        public override int height { get => base.height; set => throw new NotSupportedException("Texture height is read-only"); }

        int Index(int x, int y) => Math.Clamp(y, 0, height - 1) * width + Math.Clamp(x, 0, width - 1);
        public Color GetPixel(int x, int y) => pixels.Length == 0 ? Color.clear : pixels[Index(x, y)];
        public void SetPixel(int x, int y, Color color) { if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
        public Color[] GetPixels() => (Color[])pixels.Clone();
        public void SetPixels(Color[] colors)
        {
            if (colors == null || colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            Array.Copy(colors, pixels, pixels.Length);
        }
        /// <summary>
        /// This is empty in this stub, where Unity uploads the changed pixels to the graphics card.
        /// </summary>
        public void Apply() { }
        /// <summary>
        /// Unity compresses the texture and changes its format, but this stub leaves both pixels
        /// and format as they are.
        /// </summary>
        public void Compress(bool highQuality) { }
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                {
                    int sx = (int)source.x + i, sy = (int)source.y + j;
                    if (sx >= 0 && sy >= 0 && sx < Screen.width && sy < Screen.height) SetPixel(destX + i, destY + j, Color.black);
                }
        }

        byte[] Raw(int comps)
        {
            var data = new byte[width * height * comps];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int o = (y * width + x) * comps;
                    data[o] = c.r; data[o + 1] = c.g; data[o + 2] = c.b;
                    if (comps == 4) data[o + 3] = c.a;
                }
            return data;
        }
        bool HasAlpha => format != TextureFormat.RGB24;
        public byte[] EncodeToPNG()
        {
            int comps = HasAlpha ? 4 : 3;
            using var ms = new MemoryStream();
            new StbImageWriteSharp.ImageWriter().WritePng(Raw(comps), width, height,
                comps == 4 ? StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha : StbImageWriteSharp.ColorComponents.RedGreenBlue, ms);
            return ms.ToArray();
        }
        public bool LoadImage(byte[] data) => LoadImage(data, false);
        /// <summary>
        /// markNonReadable is ignored here and the pixels stay readable, whereas in Unity a true
        /// value frees the CPU copy so the pixels can no longer be read back.
        /// </summary>
        public bool LoadImage(byte[] data, bool markNonReadable)
        {
            StbImageSharp.ImageResult img;
            try { img = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            Init(img.Width, img.Height);
            format = img.SourceComp == StbImageSharp.ColorComponents.RedGreenBlue ? TextureFormat.RGB24 : TextureFormat.RGBA32;
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int o = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(img.Data[o], img.Data[o + 1], img.Data[o + 2], img.Data[o + 3]);
                }
            return true;
        }
        internal override Object CloneAsset() { var t = (Texture2D)base.CloneAsset(); t.pixels = (Color[])pixels.Clone(); return t; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        /// <summary>
        /// Unity's Sprite keeps rect, pivot and pixelsPerUnit, but this stub drops them and keeps
        /// only the texture and its name.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite { texture = texture, name = texture?.name ?? "" };
    }
}
