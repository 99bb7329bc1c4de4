// Stand-in for Unity's PlayerPrefs, Application, Debug and Screen (data kept in the folder named by BOXING_DATA_DIR).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        class Data
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        const string FILE_NAME = "PlayerPrefs.json";
        static Data _data;
        static string _dir;

        // 懒加载；数据文件夹变了就重新读
        static Data Current
        {
            get
            {
                string dir = Application.DataDir();
                if (_data == null || dir != _dir)
                {
                    _dir = dir;
                    string path = Path.Combine(dir, FILE_NAME);
                    _data = File.Exists(path) ? JsonSerializer.Deserialize<Data>(File.ReadAllText(path)) ?? new Data() : new Data();
                }
                return _data;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return Current.Ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return Current.Floats.TryGetValue(key, out float v) ? v : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Current.Strings.TryGetValue(key, out string v) ? v : defaultValue; }

        public static void SetInt(string key, int value) { Remove(key); Current.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Current.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Current.Strings[key] = value; Save(); }

        public static bool HasKey(string key)
        {
            Data d = Current;
            return d.Ints.ContainsKey(key) || d.Floats.ContainsKey(key) || d.Strings.ContainsKey(key);
        }
        public static void DeleteKey(string key) { Remove(key); Save(); }
        public static void DeleteAll() { Data d = Current; d.Ints.Clear(); d.Floats.Clear(); d.Strings.Clear(); Save(); }

        // 每次修改都写盘（相当于 Unity 在正常退出时保存）
        public static void Save()
        {
            Data d = Current;
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, FILE_NAME), JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
        }

        static void Remove(string key) { Data d = Current; d.Ints.Remove(key); d.Floats.Remove(key); d.Strings.Remove(key); }
        internal static void ClearCache() { _data = null; _dir = null; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { string d = DataDir(); Directory.CreateDirectory(d); return d; }
        }
        internal static string DataDir()
        {
            string d = Environment.GetEnvironmentVariable("BOXING_DATA_DIR");
            if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boxing-club");
            return d;
        }
        public static string version { get { return "1.0"; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isEditor { get { return false; } }
        public static void Quit() { EngineLoop.QuitRequested = true; }
        public static void OpenURL(string url) { EngineLoop.OpenedUrls.Add(url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogWarningFormat(string format, params object[] args) { Write("Warning: ", string.Format(format, args)); }
        public static void LogError(object message) { Error(message?.ToString()); }
        public static void LogError(object message, Object context) { Error(message?.ToString()); }
        public static void LogErrorFormat(string format, params object[] args) { Error(string.Format(format, args)); }
        public static void LogException(Exception exception) { Error(exception.ToString()); }

        static void Error(string text) { EngineLoop.Errors.Add(text); Write("Error: ", text); }
        static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message ?? "Null")); }
    }

    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
