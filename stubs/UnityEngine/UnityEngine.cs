// Stand-in for the Unity engine, which no registry here serves: only the members that the game
// scripts call, plus the host's hooks (Application.levels, Application.RunFrame). It renders nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        /// <summary>Clones the object as NAME(Clone), with its active state and scale; the board's
        /// prefabs carry no components or children, so none are copied.</summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)");
            copy.SetActive(original.activeSelf);
            copy.transform.localScale = original.transform.localScale;
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            while (obj.transform.childCount > 0) Destroy(obj.transform.GetChild(0).gameObject);
            obj.transform.SetParent(null);
            GameObject.scene.Remove(obj);
        }

        /// <summary>The components of type T on the active objects of the loaded scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component =>
            GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public class GameObject : Object
    {
        /// <summary>Every object of the loaded scene, in the order it was made.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string name;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>As Unity: only an object active in the hierarchy is found.</summary>
        public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Canvas : Behaviour { }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            if (newParent == parent) return;
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    /// <summary>Saved to a file in the working folder, and read back at the next start.</summary>
    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> values = File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int value) ? value : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void Save() => File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));

        public static void DeleteAll()
        {
            values.Clear();
            File.Delete(file);
        }
    }

    public static class Application
    {
        public static int loadedLevel { get; private set; }

        /// <summary>Host hook: the builder of each build index's scene, in place of Unity's scene files.</summary>
        public static Action[] levels = new Action[0];

        /// <summary>Drops the loaded scene's objects, builds scene index, then calls Start on every
        /// MonoBehaviour of an active object.</summary>
        public static void LoadLevel(int index)
        {
            GameObject.scene.Clear();
            levels[index]();
            loadedLevel = index;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>()) call(behaviour, "Start");
        }

        /// <summary>Host hook: one frame, calling Update on every enabled MonoBehaviour of an active object.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
                if (behaviour.enabled) call(behaviour, "Update");
        }

        // Unity calls these by name, private ones too.
        static void call(MonoBehaviour behaviour, string method) =>
            behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, null);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        public static void InitState(int seed) => random = new System.Random(seed);
        public static int Range(int min, int max) => random.Next(min, max);
    }
}
