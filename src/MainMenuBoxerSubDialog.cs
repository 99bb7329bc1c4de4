/*
 * Lists the player's saved boxers as item widgets and lets the player preview, buy or select one.
 * Listeners learn of changes through two events. AfterShow copies and sorts the saved boxer list,
 * builds one BoxerItem per entry under the scroll content, then previews the saved current boxer.
 * RecycleCom returns those items. Each item receives this dialog through SetCom.
 * BindMainMenuPropertyInfo must run before the first show, because every preview refreshes the
 * bound info panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuBoxerSubDialog : BaseSubDialog
{
    public delegate void OnChangePreviewHandle(int boxerId);
    /// <summary>
    /// Raised by PreviewBoxer with the previewed id, after the info panel and the main-menu boxer
    /// have already been updated.
    /// </summary>
    public event OnChangePreviewHandle OnChangePreviewEvent;
    public delegate void OnInfoChangeHandle();
    /// <summary>
    /// Raised after a successful purchase or a selection. It carries no data, so listeners re-read
    /// whatever state they need.
    /// </summary>
    public event OnInfoChangeHandle OnInfoChangeEvent;

    private Text _txtTitle;
    private MainMenuBoxerInfo _mainMenuBoxerInfo;
    private List<BoxerItem> _listbBoxerItems = new List<BoxerItem>();
    private Transform _boxerItemRoot;
    
    private ScrollRect _scrollRect;
    //当前选择的拳手
    private int _curChoose;

    public int CurChoose
    {
        get { return _curChoose; }
    }

    /// <summary>
    /// The title, the item parent and the ScrollRect are found by path under PanelTran. If a path
    /// is missing, Find returns null and the chained GetComponent call throws.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("TxtSelect").GetComponent<Text>();
        _boxerItemRoot = PanelTran.Find("ItemPanel/Viewport/Content");
        _scrollRect = PanelTran.Find("ItemPanel").GetComponent<ScrollRect>();
    }

    /// <summary>
    /// Stores the info panel that PreviewBoxer refreshes. It must be bound before AfterShow, which
    /// previews a boxer right away.
    /// </summary>
    public void BindMainMenuPropertyInfo(MainMenuBoxerInfo maimMenuBoxerInfo)
    {
        _mainMenuBoxerInfo = maimMenuBoxerInfo;
    }

    public override void AfterShow()
    {
        base.AfterShow();
        BoxerMainMenuManager.Instance.ResetToShowCurBoxerSkin();
        BaseDialog<MainMenuDialog>.Instance.ActiveSubDialogImg(MainMenuDialog.SubDialogType.Boxer);
        _txtTitle.text = LanguageManager.Instance.GetValue(1001011);
        // Sorting a copy leaves the order of SaveDataManager's own boxer list unchanged.
        List<JsonBoxerInfo> lt = new List<JsonBoxerInfo>();
        lt.AddRange(SaveDataManager.Instance.BoxersInfo);
        lt.Sort(new JsonBoxerInfo.OwnUnlockCompare());
        for (int i = 0; i < lt.Count; i++)
        {
            // New items are created on every show and tracked in _listbBoxerItems, so RecycleCom
            // can return each one.
            BoxerItem item = new BoxerItem(UIComType.BoxerItem, _boxerItemRoot);
            _listbBoxerItems.Add(item);
            item.SetCom(lt[i], this);
            item.SetVisble(true);
        }
        // Previews the saved current boxer, which refreshes the panel and fires
        // OnChangePreviewEvent. The scroll view is then reset to its left end.
        PreviewBoxer(SaveDataManager.Instance.CurBoxerId);
        //复位滑块
        _scrollRect.horizontalNormalizedPosition = 0;
    }   

    public override void AfterHide()
    {
        base.AfterHide();
      
    }

    public override void CanvasShowLogic()
    {
        _canvasGroup.blocksRaycasts = true;
    }

    public override void CanvasHideLogic()
    {
        _canvasGroup.blocksRaycasts = false;
    }

    public override void RecycleCom()
    {
        // Recycles every item built by AfterShow and empties the list, so the next show starts
        // with no items.
        base.RecycleCom();
        for (int i = 0; i < _listbBoxerItems.Count; i++)
        {
            _listbBoxerItems[i].Recycle();
        }
        _listbBoxerItems.Clear();
    }
    /// <summary>
    /// 预览拳手
    /// </summary>
    /// <param name="boxerId"></param>
    public void PreviewBoxer(int boxerId)
    {
        // The steps run in this order: info panel, main-menu model, then listeners. For id 1006
        // the method goes on to show ZombieDialog unless IsHasBuyZombieBag equals 1. Any other
        // value, including 0, shows it.
        _mainMenuBoxerInfo.RefreshInfoInBoxerMenu(boxerId);
        BoxerMainMenuManager.Instance.ShowBoxerMain(boxerId);
        if (OnChangePreviewEvent != null)
        {
            OnChangePreviewEvent(boxerId);
        }
        if (boxerId == 1006)
        {
            if (SaveDataManager.Instance.IsHasBuyZombieBag == 1)
            {
                return;
            }
            BaseDialog<ZombieDialog>.Instance.Show();
        }
    }

    /// <summary>
    /// 购买拳手
    /// </summary>
    /// <param name="boxerId"></param>
    public void BuyBoxer(int boxerId)
    {
        BoxerContent c = ContentManager.Instance.FindContent<BoxerContent>(boxerId, ContentManager.Instance.DicBoxerContents);
        // The check uses >=, so money equal to the cost is enough. With 500 money and a cost of
        // 500 the purchase goes ahead. SaveDataManager.BuyBoxer receives the cost along with the
        // id.
        if (SaveDataManager.Instance.Money >= c.Cost)
        {
            SaveDataManager.Instance.BuyBoxer(boxerId,c.Cost);
            BaseDialog<TipsDialog>.Instance.ShowBuySuccessTips(c.IconPath);
            RefreshItemInfo();
        }
        else
        {
            BaseDialog<TipsDialog>.Instance.ShowMoneyNoEnouoghTips();
            Debug.Log("金钱不足，解锁失败 Id:"+boxerId);
        }
    }

    public void SelectBoxer(int boxerId)
    {
        // The choice is saved first, so PreviewBoxer and the OnInfoChangeEvent listeners already
        // see the new current boxer.
        SaveDataManager.Instance.SetCurBoxer(boxerId);
        PreviewBoxer(boxerId);
        RefreshItemInfo();
    }

    private void RefreshItemInfo()
    {
        if (OnInfoChangeEvent != null)
        {
            OnInfoChangeEvent();
        }
    }
}
