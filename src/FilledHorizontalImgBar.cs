/*
 * Shows progress by setting an Image's width to full width times the value while keeping its
 * height. For example, 200 × 0.25 gives 50, and values are not clamped.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 用宽度表示进度的横条：宽度 = 满宽 × 进度
/// </summary>
public class FilledHorizontalImgBar
{
    private Image _img;
    private float _fullWidth;

    public FilledHorizontalImgBar(Image img, float fullWidth)
    {
        _img = img;
        _fullWidth = fullWidth;
    }

    public void SetFillAmount(float fillAmount)
    {
        RectTransform rectTran = _img.rectTransform;
        rectTran.sizeDelta = new Vector2(_fullWidth * fillAmount, rectTran.sizeDelta.y);
    }
}
