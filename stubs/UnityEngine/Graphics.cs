// Stand-in for the Unity engine's rendering, audio, animation and physics components. Textures
// keep real pixels (PNG and JPEG through SkiaSharp); the renderer draws nothing, so a camera's
// capture is blank; audio, Animator and ParticleSystem record what they were told; a BoxCollider
// marks a canvas object's rect for the trigger checks of the frame loop.
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width; this.height = height;
            pixels = new Color[width * height];
            for (int i = 0; i < pixels.Length; i++) pixels[i] = Color.white;
        }
        /// <summary>How many times Apply has been called.</summary>
        public int applied { get; private set; }

        internal Texture2D Copy() { var t = new Texture2D(width, height) { name = name }; t.pixels = (Color[])pixels.Clone(); return t; }

        public Color GetPixel(int x, int y)
        {
            x = Mathf.Clamp(x, 0, width - 1); y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }
        public void SetPixel(int x, int y, Color c)
        {
            if (x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = c;
        }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }
        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length) throw new ArgumentException("Array size must be at least width*height");
            pixels = (Color[])colors.Clone();
        }
        public void Apply() { applied++; }
        public void Resize(int w, int h) { width = w; height = h; pixels = new Color[w * h]; }

        /// <summary>Reads from RenderTexture.active, which the renderer leaves blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            // Fills the area with opaque black whatever RenderTexture.active holds; Unity copies
            // those pixels from the active render target.
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++) SetPixel(destX + x, destY + y, Color.black);
        }

        public bool LoadImage(byte[] data)
        {
            using (SKBitmap bmp = data == null || data.Length == 0 ? null : SKBitmap.Decode(data))
            {
                if (bmp == null) return false;
                Resize(bmp.Width, bmp.Height);
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        SKColor c = bmp.GetPixel(x, height - 1 - y);
                        pixels[y * width + x] = new Color32(c.Red, c.Green, c.Blue, c.Alpha);
                    }
                return true;
            }
        }

        public byte[] EncodeToPNG()
        {
            using (var bmp = new SKBitmap(width, height, SKColorType.Rgba8888, SKAlphaType.Unpremul))
            {
                for (int y = 0; y < height; y++)
                    for (int x = 0; x < width; x++)
                    {
                        Color32 c = pixels[y * width + x];
                        bmp.SetPixel(x, height - 1 - y, new SKColor(c.r, c.g, c.b, c.a));
                    }
                using (SKData png = bmp.Encode(SKEncodedImageFormat.Png, 100)) return png.ToArray();
            }
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            // The pivot argument is dropped and not kept on the sprite; Unity stores it as the
            // sprite's pivot.
            return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active { get; set; }
        public static RenderTexture GetTemporary(int width, int height) { return new RenderTexture { width = width, height = height }; }
        public static void ReleaseTemporary(RenderTexture temp) { }
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    /// <summary>World space is screen space here: a canvas object's position is its pixel position.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Gives the first Camera found on an active object; Unity looks for the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public RenderTexture targetTexture { get; set; }
        public int rendered { get; private set; }
        public void Render() { rendered++; }
        public Vector3 WorldToScreenPoint(Vector3 p) { return p; }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return p; }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode { get; set; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Stays true until Stop even though no sound plays, where Unity clears it once a
        /// non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        /// <summary>Every clip this source was told to play, in order.</summary>
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void Play() { isPlaying = true; played.Add(clip); }
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) { played.Add(c); }
        public void Stop() { isPlaying = false; }
    }

    public class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;
        /// <summary>The states it was told to play, in order.</summary>
        public readonly List<string> played = new List<string>();
        public void Play(string stateName) { played.Add(stateName); }
    }

    public class ParticleSystem : Component
    {
        public int plays { get; private set; }
        public bool isPlaying { get; private set; }
        public void Play() { plays++; isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Collider : Behaviour { }
    public class Rigidbody : Component
    {
        /// <summary>
        /// Defaults to false here, while a Unity Rigidbody starts with gravity on.
        /// </summary>
        public bool useGravity { get; set; }
    }
    public class BoxCollider : Collider { }
}
