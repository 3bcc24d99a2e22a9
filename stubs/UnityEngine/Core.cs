// Stand-in for the Unity engine (UnityEngine core): value types, assets, Debug, Application, PlayerPrefs,
// Resources, Screen, Input, clipboard, audio source, Android JNI and WWW, on a desktop with no device.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            return "(" + x.ToString("F2", c) + ", " + y.ToString("F2", c) + ", " + z.ToString("F2", c) + ")";
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public Vector2 position
        {
            get { return new Vector2(x, y); }
        }

        public Vector2 size
        {
            get { return new Vector2(width, height); }
        }

        public static bool operator ==(Rect a, Rect b)
        {
            return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
        }

        public static bool operator !=(Rect a, Rect b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Rect r && this == r;
        }

        public override int GetHashCode()
        {
            return HashCode.Combine(x, y, width, height);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public enum DeviceOrientation
    {
        Unknown,
        Portrait,
        PortraitUpsideDown,
        LandscapeLeft,
        LandscapeRight,
        FaceUp,
        FaceDown
    }

    public class Sprite : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Raise(message?.ToString() ?? "Null", LogType.Log);
        }

        public static void LogError(object message)
        {
            Application.Raise(message?.ToString() ?? "Null", LogType.Error);
        }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        internal static bool quitting;

        public static int targetFrameRate { get; set; } = -1;

        public static string version
        {
            get { return "3.6.0"; }
        }

        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "JalteRix", "BreakPro");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static string dataPath
        {
            get { return AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar); }
        }

        internal static void Raise(string message, LogType type)
        {
            logMessageReceived?.Invoke(message, "", type);
        }

        public static void Quit()
        {
            if (quitting)
                return;
            quitting = true;
            foreach (MonoBehaviour b in Engine.behaviours.ToArray())
                if (!b.destroyed)
                    Engine.Send(b, "OnApplicationQuit");
            PlayerPrefs.Save();
            Engine.quit = true;
        }

        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL: " + url);
        }
    }

    public static class PlayerPrefs
    {
        private class Store
        {
            public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
        }

        private static Store store;
        private static bool changed;

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); }
        }

        private static Store Data
        {
            get
            {
                if (store == null)
                {
                    string file = FilePath;
                    store = File.Exists(file) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(file)) : new Store();
                    changed = false;
                }
                return store;
            }
        }

        internal static void Drop()
        {
            store = null;
            changed = false;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Data.strings.Remove(key);
            Data.ints[key] = value;
            changed = true;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Data.ints.Remove(key);
            Data.strings[key] = value;
            changed = true;
        }

        public static void Save()
        {
            if (store == null || !changed)
                return;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(store, new JsonSerializerOptions { WriteIndented = true }));
            changed = false;
        }

        public static void DeleteAll()
        {
            store = new Store();
            changed = false;
            string file = FilePath;
            if (File.Exists(file))
                File.Delete(file);
        }
    }

    public static class Resources
    {
        public static Object Load(string path, Type systemTypeInstance)
        {
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            string dir = Path.GetDirectoryName(full);
            string stem = Path.GetFileName(full);
            if (!Directory.Exists(dir))
                return null;
            string found = null;
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) == stem && (found == null || string.CompareOrdinal(file, found) < 0))
                    found = file;
            }
            if (found == null)
                return null;
            if (systemTypeInstance == typeof(TextAsset))
                return new TextAsset { name = stem, text = File.ReadAllText(found) };
            if (systemTypeInstance == typeof(Sprite))
                return new Sprite { name = stem };
            return null;
        }
    }

    public static class Screen
    {
        public static int width
        {
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }

        public static Rect safeArea
        {
            get { return new Rect(0, 0, 1920, 1080); }
        }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button)
        {
            return Engine.mouseDown.Contains(button);
        }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
    }

    public static class AndroidJNI
    {
        public static IntPtr FindClass(string name)
        {
            return IntPtr.Zero;
        }

        public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig)
        {
            return IntPtr.Zero;
        }

        public static int GetStaticIntField(IntPtr clazz, IntPtr fieldID)
        {
            return 0;
        }
    }

    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    internal class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Events
{
    internal class NamespacePlaceholder
    {
    }
}

namespace UnityEngine.Serialization
{
    internal class NamespacePlaceholder
    {
    }
}

namespace SimpleSQL
{
    internal class NamespacePlaceholder
    {
    }
}
