// Stand-in for the LorroFen ad, billing and analytics SDK: switches and video readiness come from SdkSettings.json,
// billing always answers unpaid (only a test's own call to SetPaid reports a purchase as paid), every request is recorded.
using System;
using System.Collections.Generic;

public class LorroFenAdManager
{
    //僵尸礼包与VIP的计费商品Id（其余商品见充值列表）
    private const int PRODUCT_ZOMBIE = 1006;
    private const int PRODUCT_VIP = 1005;
    //兑换失败提示
    private const int TXT_REDEEM_FAILED = 1020005;

    private static LorroFenAdManager _instance;

    public static LorroFenAdManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LorroFenAdManager();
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
        UnityEngine.Debug.Log("LorroFenAdManager " + call);
    }

    #region 开关与视频
    public bool CanShowSwich(string key)
    {
        return SdkSettings.Switch(key);
    }

    public bool IsShowAdTip()
    {
        return SdkSettings.ShowAdTip;
    }

    public bool HaveVideo(string place)
    {
        return SdkSettings.VideoReady;
    }

    /// <summary>
    /// 视频就绪时，如玩家看完一样回调 onFinish；未就绪则什么也不调用
    /// </summary>
    public void PlayLorroFenVideo(int num, string place, Action<int> onFinish)
    {
        Record("PlayLorroFenVideo " + num + " " + place);
        if (SdkSettings.VideoReady && onFinish != null)
        {
            onFinish(1);
        }
    }
    #endregion

    #region 计费
    /// <summary>
    /// 发起购买：这里没有计费服务，订单总是未支付，不发放任何东西
    /// </summary>
    public void InPurchasing(int productId, string productName, string productDes, string price)
    {
        Record("InPurchasing " + productId + " " + productName + " " + price);
    }

    /// <summary>
    /// 查询上次支付结果：总是未支付，不发放任何东西
    /// </summary>
    public void CheckPay()
    {
        Record("CheckPay");
    }

    /// <summary>
    /// 仅供测试调用：把一个商品报为已支付，然后像 SDK 的支付成功回调一样发放商品
    /// </summary>
    public void SetPaid(int productId)
    {
        Record("SetPaid " + productId);
        if (productId == PRODUCT_ZOMBIE)
        {
            SaveDataManager.Instance.ActiivateZombie();
            return;
        }
        if (productId == PRODUCT_VIP)
        {
            SaveDataManager.Instance.ActivateVip();
            return;
        }
        List<RechargeListContent> list = ContentManager.Instance.DataToList(ContentManager.Instance.DicRechargeListContents);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].LorroFenPayProductId != productId)
            {
                continue;
            }
            switch (list[i].RechargeItemType)
            {
                case RechargeItemType.Money:
                    SaveDataManager.Instance.AddMoney(list[i].ItemCount);
                    break;
                case RechargeItemType.Energy:
                    SaveDataManager.Instance.AddEnergy(list[i].ItemCount);
                    break;
            }
        }
    }
    #endregion

    /// <summary>
    /// 没有兑换服务器：无论什么兑换码都回复失败
    /// </summary>
    public void Redeem(string code)
    {
        Record("Redeem " + code);
        BaseDialog<RedeemDialog>.Instance.ShowFailedTips(LanguageManager.Instance.GetValue(TXT_REDEEM_FAILED));
    }

    #region 只记录的请求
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

    public void ShowExit(bool isExit)
    {
        Record("ShowExit " + isExit);
    }

    public void OnEvent(string eventName)
    {
        Record("OnEvent " + eventName);
    }

    public void FinishLevel(string levelId)
    {
        Record("FinishLevel " + levelId);
    }

    public void FailLevel(string levelId)
    {
        Record("FailLevel " + levelId);
    }

    public void SkipQQ(string qq)
    {
        Record("SkipQQ " + qq);
    }

    public void CallPhone(string phone)
    {
        Record("CallPhone " + phone);
    }

    public void OpenEmail()
    {
        Record("OpenEmail");
    }
    #endregion
}
