/*
 * Lists the saved gloves as item widgets and lets the player preview, buy or equip one on the
 * current boxer. Listeners are notified through two events. AfterShow copies and sorts the saved
 * glove list, builds one GloveItem per entry and previews the glove the current boxer holds.
 * RecycleCom returns the items. Each item gets this dialog through SetCom. The info panel must be
 * bound with BindMainMenuPropertyInfo before the first show.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuGloveSubDialog : BaseSubDialog
{
    public delegate void OnChangePreviewHandle(int boxerId);
    /// <summary>
    /// Although the delegate parameter is named boxerId, PreviewGlove raises this event with a
    /// glove id.
    /// </summary>
    public event OnChangePreviewHandle OnChangePreviewEvent;
    public delegate void OnInfoChangeHandle();
    /// <summary>
    /// Raised after a successful purchase or after equipping a glove. It has no arguments.
    /// </summary>
    public event OnInfoChangeHandle OnInfoChangeEvent;

    private Text _txtTitle;
    private MainMenuBoxerInfo _mainMenuBoxerInfo;
    private List<GloveItem> _listGloveItems = new List<GloveItem>();
    private Transform _gloveItemRoot;

    private ScrollRect _scrollRect;

    /// <summary>
    /// The child paths must exist under PanelTran. Otherwise GetComponent is called on null and
    /// throws.
    /// </summary>
    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("TxtSelect").GetComponent<Text>();
        _gloveItemRoot = PanelTran.Find("ItemPanel/Viewport/Content");
        _scrollRect = PanelTran.Find("ItemPanel").GetComponent<ScrollRect>();
    }

    public void BindMainMenuPropertyInfo(MainMenuBoxerInfo maimMenuBoxerInfo)
    {
        _mainMenuBoxerInfo = maimMenuBoxerInfo;
    }

    public override void AfterShow()
    {
        base.AfterShow();
        BoxerMainMenuManager.Instance.ResetToShowCurBoxerSkin();
        BaseDialog<MainMenuDialog>.Instance.ActiveSubDialogImg(MainMenuDialog.SubDialogType.Glove);
        _txtTitle.text = LanguageManager.Instance.GetValue(1001012);
        // The copy is sorted, so the saved glove list keeps its own order.
        List<JsonGloveInfo> lt = new List<JsonGloveInfo>();
        lt.AddRange(SaveDataManager.Instance.GloveInfos);
        lt.Sort(new JsonGloveInfo.OwnUnlockCompare());
        for (int i = 0; i < lt.Count; i++)
        {
            // Items are rebuilt on every show and kept in the list so RecycleCom can return them.
            GloveItem item = new GloveItem(UIComType.GloveItem, _gloveItemRoot);
            _listGloveItems.Add(item);
            item.SetCom(lt[i], this);
            item.SetVisble(true);
        }
        // The starting preview is the glove stored on the current boxer, not a separate selection.
        PreviewGlove(SaveDataManager.Instance.CurBoxerInfo.GloveId);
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
        base.RecycleCom();
        // Every item built by AfterShow is recycled and the list emptied, so a later show rebuilds
        // from nothing.
        for (int i = 0; i < _listGloveItems.Count; i++)
        {
            _listGloveItems[i].Recycle();
        }
        _listGloveItems.Clear();
    }
    /// <summary>
    /// 预览拳套
    /// </summary>
    /// <param name="gloveId"></param>
    public void PreviewGlove(int gloveId)
    {
        // The info panel gets both the current boxer id and the glove id. Only the glove skin
        // changes on the main-menu model. For glove id 1006 the ZombieDialog is shown unless
        // IsHasBuyZombieBag equals 1.
        _mainMenuBoxerInfo.RefreshInfoInGloveMenu(SaveDataManager.Instance.CurBoxerId,gloveId);
        BoxerMainMenuManager.Instance.SetBoxerMainGloveSkin(gloveId);
        if (OnChangePreviewEvent != null)
        {
            OnChangePreviewEvent(gloveId);
        }
        if (gloveId == 1006)
        {
            if (SaveDataManager.Instance.IsHasBuyZombieBag == 1)
            {
                return;
            }
            BaseDialog<ZombieDialog>.Instance.Show();
        }
    }

    /// <summary>
    /// 购买拳套
    /// </summary>
    /// <param name="gloveId"></param>
    public void BuyGlove(int gloveId)
    {
        GloveContent c = ContentManager.Instance.FindContent<GloveContent>(gloveId, ContentManager.Instance.DicGlovesContents);
        // Money equal to the cost passes the >= check. On success the cost is passed to
        // SaveDataManager.BuyGlove and a tip shows the glove icon. On failure only the
        // not-enough-money tip appears.
        if (SaveDataManager.Instance.Money >= c.Cost)
        {
            SaveDataManager.Instance.BuyGlove(gloveId, c.Cost);
            BaseDialog<TipsDialog>.Instance.ShowBuySuccessTips(c.IconPath);
            RefreshItemInfo();
        }
        else
        {
            BaseDialog<TipsDialog>.Instance.ShowMoneyNoEnouoghTips();
        }
    }

    public void SelectGlove(int gloveId)
    {
        // The glove is stored for the current boxer, so switching boxer changes which glove
        // AfterShow previews. Saving before the preview lets PreviewGlove and the listeners see
        // the new state.
        SaveDataManager.Instance.SetGloveForCurBoxer(gloveId);
        PreviewGlove(gloveId);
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
