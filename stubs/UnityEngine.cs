// Stand-in for the Unity engine, which can't run here: only what the game's scripts use, and the engine's
// player loop (Awake, Start, Update), which example/ drives in the engine's place.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        // Copies the original onto a new object under parent; the components that its fields hold from
        // its own children are copied too, as a prefab's children are.
        public static T Instantiate<T>(T original, Transform parent) where T : Component
        {
            var copy = (T)original.MemberwiseClone();
            var gameObject = new GameObject();
            gameObject.SetActive(original.gameObject.activeSelf);
            gameObject.transform.parent = parent;
            gameObject.Attach(copy);
            foreach (var field in original.GetType().GetFields())
                if (field.GetValue(original) is Component child && child.transform.parent == original.transform)
                    field.SetValue(copy, Instantiate(child, copy.transform));
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Transform parent;
    }

    public class GameObject : Object
    {
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        public GameObject gameObject => this;

        public GameObject() => transform = AddComponent<Transform>();

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new() => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is MonoBehaviour behaviour) MonoBehaviour.scene.Add(behaviour);
            return component;
        }
    }

    public class MonoBehaviour : Component
    {
        // Every behaviour of the scene, in the order it was made.
        public static readonly List<MonoBehaviour> scene = new List<MonoBehaviour>();
        bool awoken, started;

        // One frame of the player loop on the active objects: Awake for new behaviours, Start before
        // their first Update, then Update, whether these are public or private.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            var active = scene.Where(behaviour => behaviour.gameObject.activeSelf).ToList();
            foreach (var behaviour in active.Where(behaviour => !behaviour.awoken))
            {
                behaviour.awoken = true;
                behaviour.Call("Awake");
            }
            foreach (var behaviour in active.Where(behaviour => !behaviour.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in active) behaviour.Call("Update");
        }

        void Call(string name) => GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IdleClicker");
    }

    // Kept in a file under Application.persistentDataPath, so that a second start reads what the first wrote.
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath))
            : new Dictionary<string, string>();

        public static bool HasKey(string key) => Read().ContainsKey(key);

        public static string GetString(string key) => Read().GetValueOrDefault(key, "");

        public static void SetString(string key, string value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }
    }

    // Public fields, as Unity's serializer saves them.
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.UI
{
    public class ScrollRect : Component
    {
        public Vector2 normalizedPosition;
    }

    public class Toggle : Component
    {
        public bool isOn;
    }
}
