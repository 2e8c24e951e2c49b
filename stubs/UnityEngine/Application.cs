// Engine stand-in: stands in for Unity's Time, Application, Debug, PlayerPrefs and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>A virtual clock: each frame advances it by a fixed step, so every run is repeatable.</summary>
    public static class Time
    {
        public const float FrameStep = 1f / 60f;

        public static float timeScale { get; set; } = 1f;
        public static float time { get; internal set; }
        public static float deltaTime => FrameStep * timeScale;
        public static float unscaledDeltaTime => FrameStep;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        WindowsPlayer = 2,
        LinuxPlayer = 13,
        PS4 = 25
    }

    public static class Application
    {
        public const string DataPathVariable = "SIMPLE_UI_KIT_DATA";

        /// <summary>
        /// Fixed false here, whereas Unity reports true when the player was started in batch mode.
        /// </summary>
        public static bool isBatchMode => false;
        public static bool isMobilePlatform => false;
        public static bool isConsolePlatform => false;

        public static RuntimePlatform platform => OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;

        public static string companyName { get; internal set; } = "";
        public static string version { get; internal set; } = "";
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// Unity builds this path from the company and product names, per platform. Here it is the
        /// SIMPLE_UI_KIT_DATA variable when that is set and not empty, and otherwise a SimpleUiKit
        /// folder in the temp directory.
        /// </summary>
        public static string persistentDataPath => Environment.GetEnvironmentVariable(DataPathVariable) is { Length: > 0 } path
            ? path
            : Path.Combine(Path.GetTempPath(), "SimpleUiKit");

        /// <summary>No browser here: the URL is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log($"Opened URL {url}");
        }

        public static void Quit()
        {
            Debug.Log("Application quit");
            Host.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Host.Write("", message);
        }

        public static void LogWarning(object message)
        {
            Host.Write("Warning: ", message);
        }

        public static void LogError(object message)
        {
            Host.Write("Error: ", message);
        }

        public static void LogException(Exception exception)
        {
            Host.Write("Error: ", exception);
        }
    }

    /// <summary>Kept in one JSON file under persistentDataPath, read at start and written by Save.</summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, JsonElement> _values;

        private static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        private static Dictionary<string, JsonElement> Values => _values ??= File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath))
            : new Dictionary<string, JsonElement>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => HasKey(key) ? Values[key].GetInt32() : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => HasKey(key) ? Values[key].GetSingle() : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = JsonSerializer.SerializeToElement(value);
        public static void SetFloat(string key, float value) => Values[key] = JsonSerializer.SerializeToElement(value);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }

        /// <summary>Forgets what is in memory, so the next read comes from the file, as at a new start.</summary>
        internal static void Reload()
        {
            _values = null;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        /// <summary>
        /// Unity's RangeAttribute keeps min and max; this one ignores both.
        /// </summary>
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
            Type = type;
        }

        internal Type Type { get; }
    }
}
