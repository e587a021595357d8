// Stand-in for Unity: asset types (ScriptableObject, TextAsset, Texture/Texture2D, Sprite, AudioClip) as plain data holders.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// These asset classes carry only data: ScriptableObject instances come from
    /// Object.CreateInstance, TextAsset keeps its bytes and decodes them as UTF-8 on each read of
    /// text, and textures, sprites and clips keep sizes, rects and lengths but no pixels or sound,
    /// unlike Unity's, which hold image and audio data.
    /// </summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static new ScriptableObject CreateInstance(Type type)
        {
            if (type == null || !typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError("Instance of " + type + " couldn't be created: it is not a ScriptableObject class.");
                return null;
            }
            return (ScriptableObject)Object.CreateInstance(type);
        }
    }

    public class TextAsset : Object
    {
        readonly byte[] data;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            data = Encoding.UTF8.GetBytes(text ?? "");
        }

        internal TextAsset(byte[] bytes)
        {
            data = bytes;
        }

        public byte[] bytes
        {
            get { return data; }
        }

        public string text
        {
            get
            {
                using (StreamReader reader = new StreamReader(new MemoryStream(data), Encoding.UTF8, true))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public override string ToString()
        {
            return text;
        }
    }

    public enum TextureFormat
    {
        RGB24 = 3,
        RGBA32 = 4,
        ARGB32 = 5
    }

    // Textures hold only their size: nothing is drawn.
    public class Texture : Object
    {
        internal int pixelWidth;
        internal int pixelHeight;

        public int width
        {
            get { return pixelWidth; }
        }

        public int height
        {
            get { return pixelHeight; }
        }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored here, while Unity uses it to decide whether the texture gets mipmap
        /// levels.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            pixelWidth = width;
            pixelHeight = height;
            format = textureFormat;
        }

        public TextureFormat format { get; private set; }

        // Reads the size from PNG or JPEG data; the pixels themselves are not kept.
        public bool LoadImage(byte[] data)
        {
            int w;
            int h;
            if (!ImageSize(data, out w, out h))
            {
                return false;
            }
            // format keeps the value the constructor set, whereas Unity's LoadImage changes it to
            // ARGB32 for PNG data and RGB24 for JPEG data.
            pixelWidth = w;
            pixelHeight = h;
            return true;
        }

        static bool ImageSize(byte[] d, out int w, out int h)
        {
            w = 0;
            h = 0;
            if (d == null)
            {
                return false;
            }
            if (d.Length >= 24 && d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d.Length >= 4 && d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF)
                    {
                        return false;
                    }
                    byte marker = d[i + 1];
                    int length = (d[i + 2] << 8) | d[i + 3];
                    bool startOfFrame = marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC;
                    if (startOfFrame)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + length;
                }
            }
            return false;
        }
    }

    public class Sprite : Object
    {
        Texture2D spriteTexture;
        Rect spriteRect;
        Vector2 pivotPixels;
        float unitPixels;

        internal Sprite()
        {
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            Sprite sprite = new Sprite();
            sprite.spriteTexture = texture;
            sprite.spriteRect = rect;
            sprite.pivotPixels = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite.unitPixels = pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get { return spriteTexture; }
        }

        public Rect rect
        {
            get { return spriteRect; }
        }

        public Vector2 pivot
        {
            get { return pivotPixels; }
        }

        public float pixelsPerUnit
        {
            get { return unitPixels; }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 size = new Vector3(spriteRect.width / unitPixels, spriteRect.height / unitPixels, 0f);
                Vector3 center = new Vector3((spriteRect.width * 0.5f - pivotPixels.x) / unitPixels, (spriteRect.height * 0.5f - pivotPixels.y) / unitPixels, 0f);
                return new Bounds(center, size);
            }
        }
    }

    public class AudioClip : Object
    {
        internal float clipLength;

        internal AudioClip()
        {
        }

        public float length
        {
            get { return clipLength; }
        }
    }
}
