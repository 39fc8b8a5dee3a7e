// A stand-in for the Unity engine: textures, sprites, text assets, audio clips and Resources,
// which reads the Resources folder next to the program. Nothing is rendered or heard.
using System;
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
    public enum TextureFormat
    {
        ARGB32 = 5,
        RGBA32 = 4
    }

    public class Texture : Object
    {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    /// <summary>Pixels are kept row by row from the bottom up, as Unity keeps them.</summary>
    public class Texture2D : Texture
    {
        private readonly int m_Width;
        private readonly int m_Height;
        private Color32[] m_Pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false)
        {
        }

        /// <summary>
        /// The format and mip chain flag are ignored here and pixels are always Color32, while
        /// Unity keeps the requested format.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            m_Width = width;
            m_Height = height;
            m_Pixels = new Color32[width * height];
        }

        public override int width { get { return m_Width; } }
        public override int height { get { return m_Height; } }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < m_Width && y < m_Height)
                m_Pixels[y * m_Width + x] = color;
        }

        /// <summary>Coordinates outside the texture are clamped to its edges.</summary>
        public Color GetPixel(int x, int y)
        {
            x = Math.Clamp(x, 0, m_Width - 1);
            y = Math.Clamp(y, 0, m_Height - 1);
            return m_Pixels[y * m_Width + x];
        }

        public Color32[] GetPixels32()
        {
            return (Color32[])m_Pixels.Clone();
        }

        public void SetPixels32(Color32[] colors)
        {
            if (colors.Length != m_Pixels.Length)
                throw new ArgumentException("Array size must be at least width*height");
            m_Pixels = (Color32[])colors.Clone();
        }

        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the changed pixels to the graphics
        /// card.
        /// </summary>
        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Vector2 pivot { get; private set; }

        /// <summary>
        /// The rect is ignored, so the sprite always covers the whole texture, unlike Unity, which
        /// uses the given rect.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, pivot = pivot, name = texture.name };
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name };
        }
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        /// <summary>
        /// The file of that name, any extension, under Resources next to the program; `\` or `/`
        /// between names. Null when there is none.
        /// </summary>
        public static T Load<T>(string path) where T : Object
        {
            string key = typeof(T).Name + ":" + path.Replace('\\', '/');
            if (!loaded.TryGetValue(key, out Object asset) || asset == null)
            {
                asset = LoadFile(typeof(T), path.Replace('\\', '/'));
                loaded[key] = asset;
            }
            return asset as T;
        }

        private static Object LoadFile(Type type, string path)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string directory = Path.GetDirectoryName(full);
            if (!Directory.Exists(directory))
                return null;
            string file = null;
            foreach (string candidate in Directory.GetFiles(directory, Path.GetFileName(full) + ".*"))
            {
                string extension = Path.GetExtension(candidate);
                bool picture = extension == ".png" || extension == ".jpg";
                if (picture == (type != typeof(TextAsset)) && Path.GetFileNameWithoutExtension(candidate) == Path.GetFileName(full))
                    file = candidate;
            }
            if (file == null)
                return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(TextAsset))
                return new TextAsset { text = File.ReadAllText(file), name = name };
            Texture2D texture = Decode(file);
            texture.name = name;
            if (type == typeof(Sprite))
                return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            return type == typeof(Texture2D) || type == typeof(Texture) ? texture : null;
        }

        private static Texture2D Decode(string file)
        {
            ImageResult image = ImageResult.FromMemory(File.ReadAllBytes(file), ColorComponents.RedGreenBlueAlpha);
            Color32[] pixels = new Color32[image.Width * image.Height];
            for (int y = 0; y < image.Height; y++)
            {
                int row = (image.Height - 1 - y) * image.Width * 4;
                for (int x = 0; x < image.Width; x++)
                {
                    int i = row + x * 4;
                    pixels[y * image.Width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            }
            Texture2D texture = new Texture2D(image.Width, image.Height);
            texture.SetPixels32(pixels);
            return texture;
        }

        /// <summary>
        /// Only empties the cache, so the next Load rereads the file; Unity's version returns an
        /// AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
            loaded.Clear();
        }
    }
}
