/*
 * Ping-pongs a Graphic's colour between A and B while open, driven by the owner calling Update
 * each frame. Opening again keeps the running timer, and closing snaps back to A.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图片（或文字，见 FlashTxt）闪烁：打开后颜色在 A、B 之间来回渐变，每 flashTime 秒走一程；关闭后恢复 A
/// </summary>
public class FlashImg
{
    private Graphic _img;
    private Color _colorA;
    private Color _colorB;
    private float _flashTime;
    private float _curTime;
    private bool _isFlash;

    public FlashImg(Graphic img, Color colorA, Color colorB, float flashTime)
    {
        _img = img;
        _colorA = colorA;
        _colorB = colorB;
        _flashTime = flashTime;
    }

    public void OpenFlash()
    {
        if (_isFlash)
        {
            return;
        }
        _isFlash = true;
        _curTime = 0;
    }

    public void CloseFlash()
    {
        if (!_isFlash)
        {
            return;
        }
        _isFlash = false;
        _img.color = _colorA;
    }

    public void Update()
    {
        if (!_isFlash)
        {
            return;
        }
        _curTime += Time.deltaTime;
        // Elapsed legs modulo 2 fold into 0..1; e.g. 1.5 legs gives t = 0.5 on the way back to A.
        float t = (_curTime / _flashTime) % 2f;
        if (t > 1f)
        {
            t = 2f - t;
        }
        _img.color = Color.Lerp(_colorA, _colorB, t);
    }
}
