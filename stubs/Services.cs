// Stand-in for the Unity engine's services: Time, Input, PlayerPrefs, Application, Debug,
// Resources and SceneManagement.SceneManager. Time runs on EngineLoop's frames, input comes from
// the host, PlayerPrefs are kept in memory, and there are no asset files: Resources gives a blank
// placeholder asset of the asked name.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return EngineLoop.frameTime; } }
    }

    public static class Input
    {
        static bool keyDown;
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool anyKeyDown { get { return keyDown; } }

        public static float GetAxis(string axisName)
        {
            float value;
            axes.TryGetValue(axisName, out value);
            return value;
        }

        /// <summary>The host's key press, seen during the next frame.</summary>
        public static void PressKey()
        {
            keyDown = true;
        }

        /// <summary>The host's axis, held until changed.</summary>
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        internal static void EndFrame()
        {
            keyDown = false;
        }

        internal static void Reset()
        {
            keyDown = false;
            axes.Clear();
        }
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, string> values = new Dictionary<string, string>();

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return values.TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        ChineseSimplified,
        English,
        Unknown
    }

    public static class Application
    {
        // From the machine's culture: Chinese with the simplified script is ChineseSimplified.
        public static SystemLanguage systemLanguage
        {
            get
            {
                CultureInfo culture = CultureInfo.CurrentUICulture;
                switch (culture.TwoLetterISOLanguageName)
                {
                    case "zh":
                        return culture.Name.Contains("Hans") || culture.Name.EndsWith("CN") || culture.Name.EndsWith("SG") ? SystemLanguage.ChineseSimplified : SystemLanguage.Chinese;
                    case "en":
                        return SystemLanguage.English;
                    default:
                        return SystemLanguage.Unknown;
                }
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine("[" + EngineLoop.time.ToString("0.00", CultureInfo.InvariantCulture) + "s] " + message);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object, new()
        {
            T asset = new T();
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            return asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public enum LoadSceneMode
    {
        Single
    }

    public static class SceneManager
    {
        static string pending;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        // The load completes at the start of the next frame, as in the engine.
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }

        internal static void LoadPending()
        {
            if (pending == null)
                return;
            string sceneName = pending;
            pending = null;
            foreach (GameObject go in GameObject.all.ToArray())
                if (go.transform.parent == null && !go.keep)
                    Object.DestroyNow(go);
            Debug.Log("scene " + sceneName);
            if (sceneLoaded != null)
                sceneLoaded(new Scene { name = sceneName }, LoadSceneMode.Single);
        }

        internal static void Reset()
        {
            pending = null;
            sceneLoaded = null;
        }
    }
}
