// Stand-in for the Unity engine: time, screen, input, the player's settings, assets and the Android bridge.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Scaled time: with timeScale 0, deltaTime is 0 and timeSinceLevelLoad holds.</summary>
    public static class Time
    {
        public static float deltaTime, timeSinceLevelLoad, timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 800, height = 480;
    }

    /// <summary>Set by the host each frame; the "down" states last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static bool mouseDown, mouseHeld;
        public static KeyCode keyDown;
        public static Touch[] touches = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }

    public static class Application
    {
        public static RuntimePlatform platform;
        public static bool isEditor => false;
        public static int loadedLevel { get; internal set; }
        internal static int? levelToLoad;

        /// <summary>The scene changes at the end of the frame.</summary>
        public static void LoadLevel(int index) => levelToLoad = index;
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>The player's settings, in memory for this run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void Save() { }
        public static void DeleteAll() => ints.Clear();
    }

    public static class Resources
    {
        /// <summary>A blank asset of the asked type, named after the file at Resources/path beside the program; null when there is none.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            var dir = Path.GetDirectoryName(file);
            if (!Directory.Exists(dir) || !Directory.GetFiles(dir, Path.GetFileName(file) + ".*").Any()) return null;
            var asset = (Object)Activator.CreateInstance(systemTypeInstance);
            asset.name = Path.GetFileName(file);
            return asset;
        }
    }

    public static class RenderSettings
    {
        public static float fogDensity;
    }

    /// <summary>A Java object of an Android plugin: there is no Java here, so each call prints the class, method and arguments.</summary>
    public class AndroidJavaObject
    {
        protected readonly string className;
        public AndroidJavaObject(string className) { this.className = className; }
        public void Call(string methodName, params object[] args) => Print(methodName, args);
        protected void Print(string methodName, object[] args) =>
            Console.WriteLine("Android " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(methodName, args);
            return (T)(object)new AndroidJavaObject(className);
        }
    }
}
