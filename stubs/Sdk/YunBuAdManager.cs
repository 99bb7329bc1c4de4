// Stand-in for the YunBu ad and analytics SDK: switches and video readiness come from SdkSettings.json, every other request is only recorded.
using System;
using System.Collections.Generic;

public class YunBuAdManager
{
    //横幅位置（安卓 Gravity 值）
    public enum BannerPos
    {
        BOTTOM_CENTER = 81
    }

    private static YunBuAdManager _instance;

    public static YunBuAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new YunBuAdManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 每次调用的记录，供宿主与测试读取
    /// </summary>
    public List<string> Calls = new List<string>();

    private void Record(string call)
    {
        Calls.Add(call);
        UnityEngine.Debug.Log("YunBuAdManager " + call);
    }

    public bool CanShowSwich(string key)
    {
        return SdkSettings.Switch(key);
    }

    public bool HaveVideo(string place)
    {
        return SdkSettings.VideoReady;
    }

    /// <summary>
    /// 视频就绪时，如玩家看完一样回调 onFinish；未就绪则什么也不调用
    /// </summary>
    public void PlayYunBuVideo(int num, string place, Action<int> onFinish)
    {
        Record("PlayYunBuVideo " + num + " " + place);
        if (SdkSettings.VideoReady && onFinish != null)
        {
            onFinish(1);
        }
    }

    /// <summary>
    /// 没有应用商店：只记录请求，商店没有打开，回调不会被调用
    /// </summary>
    public void GoToMarket(Action<string> onFinish)
    {
        Record("GoToMarket");
    }

    public void ShowBanner(int pos, string place)
    {
        Record("ShowBanner " + pos + " " + place);
    }

    public void HideBanner()
    {
        Record("HideBanner");
    }

    public void ShowInterstitial(string place, bool isShowNow, Action onClose = null)
    {
        Record("ShowInterstitial " + place + " " + isShowNow);
    }

    public void OnEvent(string eventName)
    {
        Record("OnEvent " + eventName);
    }
}
