/*
 * Animates an Image's fillAmount toward a target over a fixed time. The owner must call Update
 * every frame, because nothing here runs on its own.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// fillAmount 渐变：OpenLerp 后在 lerpTime 秒内从当前值移到目标值。
/// isResetOnNewTarget 为 true 时目标一变就从当前值重新计时（如血量每次受击）；
/// 为 false 时目标变化只改终点，计时照旧（如每帧都在变的体力）。
/// </summary>
public class FillAmountLerpImg
{
    private Image _img;
    private float _lerpTime;
    private bool _isResetOnNewTarget;
    private bool _isLerp;
    private float _startFillAmount;
    private float _targetFillAmount;
    private float _curTime;

    public FillAmountLerpImg(Image img, float lerpTime, bool isResetOnNewTarget = false)
    {
        _img = img;
        _lerpTime = lerpTime;
        _isResetOnNewTarget = isResetOnNewTarget;
    }

    public void OpenLerp(float targetFillAmount)
    {
        // While a lerp runs, a non-reset bar or a repeated target only moves the end point.
        // Otherwise the lerp restarts from the current fillAmount with the timer at zero.
        if (_isLerp && (!_isResetOnNewTarget || _targetFillAmount == targetFillAmount))
        {
            _targetFillAmount = targetFillAmount;
            return;
        }
        _isLerp = true;
        _startFillAmount = _img.fillAmount;
        _targetFillAmount = targetFillAmount;
        _curTime = 0;
    }

    public void CloseLerp()
    {
        _isLerp = false;
    }

    public void Update()
    {
        if (!_isLerp)
        {
            return;
        }
        _curTime += Time.deltaTime;
        // t is elapsed time over lerpTime, e.g. 0.25 s of 0.5 s gives halfway. At 1 or more it
        // clamps and the lerp stops.
        float t = _curTime / _lerpTime;
        if (t >= 1f)
        {
            t = 1f;
            _isLerp = false;
        }
        _img.fillAmount = Mathf.Lerp(_startFillAmount, _targetFillAmount, t);
    }
}
