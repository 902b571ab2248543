// Stand-in for the Unity engine's audio, rendering and animation components. There is no sound
// card or renderer: AudioSource records what it plays (into the host's log) and stays "playing"
// for the clip's length; Renderer, Material, Animator and ParticleSystem keep what is set on them;
// a texture read from the screen is a blank (black) image of the size read, and encodes as a real PNG.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace UnityEngine
{
    /// <summary>A blank placeholder clip: a name and a length (UNITY_CLIP_LENGTH seconds by default).</summary>
    public class AudioClip : Object
    {
        public float length;
        public AudioClip(string name) : this(name, DefaultLength) { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        static float DefaultLength => float.TryParse(Environment.GetEnvironmentVariable("UNITY_CLIP_LENGTH"),
            NumberStyles.Float, CultureInfo.InvariantCulture, out float l) ? l : 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        [SerializeField] float playingUntil = -1f;

        public bool isPlaying => enabled && gameObject.activeInHierarchy && (Time.time < playingUntil || (loop && playingUntil >= 0));
        public void Play()
        {
            if (clip == null) return;
            Record(clip);
            // The end time ignores pitch, while in Unity a clip played at pitch 2 ends in half its
            // length.
            playingUntil = Time.time + clip.length;
        }
        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null) return;
            Record(c);
            playingUntil = Math.Max(playingUntil, Time.time + c.length);
        }
        public void Stop() { playingUntil = -1f; }
        void Record(AudioClip c) => Engine.Log.Add("[sound] " + name + ": " + c.name + " (volume " + volume.ToString("0.##", CultureInfo.InvariantCulture) + ")");
    }

    public class AudioListener : Behaviour { }

    public class Texture : Object { public int width, height; }
    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
        /// <summary>
        /// Copies nothing, unlike Unity, which reads the given screen rectangle into the texture;
        /// so the PNG from EncodeToPNG stays black.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
        /// <summary>A PNG of the texture's size: 8-bit RGB, every pixel black (nothing draws here).</summary>
        public byte[] EncodeToPNG()
        {
            var pixels = new MemoryStream();
            using (var z = new ZLibStream(pixels, CompressionLevel.Fastest, true))
                for (int y = 0; y < height; y++) z.Write(new byte[1 + width * 3]);
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(png, "IHDR", BigEndian(width).Concat(BigEndian(height)).Concat(new byte[] { 8, 2, 0, 0, 0 }).ToArray());
            Chunk(png, "IDAT", pixels.ToArray());
            Chunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }
        static byte[] BigEndian(int v) => new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        static void Chunk(Stream png, string type, byte[] data)
        {
            byte[] typed = type.Select(c => (byte)c).Concat(data).ToArray();
            uint crc = 0xFFFFFFFF;
            foreach (byte b in typed)
            {
                crc ^= b;
                for (int k = 0; k < 8; k++) crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
            }
            png.Write(BigEndian(data.Length));
            png.Write(typed);
            png.Write(BigEndian((int)~crc));
        }
    }
    public enum TextureFormat { RGB24 }

    public class Material : Object
    {
        readonly Dictionary<string, object> props = new Dictionary<string, object>();
        public Material() { }
        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetColor(string name, Color value) => props[name] = value;
        public Color GetColor(string name) => props.TryGetValue(name, out object v) && v is Color c ? c : Color.white;
        public void SetFloat(string name, float value) => props[name] = value;
        public float GetFloat(string name) => props.TryGetValue(name, out object v) && v is float f ? f : 0f;
        public void SetTexture(string name, Texture value) => props[name] = value;
        public Texture GetTexture(string name) => props.TryGetValue(name, out object v) ? v as Texture : null;
        public void SetTextureOffset(string name, Vector2 value) => props[name + "_ST"] = value;
        /// <summary>The properties set on it, for the host's show command.</summary>
        public string Describe() => string.Join(", ", props.Select(kv => kv.Key + "=" + kv.Value));
    }

    public class Renderer : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Material sharedMaterial;
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public float GetFloat(string name) => parameters.TryGetValue(name, out object v) && v is float f ? f : 0f;
    }

    public class ParticleSystem : Component
    {
        public struct MainModule
        {
            readonly ParticleSystem owner;
            internal MainModule(ParticleSystem p) { owner = p; }
            public Color startColor { get => owner.startColor; set => owner.startColor = value; }
            public float startSize { get => owner.startSize; set => owner.startSize = value; }
            public bool loop { get => owner.loop; set => owner.loop = value; }
        }
        public Color startColor = Color.white;
        public float startSize = 1f;
        public bool loop;
        public bool playOnAwake = true;
        [SerializeField] bool playing;
        public int timesPlayed;
        public MainModule main => new MainModule(this);
        public bool isPlaying => playing;
        public bool isStopped => !playing;
        public void Play() { playing = true; timesPlayed++; }
        /// <summary>
        /// Both overloads that take withChildren ignore it, so child particle systems are not
        /// played or stopped with this one, as they are in Unity.
        /// </summary>
        public void Play(bool withChildren) => Play();
        public void Stop() { playing = false; }
        public void Stop(bool withChildren) => Stop();
        /// <summary>
        /// Pause clears playing, so isStopped turns true; in Unity a paused system reports isPaused
        /// and is not stopped.
        /// </summary>
        public void Pause() { playing = false; }
        public void Clear() { }
    }
}
