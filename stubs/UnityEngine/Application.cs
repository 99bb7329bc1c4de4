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

        public static void SetInt(string key, int value) { Current.Ints[key] = value; Save(); }

        // 每次修改都写盘（相当于 Unity 在正常退出时保存）
        public static void Save()
        {
            Data d = Current;
            Directory.CreateDirectory(_dir);
            File.WriteAllText(Path.Combine(_dir, FILE_NAME), JsonSerializer.Serialize(d, new JsonSerializerOptions { WriteIndented = true }));
        }

        internal static void ClearCache() { _data = null; _dir = null; }
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            // Taken from BOXING_DATA_DIR, or else .boxing-club under the user profile, and the
            // folder is created on each read; Unity uses a fixed folder for each platform.
            get { string d = DataDir(); Directory.CreateDirectory(d); return d; }
        }
        internal static string DataDir()
        {
            string d = Environment.GetEnvironmentVariable("BOXING_DATA_DIR");
            if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".boxing-club");
            return d;
        }
        /// <summary>
        /// Always "1.0" here; Unity returns the version set in the player settings.
        /// </summary>
        public static string version { get { return "1.0"; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogError(object message) { Error(message?.ToString()); }
        public static void LogException(Exception exception) { Error(exception.ToString()); }

        static void Error(string text) { EngineLoop.Errors.Add(text); Write("Error: ", text); }
        static void Write(string prefix, object message) { Console.Error.WriteLine(prefix + (message ?? "Null")); }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 here; Unity reports the current window or screen size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }
}
