// Stand-in for Unity's runtime services: Time, Input, Debug, Application, PlayerPrefs (kept in
// memory), Resources, SystemInfo, JsonUtility (on System.Text.Json) and the inspector attributes.
// Input.SetAxis, Resources.assets and Application.quitRequested are host-only: they play the player's keys, the build's Resources
// folder and the end of the process.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime, unscaledDeltaTime, time;
        public static int frameCount;

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
        }
    }

    public static class Input
    {
        static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        /// <summary>
        /// An axis that was never set gives 0 here, where Unity throws for an axis not set up in
        /// its input settings; the value also comes back at once, without the smoothing Unity's
        /// GetAxis applies.
        /// </summary>
        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out var value) ? value : 0f;

        /// <summary>Host-only: what the player holds on an axis.</summary>
        public static void SetAxis(string axisName, float value) => _axes[axisName] = value;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);

        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        /// <summary>Host-only: set by Quit; the host ends the process.</summary>
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out var v) ? (int)v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0f) => _values.TryGetValue(key, out var v) ? (float)v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => _values.TryGetValue(key, out var v) ? (string)v : defaultValue;
        public static void SetInt(string key, int value) => _values[key] = value;
        public static void SetFloat(string key, float value) => _values[key] = value;
        public static void SetString(string key, string value) => _values[key] = value;
        public static void DeleteAll() => _values.Clear();
    }

    public static class Resources
    {
        /// <summary>Host-only: the assets of the build's Resources folders, by path.</summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var asset) ? asset as T : null;
    }

    public static class SystemInfo
    {
        /// <summary>
        /// A writable field with a new random id each run; in Unity it is read-only and stays the
        /// same on one device.
        /// </summary>
        public static string deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), _options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _options);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }
}
