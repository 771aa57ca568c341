// Stand-in for the Unity engine (UnityEngine and UnityEngine.UI): only the members that src/ calls.
// Engine.cs runs the frame loop; no rendering, physics or sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color red => new Color(1, 0, 0);
        public static Color green => new Color(0, 1, 0);
        public static Color black => new Color(0, 0, 0);
        public static Color white => new Color(1, 1, 1);
        public static Color yellow => new Color(1, 0.92156863f, 0.015686275f);
        public override string ToString() => $"RGBA({r}, {g}, {b}, {a})";
    }

    public enum KeyCode { Escape }
    public enum RenderingPath { Forward }

    public class Object
    {
        public string name;
        internal Object Copy() => (Object)MemberwiseClone();

        /// <summary>Clones a GameObject with its children and scripts; Awake runs on the clone at once.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var clone = Engine.Clone((GameObject)original);
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            return clone;
        }

        /// <summary>
        /// This stub casts to GameObject, so passing a component throws, unlike Unity, which
        /// destroys just that component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    /// <summary>A child's world position is its parent's plus its local one; rotations are only stored.</summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Quaternion rotation { get => localRotation; set => localRotation = value; }
    }

    public class Behaviour : Component { public bool enabled = true; }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public static void print(object message) => Debug.Log(message);
    }

    public class Camera : Behaviour
    {
        public RenderingPath renderingPath;
        /// <summary>
        /// This stub ignores the camera's enabled flag, unlike Unity, which returns only an enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioSource : Behaviour { public float volume = 1; public bool mute; }
    public static class AudioListener { public static float volume = 1; }
    public class ParticleEmitter : Component { public bool emit; public float minEmission, maxEmission; }
    public class Material : Object { public Color color = Color.white; }
    public class Collider : Component { }
    public class Collision { public GameObject gameObject; }

    public static class Debug
    {
        public static void Log(object message) => Engine.Out.WriteLine(message);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// This stub uses a fixed 30 frames per second, unlike Unity, which measures each frame's
        /// real duration before scaling it.
        /// </summary>
        public static float deltaTime => timeScale / 30f;
        public static int frameCount { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.keys.Contains(key);
    }

    /// <summary>Keys live in memory for the run; a key never set reads 0.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> keys = new Dictionary<string, object>();
        public static int GetInt(string key) => keys.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static float GetFloat(string key) => keys.TryGetValue(key, out var v) && v is float f ? f : 0;
        public static void SetInt(string key, int value) => keys[key] = value;
        public static void SetFloat(string key, float value) => keys[key] = value;
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.pendingLevel = index;
        /// <summary>
        /// An unknown name gives index -1 in this stub, which Frame treats as no load at all.
        /// </summary>
        public static void LoadLevel(string name) => Engine.pendingLevel = Engine.Scenes.FindIndex(s => s.name == name);
        public static void Quit() => Engine.QuitCalled = true;
        public static void OpenURL(string url) => Engine.Out.WriteLine("open " + url);
    }

    public static class Random
    {
        /// <summary>min &lt;= r &lt; max; equal bounds give min; reversed bounds give max &lt; r &lt;= min.</summary>
        public static int Range(int min, int max) => min <= max ? Engine.Rng.Next(min, max) : min - Engine.Rng.Next(0, min - max);
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float Max(float a, float b) => a > b ? a : b;
        public static float Repeat(float t, float length) => Clamp(t - (float)Math.Floor(t / length) * length, 0, length);

        public static int ClosestPowerOfTwo(int value)
        {
            int next = 1;
            while (next < value) next <<= 1;
            int previous = next >> 1;
            return value - previous < next - value ? previous : next;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }
    public class Image : Behaviour { public Color color = Color.white; }
    public class Scrollbar : Behaviour { public float value; }
    public class Toggle : Behaviour { public bool isOn; }
}
