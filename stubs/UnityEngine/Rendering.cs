// Stand-in for Unity's rendering and audio components, written for this project. Nothing is drawn
// or heard: the components keep the values the game sets (sprites, colours, lines, texts), sprites
// have real bounds, Texture2D encodes a real PNG, and an AudioSource plays for its clip's length.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public readonly int width, height;
        readonly Color32[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        /// <summary>
        /// The format and mipChain are ignored: pixels are always held as RGBA32, whereas Unity
        /// keeps the format asked for.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color32[width * height];
        }

        /// <summary>Reads the screen, which is never drawn here: the pixels come out black.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int i = 0; i < pixels.Length; i++) pixels[i] = new Color32(0, 0, 0, 255);
        }
        public void Apply() { }

        public byte[] EncodeToPNG()
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b); raw.WriteByte(p.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Fastest, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            byte[] header = new byte[13];
            BigEndian(header, 0, (uint)width);
            BigEndian(header, 4, (uint)height);
            header[8] = 8; header[9] = 6;
            Chunk(png, "IHDR", header);
            Chunk(png, "IDAT", z.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void BigEndian(byte[] b, int at, uint v) { b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v; }

        static void Chunk(Stream s, string type, byte[] data)
        {
            byte[] len = new byte[4], crc = new byte[4];
            BigEndian(len, 0, (uint)data.Length);
            s.Write(len, 0, 4);
            byte[] body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++) body[i] = (byte)type[i];
            Array.Copy(data, 0, body, 4, data.Length);
            s.Write(body, 0, body.Length);
            uint c = 0xFFFFFFFF;
            foreach (byte b in body)
            {
                c ^= b;
                for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320 ^ (c >> 1) : c >> 1;
            }
            BigEndian(crc, 0, c ^ 0xFFFFFFFF);
            s.Write(crc, 0, 4);
        }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Sprite : Object
    {
        public Rect rect;
        public float pixelsPerUnit = 100f;
        public Vector2 pivot;
        /// <summary>
        /// The bounds are centred on the origin whatever the pivot, whereas Unity places a sprite's
        /// bounds relative to its pivot.
        /// </summary>
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)); } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
        {
            // The texture is not kept, since this Sprite has no texture, while Unity's sprite
            // refers to the texture it was cut from.
            return new Sprite { rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = "Sprite" };
        }
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id)) ids[name] = id = ids.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();
        readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
        public void SetFloat(int id, float value) { floats[id] = value; }
        public void SetColor(int id, Color value) { colors[id] = value; }
    }

    public class Renderer : Component
    {
        static readonly Material defaultMaterial = new Material { name = "Sprites-Default" };
        public bool enabled = true;
        public string sortingLayerName = "Default";
        public int sortingOrder;
        Material material;
        public Material sharedMaterial { get { return material ?? defaultMaterial; } set { material = value; } }
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public override Bounds bounds
        {
            get
            {
                if (sprite == null) return base.bounds;
                Vector3 s = sprite.bounds.size, scale = transform.lossyScale;
                // The box is centred on the transform and sized by scale alone, ignoring the
                // sprite pivot and the object's rotation, whereas Unity gives the world-space box
                // around the rotated sprite.
                return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x * scale.x), Mathf.Abs(s.y * scale.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[0];
        public float startWidth = 1f, endWidth = 1f;
        public Color startColor = Color.white, endColor = Color.white;
        public int positionCount { get { return points.Length; } set { Array.Resize(ref points, value); } }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public int fontSize;
        public Color color = Color.white;
    }

    public class Animator : Behaviour
    {
        static readonly Dictionary<string, int> hashes = new Dictionary<string, int>();
        public static int StringToHash(string name)
        {
            int h;
            if (!hashes.TryGetValue(name, out h))
            {
                h = 17;
                foreach (char ch in name) h = h * 31 + ch;
                hashes[name] = h;
            }
            return h;
        }
        /// <summary>
        /// Does nothing, as there are no states to change, whereas Unity's Animator switches to the
        /// named state.
        /// </summary>
        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }

    public class Canvas : Behaviour { public int sortingOrder; }

    public class TextAsset : Object
    {
        internal string content;
        public TextAsset(string text) { content = text; }
        public string text { get { return content; } }
    }

    public class AudioClip : Object
    {
        public float length;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float volume = 1f;
        bool playing, paused;
        float playedUntilPause, startedAt;

        float Played { get { return paused ? playedUntilPause : playedUntilPause + Time.unscaledTime - startedAt; } }
        public bool isPlaying { get { return playing && !paused && clip != null && (loop || Played < clip.length); } }

        public void Play()
        {
            playing = true; paused = false;
            playedUntilPause = 0; startedAt = Time.unscaledTime;
            Debug.Log("[Audio] play " + (clip != null ? clip.name : "nothing") + (mute ? " (muted)" : "") + (loop ? " (loop)" : ""));
        }
        public void Stop() { playing = false; paused = false; }
        public void Pause() { if (playing && !paused) { playedUntilPause = Played; paused = true; } }
        public void UnPause() { if (paused) { paused = false; startedAt = Time.unscaledTime; } }
    }
}
