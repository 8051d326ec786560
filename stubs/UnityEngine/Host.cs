// Stands in for the Unity engine: input, screen, saved values, scene loads and UI text. The example
// and the tests set the input and the screen as a device would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static bool isEditor;
    }

    public static class Screen
    {
        public static int width;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // Whether each mouse button is held now; Down and Up compare it with the frame before.
        public static readonly bool[] mouseHeld = new bool[3];
        internal static readonly bool[] mouseHeldBefore = new bool[3];
        public static readonly List<Touch> touches = new List<Touch>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => mouseHeld[button];
        public static bool GetMouseButtonDown(int button) => mouseHeld[button] && !mouseHeldBefore[button];
        public static bool GetMouseButtonUp(int button) => !mouseHeld[button] && mouseHeldBefore[button];
    }

    // Int values by key, saved as "key value" lines in a file in the working folder.
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static Dictionary<string, int> values;

        private static Dictionary<string, int> Values => values ??= File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(FileName, Values.Select(p => p.Key + " " + p.Value));
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.sceneToLoad = sceneName;
            }
            else
            {
                Console.Error.WriteLine($"Scene '{sceneName}' couldn't be loaded: no scene has that name.");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
