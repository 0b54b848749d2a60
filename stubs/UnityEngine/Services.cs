// Stand-in for the Unity engine: Time, Input, Application, Screen, Debug, Resources
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        static float scale = 1f;

        static double t, ut;

        public static float time { get { return (float)t; } }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get { return (float)ut; } }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }
        internal static double exactTime { get { return t; } }

        public static float timeScale
        {
            get { return scale; }
            set { scale = value < 0f ? 0f : value; }
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // deltaTime is the given step times timeScale with no cap, whereas Unity limits it by
            // Time.maximumDeltaTime.
            deltaTime = dt * scale;
            t += (double)dt * scale;
            ut += dt;
            frameCount++;
        }

        internal static void Reset()
        {
            scale = 1f;
            t = ut = 0.0;
            deltaTime = unscaledDeltaTime = 0f;
            fixedDeltaTime = 0.02f;
            frameCount = 0;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    public enum KeyCode
    {
        Backspace = 8,
        Return = 13,
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        static Touch[] touchList = new Touch[0];
        static Vector3 mouse;
        static bool mouseHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;

        public static int touchCount { get { return touchList.Length; } }

        public static Touch GetTouch(int index)
        {
            if (index < 0 || index >= touchList.Length) throw new ArgumentException("Index out of bounds.");
            return touchList[index];
        }

        public static Vector3 mousePosition { get { return mouse; } }

        /// <summary>
        /// Only the left button (0) can report held; Unity reports buttons 1 and 2 too.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }

        public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }

        internal static void SetTouches(Vector2[] positions)
        {
            positions = positions ?? new Vector2[0];
            Touch[] t = new Touch[positions.Length];
            for (int i = 0; i < positions.Length; i++)
                t[i] = new Touch { position = positions[i] };
            touchList = t;
        }

        internal static void SetMouse(Vector3 position, bool buttonDown)
        {
            mouse = position;
            mouseHeld = buttonDown;
        }

        internal static void PressKey(KeyCode key) { keys.Add(key); }

        internal static void EndFrame()
        {
            keys.Clear();
            if (touchList.Length > 0) touchList = new Touch[0];
        }

        internal static void Clear()
        {
            touchList = new Touch[0];
            mouse = new Vector3(0f, 0f, 0f);
            mouseHeld = false;
            keys.Clear();
            multiTouchEnabled = true;
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch,
        English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic,
        Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian,
        Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
        ChineseSimplified, ChineseTraditional, Unknown
    }

    public static class Application
    {
        /// <summary>
        /// isEditor, platform and version are fixed values here; Unity reports the actual build,
        /// platform and project version.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage language;
                string name = CultureInfo.CurrentUICulture.EnglishName.Split(" (")[0];
                return Enum.TryParse(name, out language) ? language : SystemLanguage.Unknown;
            }
        }
        public static string version { get { return "1.0"; } }

        /// <summary>
        /// The directory comes from GAME_DATA_DIR or a fixed folder under the home directory,
        /// unlike Unity, which derives it from the company and product names.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "minigolf");
                return dir;
            }
        }

        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Engine.SetQuit();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Screen size is fixed at 1280 by 720 regardless of any window, unlike Unity.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

        internal static void Reset() { sleepTimeout = SleepTimeout.SystemSetting; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to standard output and context is ignored; Unity writes to its log with a
        /// stack trace and links the context object.
        /// </summary>
        static void Write(string kind, object message, Object context)
        {
            Console.WriteLine("[" + kind + "] " + (message == null ? "Null" : message.ToString()));
        }

        public static void Log(object message) { Write("Log", message, null); }
        public static void LogWarning(object message) { Write("Warning", message, null); }
        public static void LogError(object message) { Write("Error", message, null); }
        public static void LogError(object message, Object context) { Write("Error", message, context); }
    }

    public static class Resources
    {
        public static Object Load(string path) { return Engine.LoadResource(path); }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] required;
        public RequireComponent(Type requiredComponent) { required = new[] { requiredComponent }; }
    }

    public abstract class PropertyAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : PropertyAttribute
    {
        public readonly float height;
        public SpaceAttribute() { height = 8f; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
