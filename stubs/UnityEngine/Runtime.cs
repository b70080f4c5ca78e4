// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): scenes, time, input,
// screen, storage and the log. Plain C#, written from the scripts' calls; not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        public readonly List<GameObject> roots = new List<GameObject>();
        public bool loaded;
    }

    public struct Scene
    {
        internal readonly SceneData data;
        readonly string sceneName;
        internal Scene(string name) { sceneName = name; data = new SceneData(); }
        public string name { get { return sceneName; } }
        public bool isLoaded { get { return data != null && data.loaded; } }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        internal static void ResetEvents() { sceneLoaded = null; sceneUnloaded = null; }
        internal static void RaiseLoaded(Scene s, LoadSceneMode mode)
        {
            try { sceneLoaded?.Invoke(s, mode); } catch (Exception e) { EngineHost.LogException(e); }
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (Scene s in EngineHost.scenes) if (s.name == name) return s;
            return default(Scene);
        }

        /// <summary>The load completes on a later frame: the scene's objects wake, then sceneLoaded.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.pendingSceneOps.Add(() =>
            {
                if (mode == LoadSceneMode.Single) UnloadAll();
                Scene s = EngineHost.BuildScene(sceneName);
                op.isDone = true;
                RaiseLoaded(s, mode);
            });
            return op;
        }

        public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        static void UnloadAll()
        {
            foreach (Scene s in EngineHost.scenes.ToArray()) Unload(s);
        }

        static void Unload(Scene s)
        {
            EngineHost.DestroyScene(s);
            try { sceneUnloaded?.Invoke(s); } catch (Exception e) { EngineHost.LogException(e); }
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.pendingSceneOps.Add(() =>
            {
                Scene s = GetSceneByName(sceneName);
                if (s.isLoaded) Unload(s);
                op.isDone = true;
            });
            return op;
        }
    }
}

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; private set; }
        /// <summary>
        /// Here it is derived from the host's frame time times timeScale and is read-only, whereas
        /// Unity's fixedDeltaTime is a settable physics step that timeScale leaves unchanged.
        /// </summary>
        public static float fixedDeltaTime { get { return EngineHost.FrameTime * timeScale; } }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset() { time = 0; deltaTime = 0; unscaledDeltaTime = 0; timeScale = 1f; }
        internal static void Advance(float frameTime)
        {
            unscaledDeltaTime = frameTime;
            deltaTime = frameTime * timeScale;
            time += deltaTime;
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to standard output, whereas Unity's Debug.Log goes to its console and log file.
        /// </summary>
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Application
    {
        /// <summary>A folder of this machine: the GAME_DATA_PATH setting, else PersistentData under the
        /// working folder; the tests point it at a temporary folder.</summary>
        public static string persistentDataPath { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 here, whereas Unity reports the real screen or window
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout { get; set; }
    }

    /// <summary>Holds what the host sets (tilt, pointer, axes).</summary>
    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 acceleration { get; set; }
        public static Vector3 mousePosition { get; set; }
        /// <summary>
        /// An axis the host never set gives 0 here, whereas Unity throws for an axis missing from
        /// its input settings. SetAxis has no counterpart in Unity.
        /// </summary>
        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
        internal static void Reset() { axes.Clear(); acceleration = Vector3.zero; mousePosition = Vector3.zero; }
    }

    /// <summary>Preferences kept in a file under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

        internal static void Load()
        {
            values.Clear();
            if (!File.Exists(FilePath)) return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int tab = line.IndexOf('\t');
                if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            var lines = new List<string>();
            foreach (var pair in values) lines.Add(pair.Key + "\t" + pair.Value);
            File.WriteAllLines(FilePath, lines);
        }

        /// <summary>
        /// Every set rewrites the whole file, whereas Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, string value) { values[key] = value; Save(); }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue; }
        public static void SetFloat(string key, float value) { Set(key, value.ToString("R", CultureInfo.InvariantCulture)); }
        public static void DeleteAll() { values.Clear(); Save(); }
    }
}
