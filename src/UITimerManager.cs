/*
 * Instance builds the host GameObject the first time it is read, so the first AddDelayInvoke also
 * creates the timer. Pending delays live in one list. Due entries run in the order they were
 * added, and a queued delay cannot be cancelled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 计时：挂在保留的对象上，每帧先执行到期的延时调用，再发出 UpdateDelegateEvent（面板的 Update 由此驱动）。
/// 延时用不受 timeScale 影响的时间，暂停时也照常计时。
/// </summary>
public class UITimerManager : MonoBehaviour
{
    public delegate void UpdateDelegate();
    public event UpdateDelegate UpdateDelegateEvent;

    private class DelayInvoke
    {
        /// <summary>
        /// Seconds still to wait. This can drop below zero by the overshoot of the frame that made
        /// it due.
        /// </summary>
        public float RemainTime;
        public Action Callback;
    }

    private List<DelayInvoke> _listDelayInvoke = new List<DelayInvoke>();

    #region (Singleton)UITimer
    private static readonly object _lock = new object();
    private static UITimerManager _instance;

    public static UITimerManager Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (_lock)
                {
                    if (_instance == null)
                    {
                        GameObject go = new GameObject("(Singleton)UITimer");
                        DontDestroyOnLoad(go);
                        _instance = go.AddComponent<UITimerManager>();
                    }
                }
            }
            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// seconds 秒后执行 callback
    /// </summary>
    public void AddDelayInvoke(float seconds, Action callback)
    {
        DelayInvoke delayInvoke = new DelayInvoke();
        // A delay of zero or less does not run here. It is only checked in Update, so it fires on
        // the next frame.
        delayInvoke.RemainTime = seconds;
        delayInvoke.Callback = callback;
        _listDelayInvoke.Add(delayInvoke);
    }

    private void Update()
    {
        if (_listDelayInvoke.Count > 0)
        {
            // With 0.25 s left and a 0.016 s frame, the entry drops to 0.234 and keeps waiting. It
            // fires in the first frame that takes it to 0 or below.
            float deltaTime = Time.unscaledDeltaTime;
            List<DelayInvoke> listDone = new List<DelayInvoke>();
            for (int i = 0; i < _listDelayInvoke.Count; i++)
            {
                _listDelayInvoke[i].RemainTime -= deltaTime;
                if (_listDelayInvoke[i].RemainTime <= 0)
                {
                    listDone.Add(_listDelayInvoke[i]);
                }
            }
            // 先移除再执行，回调里新加的延时从下一帧开始计时
            _listDelayInvoke.RemoveAll(listDone.Contains);
            for (int i = 0; i < listDone.Count; i++)
            {
                // A callback that throws stops the rest of this frame's due callbacks and the
                // update event. Those callbacks are already removed from the list, so they never
                // run later.
                listDone[i].Callback();
            }
        }

        // Raised every frame, whether or not any delays are pending.
        if (UpdateDelegateEvent != null)
        {
            UpdateDelegateEvent();
        }
    }
}
