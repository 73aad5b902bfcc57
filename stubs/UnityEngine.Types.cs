// Stand-in for the Unity engine (UnityEngine), which does not run here: its values, statics and plain
// components (math, time, random, input, platform, screen, saved preferences, physics bodies, animation, sound,
// renderers, inspector attributes), as far as the game's scripts and the host call them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public static Vector3 up => new Vector3(0f, 1f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 left => new Vector3(-1f, 0f, 0f);
        public static Vector3 right => new Vector3(1f, 0f, 0f);

        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>Kept as Euler angles: the game only resets rotations.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color clear => new Color(0f, 0f, 0f, 0f);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;

        public static float Sin(float f) => MathF.Sin(f);
        public static float Cos(float f) => MathF.Cos(f);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float PingPong(float t, float length)
        {
            t -= MathF.Floor(t / (length * 2f)) * length * 2f;
            return length - MathF.Abs(t - length);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    /// <summary>Unity's ranges: the int maximum is excluded.</summary>
    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        /// <summary>
        /// NextDouble never returns 1, while Unity's Random.value can be exactly 1.
        /// </summary>
        public static float value => (float)random.NextDouble();

        public static int Range(int minInclusive, int maxExclusive) =>
            maxExclusive > minInclusive ? random.Next(minInclusive, maxExclusive) : minInclusive;
    }

    /// <summary>Writes to standard error, the player log.</summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public enum RuntimePlatform { Android, WindowsPlayer, OSXPlayer, LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>Set by the host; the game's target is Android.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor => false;
        public static event Action quitting;

        /// <summary>
        /// Only logs the address; Unity would open it.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            quitting?.Invoke();
        }
    }

    public struct Resolution
    {
        public int width, height;
    }

    /// <summary>As in Unity, a change of mode or size takes effect at the end of the frame.</summary>
    public static class Screen
    {
        static int wantedWidth = 1080, wantedHeight = 1920;
        static bool full, wantedFull;

        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;
        /// <summary>
        /// A fixed 1920 by 1080 in this stub, whatever is set, while Unity reports the display's
        /// current mode.
        /// </summary>
        public static Resolution currentResolution => new Resolution { width = 1920, height = 1080 };
        public static bool fullScreen { get => full; set => wantedFull = value; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Debug.Log("Screen.SetResolution " + width + "x" + height + (fullscreen ? " full screen" : " windowed"));
            wantedWidth = width;
            wantedHeight = height;
            wantedFull = fullscreen;
        }

        internal static void Apply()
        {
            width = wantedWidth;
            height = wantedHeight;
            full = wantedFull;
        }
    }

    public enum KeyCode { None, Escape }

    /// <summary>Set by the host before each frame.</summary>
    public static class Input
    {
        public static int touchCount { get; set; }
        public static bool mouseButtonDown;
        public static KeyCode keyDown;

        /// <summary>
        /// Only button 0 can read as pressed here, while Unity reports every mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    /// <summary>Kept in memory and in playerprefs.txt in the working directory: read on first use, written on each set.</summary>
    public static class PlayerPrefs
    {
        const string file = "playerprefs.txt";
        static Dictionary<string, string> prefs;

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue) =>
            Prefs.TryGetValue(key, out var v) && int.TryParse(v, CultureInfo.InvariantCulture, out var i) ? i : defaultValue;

        public static float GetFloat(string key, float defaultValue) =>
            Prefs.TryGetValue(key, out var v) && float.TryParse(v, CultureInfo.InvariantCulture, out var f) ? f : defaultValue;

        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetFloat(string key, float value) => Set(key, value.ToString(CultureInfo.InvariantCulture));

        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            prefs = new Dictionary<string, string>();
            File.Delete(file);
        }

        static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllLines(file, Prefs.Select(p => p.Key + "\t" + p.Value));
        }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    public class HideInInspector : Attribute { }

    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezeRotation = 112 }

    public enum RigidbodyInterpolation { None, Interpolate }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    /// <summary>A body of mass 1, moved by Engine's physics step.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public float drag;
        public bool useGravity = true, isKinematic;
        public RigidbodyConstraints constraints;
        public RigidbodyInterpolation interpolation;
        internal List<Collider> touching = new List<Collider>();

        /// <summary>
        /// Changes velocity at once, scaled by Time.deltaTime for Force and Acceleration and added
        /// as is for Impulse and VelocityChange; Unity instead queues forces for its physics step
        /// and divides them by mass. Example: (0, 0, 6) as Force over a 0.02 s frame adds 0.12 to
        /// velocity.z.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += mode == ForceMode.Force || mode == ForceMode.Acceleration ? force * Time.deltaTime : force;
    }

    /// <summary>A box of the given size around its object's position.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// Every collider here, capsules included, is an axis-aligned box of its size, ignoring
        /// rotation and scale; Unity's base Collider has no size. Boxes 1 and 14 wide overlap in x
        /// only while their centres are less than 7.5 apart.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            var d = transform.position - other.transform.position;
            var s = (size + other.size) * 0.5f;
            return MathF.Abs(d.x) < s.x && MathF.Abs(d.y) < s.y && MathF.Abs(d.z) < s.z;
        }
    }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    /// <summary>Keeps its parameters.</summary>
    public class Animator : Behaviour
    {
        /// <summary>
        /// Only stores parameter values; unlike Unity's Animator, no state machine runs.
        /// </summary>
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
        public int GetInteger(string name) => parameters.TryGetValue(name, out var v) ? (int)v : 0;
    }

    /// <summary>Keeps the clip it last played.</summary>
    public class Animation : Behaviour
    {
        public string clip;

        public void Play(string animation) => clip = animation;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume, pitch;
        public bool loop;

        /// <summary>
        /// Logs instead of playing any sound.
        /// </summary>
        public void Play() => Debug.Log("AudioSource.Play " + clip.name);

        public void Stop() => Debug.Log("AudioSource.Stop " + clip.name);
    }

    public class Camera : Behaviour { }

    public class MeshRenderer : Behaviour { }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }
}
