/*
 * Registry that maps each UIDialogType and UIComType to a prefab path under a Resources folder,
 * and during Init also creates each dialog singleton and hands it to UIManager. GetDialogPath and
 * GetComPath are the lookups and throw an Exception for any unregistered type. Registration
 * ignores duplicates, so the first path given for a key is the one kept. Init must run before a
 * dialog is shown, because the dialogs learn their own type only through the CreateDialog calls
 * made here.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIContent
{
    /// <summary>
    /// Built lazily in Instance with the same double-checked lock the dialog singletons use. Clear
    /// sets it back to null, so the next access builds a new, empty registry that needs Init again.
    /// </summary>
    private static UIContent _instance = null;
    private static readonly object lylock = new object();
    public UIContent()
    {

    }
    public static UIContent Instance
    {
        get
        {
            if (_instance == null)
            {
                lock (lylock)
                {
                    if (_instance == null)
                    {
                        _instance = new UIContent();
                    }
                }
            }
            return _instance;
        }
    }

    private string _canvasPath;
    /// <summary>
    /// 面板路径
    /// </summary>
    public string CanvasPath
    {
        get
        {
            return _canvasPath;
        }
    }

    private string _eventSystemPath;
    /// <summary>
    /// EventSystem路径
    /// </summary>
    public string EventSystemPath
    {
        get
        {
            return _eventSystemPath;
        }
    }

    /// <summary>
    /// Maps each dialog type to its prefab path and is filled only through AddDialogPath, so
    /// calling Init a second time leaves existing entries unchanged.
    /// </summary>
    private Dictionary<UIDialogType, string> _dicPath = new Dictionary<UIDialogType, string>();
    /// <summary>
    /// Maps each component type to its prefab path and is read by GetComPath. AddComPath is public,
    /// so code outside Init can also add component paths.
    /// </summary>
    private Dictionary<UIComType, string> _dicComPath = new Dictionary<UIComType, string>();

    /// <summary>
    /// Each dialog entry takes the same three steps: register the path, give the subclass singleton
    /// its type through CreateDialog, then add the singleton to UIManager. The singleton object is
    /// built here on first access to Instance, but its panel is not loaded until Show. A new dialog
    /// needs all three steps, and the type passed to CreateDialog must match the registered key.
    /// </summary>
    public void Init()
    {
        // These two paths are only stored here; the CanvasPath and EventSystemPath properties
        // expose them to other code.
        _canvasPath = "UIDialog/UICanvas";
        _eventSystemPath = "UIDialog/EventSystem";

        //主菜单面板
        AddDialogPath(UIDialogType.MainMenu, "UIDialog/MainMenuDialog");
        BaseDialog<MainMenuDialog>.Instance.CreateDialog(UIDialogType.MainMenu);
        UIManager.Instance.AddDialogToDic(BaseDialog<MainMenuDialog>.Instance);

        //匹配面板
        AddDialogPath(UIDialogType.Match, "UIDialog/MatchDialog");
        BaseDialog<MatchDialog>.Instance.CreateDialog(UIDialogType.Match);
        UIManager.Instance.AddDialogToDic(BaseDialog<MatchDialog>.Instance);

        //准备面板
        AddDialogPath(UIDialogType.Ready, "UIDialog/ReadyDialog");
        BaseDialog<ReadyDialog>.Instance.CreateDialog(UIDialogType.Ready);
        UIManager.Instance.AddDialogToDic(BaseDialog<ReadyDialog>.Instance);

        //战斗面板
        AddDialogPath(UIDialogType.Battle, "UIDialog/BattleDialog");
        BaseDialog<BattleDialog>.Instance.CreateDialog(UIDialogType.Battle);
        UIManager.Instance.AddDialogToDic(BaseDialog<BattleDialog>.Instance);

        //结算面板
        AddDialogPath(UIDialogType.Settle, "UIDialog/SettleDialog");
        BaseDialog<SettleDialog>.Instance.CreateDialog(UIDialogType.Settle);
        UIManager.Instance.AddDialogToDic(BaseDialog<SettleDialog>.Instance);

        //遮罩面板
        AddDialogPath(UIDialogType.Curtain, "UIDialog/CurtainDialog");
        BaseDialog<CurtainDialog>.Instance.CreateDialog(UIDialogType.Curtain);
        UIManager.Instance.AddDialogToDic(BaseDialog<CurtainDialog>.Instance);

        //回合面板
        AddDialogPath(UIDialogType.Round, "UIDialog/RoundDialog");
        BaseDialog<RoundDialog>.Instance.CreateDialog(UIDialogType.Round);
        UIManager.Instance.AddDialogToDic(BaseDialog<RoundDialog>.Instance);


        //积分面板
        AddDialogPath(UIDialogType.ScoreBoard, "UIDialog/SettlementDialog");
        // Key and prefab name differ here: the ScoreBoard type maps to a prefab named
        // SettlementDialog.
        BaseDialog<ScoreBoardDialog>.Instance.CreateDialog(UIDialogType.ScoreBoard);
        UIManager.Instance.AddDialogToDic(BaseDialog<ScoreBoardDialog>.Instance);

        //Tips面板
        AddDialogPath(UIDialogType.Tips, "UIDialog/TipsDialog");
        BaseDialog<TipsDialog>.Instance.CreateDialog(UIDialogType.Tips);
        UIManager.Instance.AddDialogToDic(BaseDialog<TipsDialog>.Instance);

        //欢迎面板
        AddDialogPath(UIDialogType.Welcome, "UIDialog/WelcomeDialog");
        BaseDialog<WelcomeDialog>.Instance.CreateDialog(UIDialogType.Welcome);
        UIManager.Instance.AddDialogToDic(BaseDialog<WelcomeDialog>.Instance);

        //俱乐部信息面板
        AddDialogPath(UIDialogType.ClubInfo, "UIDialog/ClubInfoDialog");
        BaseDialog<ClubInfoDialog>.Instance.CreateDialog(UIDialogType.ClubInfo);
        UIManager.Instance.AddDialogToDic(BaseDialog<ClubInfoDialog>.Instance);

        //暂停面板
        AddDialogPath(UIDialogType.Pause, "UIDialog/PauseDialog");
        BaseDialog<PauseDialog>.Instance.CreateDialog(UIDialogType.Pause);
        UIManager.Instance.AddDialogToDic(BaseDialog<PauseDialog>.Instance);

        //确认面板
        AddDialogPath(UIDialogType.MakeSure, "UIDialog/MakeSureDialog");
        BaseDialog<MakeSureDialog>.Instance.CreateDialog(UIDialogType.MakeSure);
        UIManager.Instance.AddDialogToDic(BaseDialog<MakeSureDialog>.Instance);

        //排名奖励展示面板
        AddDialogPath(UIDialogType.RankAwardInfo, "UIDialog/RankAwardInfoDialog");
        BaseDialog<RankAwardInfoDialog>.Instance.CreateDialog(UIDialogType.RankAwardInfo);
        UIManager.Instance.AddDialogToDic(BaseDialog<RankAwardInfoDialog>.Instance);

        //广告面板
        AddDialogPath(UIDialogType.Advertisement, "UIDialog/AdvDialog");
        // The Advertisement type uses the shorter prefab name AdvDialog.
        BaseDialog<AdvertisementDialog>.Instance.CreateDialog(UIDialogType.Advertisement);
        UIManager.Instance.AddDialogToDic(BaseDialog<AdvertisementDialog>.Instance);

        //充值面板
        AddDialogPath(UIDialogType.Recharge, "UIDialog/RechargeDialog");
        BaseDialog<RechargeDialog>.Instance.CreateDialog(UIDialogType.Recharge);
        UIManager.Instance.AddDialogToDic(BaseDialog<RechargeDialog>.Instance);

        //新手引导面板
        AddDialogPath(UIDialogType.Guide, "UIDialog/GuideDialog");
        BaseDialog<GuideDialog>.Instance.CreateDialog(UIDialogType.Guide);
        UIManager.Instance.AddDialogToDic(BaseDialog<GuideDialog>.Instance);

        //会员面板
        AddDialogPath(UIDialogType.Vip, "UIDialog/SuperStarClubDialog");
        // The Vip type loads the SuperStarClubDialog prefab.
        BaseDialog<VipDialog>.Instance.CreateDialog(UIDialogType.Vip);
        UIManager.Instance.AddDialogToDic(BaseDialog<VipDialog>.Instance);

        //奖励面板
        AddDialogPath(UIDialogType.Bonus, "UIDialog/BonusDialog");
        BaseDialog<BonusDialog>.Instance.CreateDialog(UIDialogType.Bonus);
        UIManager.Instance.AddDialogToDic(BaseDialog<BonusDialog>.Instance);

        //评价面板
        AddDialogPath(UIDialogType.Evaluation, "UIDialog/EvaluationDialog");
        BaseDialog<EvaluationDialog>.Instance.CreateDialog(UIDialogType.Evaluation);
        UIManager.Instance.AddDialogToDic(BaseDialog<EvaluationDialog>.Instance);

        //兑换面板
        AddDialogPath(UIDialogType.Redeem, "UIDialog/RedeemDialog");
        BaseDialog<RedeemDialog>.Instance.CreateDialog(UIDialogType.Redeem);
        UIManager.Instance.AddDialogToDic(BaseDialog<RedeemDialog>.Instance);

        //关于面板
        AddDialogPath(UIDialogType.AboutUs, "UIDialog/AboutUsDialog");
        BaseDialog<AboutUsDialog>.Instance.CreateDialog(UIDialogType.AboutUs);
        UIManager.Instance.AddDialogToDic(BaseDialog<AboutUsDialog>.Instance);

        //通知面板
        AddDialogPath(UIDialogType.Inform, "UIDialog/InformDialog");
        BaseDialog<InformDialog>.Instance.CreateDialog(UIDialogType.Inform);
        UIManager.Instance.AddDialogToDic(BaseDialog<InformDialog>.Instance);

        //超值礼包面板
        AddDialogPath(UIDialogType.SuperPackage, "UIDialog/SuperPackageDialog");
        // The SuperPackage type is handled by the SuperPackageOrAdvDialog class.
        BaseDialog<SuperPackageOrAdvDialog>.Instance.CreateDialog(UIDialogType.SuperPackage);
        UIManager.Instance.AddDialogToDic(BaseDialog<SuperPackageOrAdvDialog>.Instance);

        //复活面板
        AddDialogPath(UIDialogType.Resurgence, "UIDialog/ResurgenceDialog");
        BaseDialog<ResurgenceDialog>.Instance.CreateDialog(UIDialogType.Resurgence);
        UIManager.Instance.AddDialogToDic(BaseDialog<ResurgenceDialog>.Instance);

        //购买道具提示
        AddDialogPath(UIDialogType.BuyTip, "UIDialog/BuyTipDialog");
        // The class name here is spelled BuyTipDiaLog, while the type and prefab use BuyTip.
        BaseDialog<BuyTipDiaLog>.Instance.CreateDialog(UIDialogType.BuyTip);
        UIManager.Instance.AddDialogToDic(BaseDialog<BuyTipDiaLog>.Instance);

        //成为赢球王
        AddDialogPath(UIDialogType.Zombie, "UIDialog/ZombieDialog");
        BaseDialog<ZombieDialog>.Instance.CreateDialog(UIDialogType.Zombie);
        UIManager.Instance.AddDialogToDic(BaseDialog<ZombieDialog>.Instance);

        //金币复活
        AddDialogPath(UIDialogType.ResurgenceForMoney, "UIDialog/ResurgenceForMoneyDialog");
        BaseDialog<ResurgenceForMoneyDialog>.Instance.CreateDialog(UIDialogType.ResurgenceForMoney);
        UIManager.Instance.AddDialogToDic(BaseDialog<ResurgenceForMoneyDialog>.Instance);

        //续时
        AddDialogPath(UIDialogType.AddTime, "UIDialog/AddTimeDialog");
        BaseDialog<AddTimeDialog>.Instance.CreateDialog(UIDialogType.AddTime);
        UIManager.Instance.AddDialogToDic(BaseDialog<AddTimeDialog>.Instance);

        // Components only get paths here and no instances, because each BaseComponet asks
        // UIManager for its object when it is constructed. GloveItem and ShortItem map to the
        // plural prefab names GlovesItem and ShortsItem.
        AddComPath(UIComType.BoxerItem, "UIComponet/BoxerItem");
        AddComPath(UIComType.GloveItem, "UIComponet/GlovesItem");
        AddComPath(UIComType.ShortItem, "UIComponet/ShortsItem");
        AddComPath(UIComType.ClubCreateFlagItem, "UIComponet/ClubCreateFlagItem");
        AddComPath(UIComType.ClubCreateColorItem, "UIComponet/ClubCreateColorItem");
        AddComPath(UIComType.ClubCreateBoxerItem, "UIComponet/ClubCreateBoxerItem");
        AddComPath(UIComType.ClubRankInfoItem, "UIComponet/ClubRankInfoItem");
        AddComPath(UIComType.RankAwardItem, "UIComponet/RankAwardItem");
        AddComPath(UIComType.RankAwardInfoItem, "UIComponet/RankAwardInfoItem");
        AddComPath(UIComType.RechargeItem, "UIComponet/RechargeItem");
        AddComPath(UIComType.MessageItem, "UIComponet/MessageItem");
    }

    /// <summary>
    /// 绑定面板
    /// </summary>
    void AddDialogPath(UIDialogType key, string path)
    {
        // A repeated key is ignored instead of replacing the stored path, which also keeps
        // Dictionary.Add from throwing on the duplicate.
        if (_dicPath.ContainsKey(key))
        {
            return;
        }
        _dicPath.Add(key, path);
    }
    /// <summary>
    /// 获取面板的路径
    /// Resources下的相对路径
    /// </summary>
    public string GetDialogPath(UIDialogType uiDialogType)
    {
        // An unregistered type throws, and the message names the missing type, so the caller never
        // gets a null path back.
        if (_dicPath.ContainsKey(uiDialogType))
        {
            return _dicPath[uiDialogType];
        }
        else
        {
            throw new Exception("UIContent未绑定" + uiDialogType + "面板路径");
        }
    }
    /// <summary>
    /// 绑定组件
    /// </summary>
    public void AddComPath(UIComType key, string path)
    {
        if (_dicComPath.ContainsKey(key))
        {
            return;
        }
        _dicComPath.Add(key, path);
    }
    /// <summary>
    /// 获取组件的路径
    /// Resources下的相对路径
    /// </summary>
    public string GetComPath(UIComType comType)
    {
        // Same rule as GetDialogPath: an unregistered component type throws instead of returning
        // null, so every type that gets constructed must be registered first.
        if (_dicComPath.ContainsKey(comType))
        {
            return _dicComPath[comType];
        }
        else
        {
            throw new Exception("UIContent未绑定" + comType + "路径");
        }
    }
    /// <summary>
    /// 清除instance,销毁UIContent的实例对象
    /// </summary>
    public void Clear()
    {
        // Only the static reference is dropped. The dialog singletons built by Init keep existing,
        // so a later Init registers the paths again, re-sends CreateDialog to those same instances
        // and adds them to UIManager again.
        _instance = null;
    }
}
