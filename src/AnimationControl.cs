/*
 * Wraps a boxer's Animation and keeps its own clock for the clip. Play restarts a named clip at a
 * given speed and resets the clock, and Update adds frame time to it, so progress comes from the
 * caller's elapsed time rather than from the Animation state. NormalizedTime and IsEnd come from
 * that clock and the clip length scaled by speed, so Play must run before either is read.
 */
using UnityEngine;

/// <summary>
/// 在拳击手的 Animation 上播放战斗片段，并按片段时间记录播放进度
/// </summary>
public class AnimationControl
{
    /// <summary>
    /// 正在播放的动画
    /// </summary>
    public class AnimData
    {
        public AnimationType AnimType;
        public bool IsLoop;

        public AnimData(AnimationType animType, bool isLoop)
        {
            AnimType = animType;
            IsLoop = isLoop;
        }
    }

    private Animation _anim;
    private AnimData _currentAnimData;
    private float _curTime;
    private float _length;

    public AnimationControl(Animation anim)
    {
        _anim = anim;
    }

    public AnimData CurrentAnimData
    {
        get { return _currentAnimData; }
    }

    /// <summary>
    /// 当前片段播放进度 0~1（循环片段会超过1）
    /// </summary>
    public float NormalizedTime
    {
        get { return _curTime / _length; }
    }

    /// <summary>
    /// 非循环片段是否已播完
    /// </summary>
    public bool IsEnd
    {
        // Looping clips never end here; their clock keeps growing past the length.
        get { return !_currentAnimData.IsLoop && _curTime >= _length; }
    }

    /// <summary>
    /// 从头播放片段，speed 为播放速度
    /// </summary>
    public void Play(AnimationType animType, bool isLoop, float speed)
    {
        string clipName = animType.ToString();
        AnimationClip clip = _anim.GetClip(clipName);
        _anim[clipName].speed = speed;
        _anim[clipName].time = 0;
        _anim.Play(clipName);

        _currentAnimData = new AnimData(animType, isLoop);
        _curTime = 0;
        // Length is in real seconds at this speed: a 1.2 s clip at speed 1.5 lasts 0.8 s, so
        // NormalizedTime reaches 1 after 0.8 s of Update calls.
        _length = clip.length / speed;
    }

    public void Update(float deltaTime)
    {
        _curTime += deltaTime;
    }
}
