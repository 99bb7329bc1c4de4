/*
 * Routes Unity animation events to C# callbacks. AddAnimationEvent stores a callback under a new
 * key from a static counter shared by every loader, then adds an event to the clip. That event
 * calls OnAnimationEventCallBack with the key as intParameter. When playback reaches the event
 * time, Unity invokes that method on the Animation's object, and the key selects the callback.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 动画事件：挂在 Animation 所在的对象上。每个事件都调用 OnAnimationEventCallBack，
/// 由 intParameter（全局唯一的编号）找到注册的回调。片段上别的 loader 加的事件在这里找不到编号，不响应。
/// </summary>
public class AnimationEventLoader : MonoBehaviour
{
    public delegate void OnAnimEventHandle();

    private const string FUNCTION_NAME = "OnAnimationEventCallBack";
    private static int _eventKey = 0;
    private Dictionary<int, OnAnimEventHandle> _dicCallBack = new Dictionary<int, OnAnimEventHandle>();

    /// <summary>
    /// 取 Animation 对象上的 loader，没有就加一个
    /// </summary>
    public static AnimationEventLoader BuildBind(Animation anim)
    {
        AnimationEventLoader loader = anim.GetComponent<AnimationEventLoader>();
        if (loader == null)
        {
            loader = anim.gameObject.AddComponent<AnimationEventLoader>();
        }
        return loader;
    }

    /// <summary>
    /// 在片段 normalizedTime 倍长度处加事件，播到时调用 callBack
    /// </summary>
    public void AddAnimationEvent(AnimationClip clip, float normalizedTime, OnAnimEventHandle callBack)
    {
        _eventKey++;
        _dicCallBack.Add(_eventKey, callBack);

        AnimationEvent animEvent = new AnimationEvent();
        // Event time is in clip seconds: normalizedTime 0.5 on a 2 s clip fires at 1 s.
        animEvent.time = clip.length * normalizedTime;
        animEvent.functionName = FUNCTION_NAME;
        animEvent.intParameter = _eventKey;
        clip.AddEvent(animEvent);
    }

    private void OnAnimationEventCallBack(AnimationEvent animEvent)
    {
        OnAnimEventHandle callBack;
        if (_dicCallBack.TryGetValue(animEvent.intParameter, out callBack))
        {
            callBack();
        }
    }
}
