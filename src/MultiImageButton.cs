using UnityEngine.UI;

/// <summary>
/// 多图按钮，用法同 Button
/// </summary>
public class MultiImageButton : Button
{
}
