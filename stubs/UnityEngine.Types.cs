// Stand-in for the rest of the Unity API that the scripts call (UnityEngine, .UI, .Events,
// .SceneManagement): values, logging, settings, master data, time, input, the camera, the Android
// device bridge, sound and UI. Devices (the Android plugin, speakers) only log what they are asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine.Events;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    // Kept as Euler angles: enough for the flat rotations of a 2D game.
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; private set; }
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
        /// <summary>
        /// Unity's float Range can also return max. Here NextDouble stays below 1, so max itself
        /// never comes back.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        /// <summary>Set by the host: a development build.</summary>
        public static bool isDebugBuild { get; set; }
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context is ignored here. In Unity it marks the object that the message belongs to in
        /// the editor.
        /// </summary>
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        public static void Break() { Console.WriteLine("Debug.Break: the editor pauses here"); }
    }

    // Kept in a file beside the player, as a device keeps them between starts.
    public static class PlayerPrefs
    {
        private const string file = "PlayerPrefs.json";
        internal static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs
        {
            get { return prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>(); }
        }

        /// <summary>
        /// Each set rewrites the whole file at once. Unity keeps changes in memory until
        /// PlayerPrefs.Save or a normal quit.
        /// </summary>
        private static void Set(string key, string value)
        {
            Prefs[key] = value;
            File.WriteAllText(file, JsonSerializer.Serialize(prefs));
        }

        public static void SetInt(string key, int value) { Set(key, value.ToString()); }
        public static int GetInt(string key, int defaultValue = 0) { return Prefs.TryGetValue(key, out string v) ? int.Parse(v) : defaultValue; }
        public static void SetString(string key, string value) { Set(key, value); }
        public static string GetString(string key, string defaultValue = "") { return Prefs.TryGetValue(key, out string v) ? v : defaultValue; }
        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
        public static void DeleteAll() { Prefs.Clear(); File.Delete(file); }
    }

    // Assets are JSON files under Resources/ beside the player; "m_Script" names the class to fill.
    public static class Resources
    {
        internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (cache.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            string json = File.ReadAllText(file);
            string script = JsonDocument.Parse(json).RootElement.GetProperty("m_Script").GetString();
            Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(script)).First(t => t != null);
            asset = (Object)JsonSerializer.Deserialize(json, type, new JsonSerializerOptions { IncludeFields = true });
            asset.name = Path.GetFileName(path);
            return cache[path] = asset;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    public static class Input
    {
        /// <summary>
        /// Only button 0 can read as held here, while Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && Host.mouseDown; }
    }

    public static class Application
    {
        public static string productName = "Game";
    }

    public class Camera : Component
    {
        public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(); } }
    }

    // The Android device: each Java object made and each call is logged with its arguments.
    public class AndroidJavaObject : IDisposable
    {
        private readonly string className;

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Debug.Log("[Android] new " + className + "(" + string.Join(", ", args) + ")");
        }

        /// <summary>
        /// This only logs the call, where Unity runs the Java method on the device. Dispose below
        /// likewise releases nothing.
        /// </summary>
        public void Call(string methodName, params object[] args)
        {
            Debug.Log("[Android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }

        public void Dispose() { }
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is dropped, while Unity keeps it on the sprite.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect }; }
    }

    public class AudioClip : Object { }

    // The speaker: logs what it plays.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() { Debug.Log("[Audio] " + name + " plays " + clip); }
        public void PlayOneShot(AudioClip oneShot) { Debug.Log("[Audio] " + name + " plays once " + oneShot); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text; }

    public class Image : Component { public Sprite sprite; }

    public class Button : Component { public UnityEvent onClick = new UnityEvent(); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase { }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        private UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        private UnityAction<T0> calls;
        public void AddListener(UnityAction<T0> call) { calls += call; }
        public void Invoke(T0 arg0) { calls?.Invoke(arg0); }
    }

    [Serializable]
    public class UnityEvent<T0, T1> : UnityEventBase
    {
        private UnityAction<T0, T1> calls;
        public void AddListener(UnityAction<T0, T1> call) { calls += call; }
        public void Invoke(T0 arg0, T1 arg1) { calls?.Invoke(arg0, arg1); }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal string name;
        public bool IsValid() { return Host.loaded.Contains(name); }
    }

    // Scenes load at the next frame once their activation is allowed; their content is registered
    // with Host.RegisterScene.
    public static class SceneManager
    {
        /// <summary>
        /// The mode is ignored, so Single does not unload the other scenes as it does in Unity.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation { scene = sceneName };
            Host.loads.Add(op);
            return op;
        }

        public static Scene GetSceneByName(string name) { return new Scene { name = name }; }

        public static void UnloadScene(string sceneName) { Host.UnloadScene(sceneName); }
    }
}
