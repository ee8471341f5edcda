// Stand-in for the engine's device side: Time, Debug, Screen, Input and Touch (fed by the host),
// PlayerPrefs (kept in a file in the user's data folder), Application and AsyncOperation.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Set by the host.
    /// </summary>
    public static class Screen
    {
        public static int width = 1334;
        public static int height = 750;
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 deltaPosition;
    }

    /// <summary>
    /// The host sets the touches and the mouse's state each frame.
    /// </summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static bool mouseButtonDown, mouseButton;
        public static Vector2 mouseAxes;

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseButtonDown;

        public static bool GetMouseButton(int button) => button == 0 && mouseButton;

        public static float GetAxis(string axisName) => axisName == "Mouse X" ? mouseAxes.x : mouseAxes.y;

        public static void ResetInputAxes()
        {
            touches = new Touch[0];
            mouseButtonDown = mouseButton = false;
            mouseAxes = new Vector2(0f, 0f);
        }
    }

    /// <summary>
    /// Saved to a file in the user's data folder, outside the project, that the next run reads.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "adventure-scripts", "prefs.txt");
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
            : new Dictionary<string, string>();

        public static string GetString(string key) => Values.TryGetValue(key, out string value) ? value : "";

        public static void SetString(string key, string value)
        {
            Values[key] = value;
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public enum SystemLanguage
    {
        English,
        Korean,
        Unknown
    }

    public class AsyncOperation
    {
        public bool isDone => true;
    }

    public static class Application
    {
        /// <summary>
        /// The last level asked for; the host builds that scene.
        /// </summary>
        public static string loadedLevelName;

        public static SystemLanguage systemLanguage => CultureInfo.CurrentUICulture.TwoLetterISOLanguageName switch
        {
            "ko" => SystemLanguage.Korean,
            "en" => SystemLanguage.English,
            _ => SystemLanguage.Unknown
        };

        public static AsyncOperation LoadLevelAsync(string levelName)
        {
            Debug.Log("LoadLevelAsync : " + levelName);
            loadedLevelName = levelName;
            return new AsyncOperation();
        }
    }
}
