// Stand-in for the Unity engine's player loop: loads the scenes that the host (example/) builds in code
// and runs the scripts' messages in the engine's order. It is not the engine.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The scenes in build order: a name and the code that builds its objects.</summary>
        public static readonly List<(string name, Action build)> Scenes = new List<(string, Action)>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static TextWriter Out = Console.Out;
        public static System.Random Rng = new System.Random();
        public static bool QuitCalled;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static int pendingLevel = -1;

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The loaded scene's objects, children included.</summary>
        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>A new run: memory, time and the scripts' static fields start afresh, then scene 0 loads.</summary>
        public static void Start()
        {
            PlayerPrefs.keys.Clear();
            keys.Clear();
            QuitCalled = false;
            Time.timeScale = 1;
            Time.frameCount = 0;
            AudioListener.volume = 1;
            var scripts = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(n => n.Name == typeof(Engine).Assembly.GetName().Name))
                .SelectMany(a => a.GetTypes()).Where(t => t.IsSubclassOf(typeof(MonoBehaviour)));
            foreach (var f in scripts.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            Load(0);
        }

        /// <summary>One frame: Start where due, Update, LateUpdate, then destroys and a scene load. True when a scene loaded.</summary>
        public static bool Frame()
        {
            Time.frameCount++;
            var scripts = Scripts().ToList();
            foreach (var s in scripts.Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
            foreach (var s in scripts.Where(Running)) Call(s, "Update");
            foreach (var s in scripts.Where(Running)) Call(s, "LateUpdate");
            foreach (var go in destroyed) { go.transform.parent = null; Prefab(go); }
            destroyed.Clear();
            if (pendingLevel < 0) return false;
            Load(pendingLevel);
            return true;
        }

        /// <summary>Makes an object a prefab: outside the scene, running nothing until cloned.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (var t in Tree(go.transform)) objects.Remove(t.gameObject);
            return go;
        }

        /// <summary>Sends a message (OnTriggerEnter, OnCollisionEnter, ...) to the object's scripts.</summary>
        public static void Send(GameObject go, string message, object argument)
        {
            foreach (var s in go.components.OfType<MonoBehaviour>().ToList()) Call(s, message, argument);
        }

        /// <summary>The scripts of the scene's active objects; Awake runs on any that has not had it.</summary>
        public static IEnumerable<MonoBehaviour> Scripts()
        {
            var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts.Where(s => !s.awoken)) { s.awoken = true; Call(s, "Awake"); }
            return scripts;
        }

        static bool Running(MonoBehaviour s) => s.enabled && s.gameObject.activeInHierarchy;

        static void Load(int level)
        {
            pendingLevel = -1;
            objects = new List<GameObject>();
            Application.loadedLevel = level;
            Scenes[level].build();
            Scripts();
        }

        static void Call(MonoBehaviour s, string method, params object[] args)
        {
            try { s.GetType().GetMethod(method, AnyInstance)?.Invoke(s, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        static IEnumerable<Transform> Tree(Transform t) => new[] { t }.Concat(t.children.SelectMany(Tree));

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = Copy(original, map);
            foreach (var c in map.Values.OfType<Component>())
                for (var type = c.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var f in type.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var own)) f.SetValue(c, own);
            Scripts();
            return clone;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var go = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            map[original] = go;
            map[original.transform] = go.transform;
            go.transform.localPosition = original.transform.localPosition;
            go.transform.localRotation = original.transform.localRotation;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) Copy(child.gameObject, map).transform.parent = go.transform;
            return go;
        }
    }
}
