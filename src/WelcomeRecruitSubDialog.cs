/*
 * Each time this step is shown, it builds one list item for every boxer row that has no unlock
 * condition and zero cost. RecycleCom returns those items. Each item's button carries its boxer
 * id. Choosing one stores that id in WelcomeDialog, completes creation and hides this step, in
 * that order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建俱乐部的最后一步：列出新俱乐部可免费招募的拳手，选中一位即完成创建。
/// </summary>
public class WelcomeRecruitSubDialog : BaseSubDialog
{
    private Text _txtTitle;
    private Transform _boxerItemRoot;
    /// <summary>
    /// Holds the items built by AfterShow so RecycleCom can return them.
    /// </summary>
    private List<BaseComponet> _boxerItems = new List<BaseComponet>();

    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Content/TxtTitle").GetComponent<Text>();
        _boxerItemRoot = PanelTran.Find("Content/BoxerContent");
    }

    public override void CanvasShowLogic()
    {

    }

    public override void CanvasHideLogic()
    {
        SetVisble(false);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1006010);
        List<BoxerContent> boxerList = ContentManager.Instance.DataToList<BoxerContent>(ContentManager.Instance.DicBoxerContents);
        for (int i = 0; i < boxerList.Count; i++)
        {
            // 新俱乐部只能免费招募无解锁条件且不要金币的拳手
            if (boxerList[i].UnlockCondition != UnlockCondition.UnLock || boxerList[i].Cost != 0)
            {
                continue;
            }
            // Copied into a local so each click lambda keeps its own boxer rather than reading the
            // loop variable later.
            BoxerContent content = boxerList[i];
            // If AfterShow runs twice without RecycleCom in between, the items from both runs stay
            // in the list and under the root.
            BaseComponet item = new BaseComponet(UIComType.ClubCreateBoxerItem, _boxerItemRoot);
            item.ComTran.Find("ImgIcon").GetComponent<Image>().sprite = UITools.LoadSprite(content.IconPath);
            item.ComTran.Find("TxtName").GetComponent<Text>().text = content.CnName;
            // 对象池复用的按钮先清掉上次的监听
            Button btn = item.ComTran.Find("BtnRecruit").GetComponent<Button>();
            btn.onClick.RemoveAllListeners();
            btn.onClick.AddListener(() => { OnRecruit(content.Id); });
            item.ComTran.Find("BtnRecruit/TxtBtn").GetComponent<Text>().text = LanguageManager.Instance.GetValue(1006011);
            _boxerItems.Add(item);
        }
    }

    public override void RecycleCom()
    {
        base.RecycleCom();
        for (int i = 0; i < _boxerItems.Count; i++)
        {
            _boxerItems[i].Recycle();
        }
        // Cleared after recycling so the next showing starts from an empty list.
        _boxerItems.Clear();
    }

    public void SetVisble(bool b)
    {
        _canvasGroup.blocksRaycasts = b;
    }

    private void OnRecruit(int boxerId)
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        // The id is stored before CompleteCreate runs, so it is already set when creation
        // completes.
        BaseDialog<WelcomeDialog>.Instance.SetFirstBoxerId(boxerId);
        BaseDialog<WelcomeDialog>.Instance.CompleteCreate();
        BaseDialog<WelcomeDialog>.Instance.HideRecruit();
    }
}
