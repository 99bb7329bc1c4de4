/*
 * Saves and loads any object as a JSON text file with System.Text.Json, including fields.
 */
using System.IO;
using System.Text.Json;

/// <summary>
/// 存档的Json读写（公共字段）
/// </summary>
public class JsonManager
{
    /// <summary>
    /// IncludeFields is needed because the save classes use public fields, which the serializer
    /// skips by default.
    /// </summary>
    private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { IncludeFields = true };

    /// <summary>
    /// 读取Json文件，文件不存在返回默认值
    /// </summary>
    public static T ReadFromJosn<T>(string path)
    {
        if (!File.Exists(path))
        {
            return default(T);
        }
        return JsonSerializer.Deserialize<T>(File.ReadAllText(path), _options);
    }

    /// <summary>
    /// 写入Json文件
    /// </summary>
    public static void SaveToJson<T>(T data, string path)
    {
        File.WriteAllText(path, JsonSerializer.Serialize(data, _options));
    }
}
