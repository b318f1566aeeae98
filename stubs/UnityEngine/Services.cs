// Stand-ins for Unity's static services (Time, Screen, Input, Debug, Application, PlayerPrefs,
// GUI, scene loading, analytics) and for its UI, event-system and social-platform namespaces.
// Input answers what the host set; scenes are recorded and logged, never loaded.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime { get; internal set; } = 0.02f;
        public static float time => (float)Host.time;
    }

    public static class Screen
    {
        public static int width = 800, height = 600;
    }

    public enum KeyCode { A, D, Space, UpArrow, DownArrow, LeftArrow, RightArrow, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5 }

    public static class Input
    {
        static KeyCode Code(string name) => name switch
        {
            "left" => KeyCode.LeftArrow, "right" => KeyCode.RightArrow, "up" => KeyCode.UpArrow,
            "down" => KeyCode.DownArrow, "space" => KeyCode.Space, _ => Enum.Parse<KeyCode>(name, true)
        };
        public static bool GetKey(KeyCode key) => Host.keys.Contains(key);
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key) && !Host.keysBefore.Contains(key);
        public static bool GetKeyUp(string name) => !Host.keys.Contains(Code(name)) && Host.keysBefore.Contains(Code(name));
        public static bool GetMouseButton(int button) => Host.mouse[button];
        public static bool GetMouseButtonDown(int button) => Host.mouse[button] && !Host.mouseBefore[button];
        public static Vector3 mousePosition => new Vector3(Host.mousePosition.x, Host.mousePosition.y, 0);
        public static Vector3 acceleration => Host.acceleration;
        /// <summary>
        /// An axis the host has not set gives 0 here, unlike Unity, which throws for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => Host.axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message?.ToString() ?? "Null", LogType.Log);
        public static void LogException(Exception exception) =>
            Application.Log(exception.GetType().Name + ": " + exception.Message, LogType.Exception);
        /// <summary>
        /// The Draw calls do nothing in this stub. Unity draws these lines in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        /// <summary>The scene asked for last; nothing is loaded.</summary>
        public static string loadedLevelName { get; set; } = "";
        public static int loadedLevel { get; set; }

        internal static void Reset() { logMessageReceived = null; loadedLevelName = ""; loadedLevel = 0; }

        internal static void Log(string message, LogType type)
        {
            Console.WriteLine(message);
            // The stack trace passed to listeners is always empty here, unlike Unity's callback.
            logMessageReceived?.Invoke(message, "", type);
        }

        public static void LoadLevel(string name) { loadedLevelName = name; Debug.Log("LoadLevel " + name); }
        public static void LoadLevel(int index) { loadedLevel = index; Debug.Log("LoadLevel " + index); }
        /// <summary>
        /// Only logs the URL; nothing is opened.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    /// <summary>Keeps its keys for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();
        public static int GetInt(string key) => prefs.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
    }

    public static class GUI
    {
        /// <summary>What the labels drew this frame.</summary>
        public static readonly List<string> labels = new List<string>();
        public static void Label(Rect position, string text) => labels.Add(text);

        /// <summary>True while the mouse button is held inside the rect (y from the top).</summary>
        public static bool RepeatButton(Rect position, string text) =>
            Input.GetMouseButton(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
    }
}

namespace UnityEngine.SceneManagement
{
    public class AsyncOperation { }

    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Application.loadedLevel = sceneBuildIndex;
            Debug.Log("LoadSceneAsync " + sceneBuildIndex);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.Analytics
{
    public enum AnalyticsResult { Ok }

    public static class Analytics
    {
        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            Debug.Log("CustomEvent " + customEventName + " " + string.Join(",", eventData.Select(p => p.Key + "=" + p.Value)));
            return AnalyticsResult.Ok;
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text; }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get; set; }
        void OnEnable() => current = this;
        /// <summary>No UI is laid out here, so the pointer is over none.</summary>
        public bool IsPointerOverGameObject() => false;
    }
}

namespace UnityEngine.SocialPlatforms
{
    /// <summary>PetkaSphereRampa imports this namespace and calls nothing from it.</summary>
    public static class Social { }
}
