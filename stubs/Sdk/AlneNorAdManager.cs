// Stand-in for the AlneNor ad SDK: video readiness comes from SdkSettings.json, every request is recorded.
using System;
using System.Collections.Generic;

public class AlneNorAdManager
{
    private static AlneNorAdManager _instance;

    public static AlneNorAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AlneNorAdManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 每次调用的记录，供宿主与测试读取
    /// </summary>
    public List<string> Calls = new List<string>();

    public bool HaveVideo(string page)
    {
        return SdkSettings.VideoReady;
    }

    /// <summary>
    /// 视频就绪时，如玩家看完一样回调 onFinish；未就绪则什么也不调用
    /// </summary>
    public void PlayVideo(int num, string page, Action<int> onFinish)
    {
        Calls.Add("PlayVideo " + num + " " + page);
        UnityEngine.Debug.Log("AlneNorAdManager " + Calls[Calls.Count - 1]);
        if (SdkSettings.VideoReady && onFinish != null)
        {
            onFinish(1);
        }
    }
}
