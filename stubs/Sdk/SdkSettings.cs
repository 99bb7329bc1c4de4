// Stand-in helper for the outside ad/billing SDKs: reads the remote switches and video readiness from SdkSettings.json.
using System;
using System.IO;
using System.Text.Json;

/// <summary>
/// 远程开关与视频是否就绪：读自输出目录下的 SdkSettings.json，
/// 或环境变量 BOXING_SDK_SETTINGS 指向的文件。每次询问都重新读取，改文件或改变量即生效。
/// </summary>
public static class SdkSettings
{
    public const string ENV_SETTINGS = "BOXING_SDK_SETTINGS";
    public const string FILE_NAME = "SdkSettings.json";

    private static JsonElement Read()
    {
        string path = Environment.GetEnvironmentVariable(ENV_SETTINGS);
        if (string.IsNullOrEmpty(path))
        {
            path = Path.Combine(AppContext.BaseDirectory, FILE_NAME);
        }
        using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
        {
            return doc.RootElement.Clone();
        }
    }

    private static bool ReadBool(JsonElement obj, string key)
    {
        JsonElement value;
        return obj.ValueKind == JsonValueKind.Object && obj.TryGetProperty(key, out value) && value.ValueKind == JsonValueKind.True;
    }

    //远程开关，文件里没有的开关视为关闭
    public static bool Switch(string key)
    {
        JsonElement switches;
        return Read().TryGetProperty("switches", out switches) && ReadBool(switches, key);
    }

    //是否有可播放的视频
    public static bool VideoReady
    {
        get { return ReadBool(Read(), "videoReady"); }
    }

    //是否显示去广告提示
    public static bool ShowAdTip
    {
        get { return ReadBool(Read(), "showAdTip"); }
    }
}
