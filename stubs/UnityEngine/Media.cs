// Stand-in for the game engine's devices and media (sound, animation, movies, textures, webcam,
// lights, renderers, location, gyroscope, downloads, quality): plain, written from the game's callers.
// Nothing is drawn or heard: each thing the game asks for logs one line through Engine.Log.
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1;
        // Only what Play started counts; a one-shot is not playing.
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = clip != null;
            if (isPlaying) Engine.Log("[sound] " + clip.name);
        }
        public void Stop()
        {
            if (isPlaying) Engine.Log("[sound] stop " + clip.name);
            isPlaying = false;
        }
        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null) Engine.Log("[sound] " + clip.name);
        }
    }

    public class Animation : Behaviour
    {
        /// <summary>
        /// Both overloads only log and always return true here; Unity's Animation.Play returns
        /// false when the animation cannot be played, as when there is no clip of that name.
        /// </summary>
        public bool Play() { Engine.Log("[anim] play"); return true; }
        public bool Play(string animation) { Engine.Log("[anim] " + animation); return true; }
        public void CrossFade(string animation) { Engine.Log("[anim] " + animation); }
    }

    public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class Handheld
    {
        public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode)
        {
            Engine.Log("[movie] " + path);
            return true;
        }
    }

    public class Texture : Object
    {
        public int width { get; set; } = 64;
        public int height { get; set; } = 64;
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public struct WebCamDevice
    {
        public string name { get; internal set; }
    }

    public class WebCamTexture : Texture
    {
        public WebCamTexture(int requestedWidth, int requestedHeight) { width = requestedWidth; height = requestedHeight; }

        /// <summary>
        /// Always one fixed device here, where Unity lists the cameras actually attached, which may
        /// be none.
        /// </summary>
        public static WebCamDevice[] devices { get { return new[] { new WebCamDevice { name = "camera stand-in" } }; } }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; Engine.Log("[webcam] play"); }
        public void Stop() { isPlaying = false; Engine.Log("[webcam] stop"); }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1;
    }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
    }

    public class Renderer : Component
    {
        Material _material;
        public bool enabled { get; set; } = true;
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
    }

    public class Skybox : Behaviour
    {
        public Material material { get; set; }
    }

    public static class RenderSettings
    {
        public static Color ambientLight { get; set; }
    }

    public class Font : Object { }

    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }

    public struct LocationInfo
    {
        public float latitude { get; internal set; }
        public float longitude { get; internal set; }
    }

    // This machine has no GPS: starting fails.
    public class LocationService
    {
        public LocationServiceStatus status { get; private set; }
        public LocationInfo lastData { get; private set; }
        public void Start() { Engine.Log("[gps] start"); status = LocationServiceStatus.Failed; }
        public void Stop() { Engine.Log("[gps] stop"); status = LocationServiceStatus.Stopped; }
    }

    public class Gyroscope
    {
        public bool enabled { get; set; }
    }

    // No network here: only a file:// url can be found.
    public class WWW
    {
        public string error { get; private set; }

        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            Engine.Log("[www] " + url);
            WWW www = new WWW();
            if (!url.StartsWith("file://")) www.error = "no network";
            else if (!File.Exists(url.Substring(7))) www.error = "file not found: " + url.Substring(7);
            return www;
        }
    }

    public static class QualitySettings
    {
        public static int masterTextureLimit { get; set; }
    }
}
