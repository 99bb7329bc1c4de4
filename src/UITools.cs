using UnityEngine;

/// <summary>
/// UI 工具
/// </summary>
public class UITools
{
    /// <summary>
    /// 加载 Resources 下的图片
    /// </summary>
    public static Sprite LoadSprite(string path)
    {
        return Resources.Load<Sprite>(path);
    }

    /// <summary>
    /// 富文本上色，hex 如 "#DE542AFF"
    /// </summary>
    public static string SetTxtContentColor(string hex, string content)
    {
        return "<color=" + hex + ">" + content + "</color>";
    }
}
