using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文字闪烁：与 FlashImg 相同，颜色在 A、B 之间来回渐变；关闭后恢复 A
/// </summary>
public class FlashTxt : FlashImg
{
    public FlashTxt(Text txt, Color colorA, Color colorB, float flashTime) : base(txt, colorA, colorB, flashTime)
    {
    }
}
