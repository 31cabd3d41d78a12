// Stand-in for the Unity engine's value types and static services (Vector3, Quaternion, Time,
// Random, Input, Debug, PlayerPrefs, Application, SceneManager, Screen, Cursor). Not the engine:
// only what src/ calls; the host side in EngineHost.cs drives it. See README.md.
using System.Collections.Generic;

namespace UnityEngine
{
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

        public static Vector3 up
        {
            get { return new Vector3(0f, 1f, 0f); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return (float)System.Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }
    }

    // Holds a rotation as Euler angles in degrees; no quaternion arithmetic is needed here.
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; }

        internal Quaternion(Vector3 eulerAngles)
        {
            this.eulerAngles = eulerAngles;
        }
    }

    public static class Time
    {
        public static float timeScale { get; set; } = 1f;

        // The frame's time times timeScale.
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        internal static readonly System.Random source = new System.Random();

        // Both ends can come out.
        public static float Range(float min, float max)
        {
            return min + (max - min) * (source.Next(0, 1 << 24) / (float)((1 << 24) - 1));
        }

        // max is left out.
        public static int Range(int min, int max)
        {
            return source.Next(min, max);
        }
    }

    public enum KeyCode
    {
        W, A, S, D, Q, E,
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            // Messages go to EngineHost.Log for the host to read, not to a console as in Unity.
            EngineHost.Log.Add(message?.ToString());
        }

        public static void LogError(object message)
        {
            EngineHost.Log.Add("Error: " + message);
        }

        public static void LogWarning(object message)
        {
            EngineHost.Log.Add("Warning: " + message);
        }
    }

    // Kept in memory for one run of the game; missing keys give 0 and "".
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return values.TryGetValue(key, out object v) && v is int i ? i : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            return values.TryGetValue(key, out object v) && v is string s ? s : "";
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }
    }

    public static class Application
    {
        public static int loadedLevel
        {
            get { return EngineHost.activeIndex; }
        }

        public static string loadedLevelName
        {
            get { return EngineHost.activeName; }
        }

        public static void LoadLevel(int index)
        {
            // The index is not checked: one past the build list makes the next Step throw when it
            // reads the list, where Unity logs an error and loads nothing; a negative one loads
            // nothing.
            EngineHost.pendingLoad = index;
        }

        public static void LoadLevel(string name)
        {
            EngineHost.pendingLoad = EngineHost.IndexOf(name);
        }

        public static void OpenURL(string url)
        {
            EngineHost.OpenedUrls.Add(url);
        }

        public static void Quit()
        {
            // Only raises a flag for the host, and the run goes on, where a built Unity player
            // would close.
            EngineHost.QuitAsked = true;
        }
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum CursorLockMode
    {
        None, Locked,
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings
        {
            get { return EngineHost.buildList.Count; }
        }

        public static void LoadScene(string sceneName)
        {
            EngineHost.pendingLoad = EngineHost.IndexOf(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeName, buildIndex = EngineHost.activeIndex };
        }
    }
}
