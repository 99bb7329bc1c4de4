/*
 * Lists the player's shorts and previews one on the main-menu boxer. AfterShow builds one
 * ShortItem per saved short entry, in sorted order, and previews the current boxer's short;
 * RecycleCom returns the items. Each item receives this panel in SetCom, and PreviewShort,
 * BuyShort and SelectShort are the public entry points. The two events let listeners react to a
 * previewed id or to a change after a purchase or selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuShortSubDialog : BaseSubDialog
{
	#region define
	/// <summary>
	/// 显示第几项预览的时候调用
	/// </summary>
	/// <param name="boxerId"></param>
	public delegate void OnChangePreviewHandle(int boxerId);
	public event OnChangePreviewHandle OnChangePreviewEvent;
	/// <summary>
	/// 资料改变时事件
	/// </summary>
	public delegate void OnInfoChangeHandle();
	public event OnInfoChangeHandle OnInfoChangeEvent;
	#endregion

	#region public virable
	#endregion

	#region private virable
	private Text _txtTitle;
	private MainMenuBoxerInfo _mainMenuBoxerInfo;
	private Transform _shortItemRoot;
	private ScrollRect _scrollRect;
	private List<ShortItem> _listShortItems = new List<ShortItem>();


	#endregion

	#region public function
	public override void Init()
	{
		base.Init();
		_txtTitle = PanelTran.Find("TxtSelect").GetComponent<Text>();
		_shortItemRoot = PanelTran.Find("ItemPanel/Viewport/Content");
		_scrollRect = PanelTran.Find("ItemPanel").GetComponent<ScrollRect>();
	}

	public override void CanvasShowLogic()
	{
		_canvasGroup.blocksRaycasts = true;
	}
	public override void CanvasHideLogic()
	{
		_canvasGroup.blocksRaycasts = false;
	}
	/// <summary>
	/// 绑定主菜单拳手显示的信息
	/// </summary>
	/// <param name="maimMenuBoxerInfo"></param>
	public void BindMainMenuPropertyInfo(MainMenuBoxerInfo maimMenuBoxerInfo)
	{
		// This must be bound before the first show, because PreviewShort dereferences it.
		_mainMenuBoxerInfo = maimMenuBoxerInfo;

	}

	public override void AfterShow()
	{
		base.AfterShow();
		BoxerMainMenuManager.Instance.ResetToShowCurBoxerSkin();
		BaseDialog<MainMenuDialog>.Instance.ActiveSubDialogImg(MainMenuDialog.SubDialogType.Short);
		_txtTitle.text = LanguageManager.Instance.GetValue(1001013);
		// The list is copied before sorting so that the order of
		// SaveDataManager.Instance.ShortInfos is not changed.
		List<JsonShortInfo> tempListInfos = new List<JsonShortInfo>();
		tempListInfos.AddRange(SaveDataManager.Instance.ShortInfos);
		tempListInfos.Sort(new JsonShortInfo.OwnCompare());
		for (int i = 0; i < tempListInfos.Count; i++)
		{
			ShortItem tempShortItem = new ShortItem(UIComType.ShortItem, _shortItemRoot);
			// Each item is tracked so RecycleCom can return it; that list is emptied there, so the
			// next show rebuilds it from scratch.
			_listShortItems.Add(tempShortItem);
			tempShortItem.SetCom(tempListInfos[i], this);
			tempShortItem.SetVisble(true);
		}
		PreviewShort(SaveDataManager.Instance.CurBoxerInfo.ShortId);
		// Setting the position to 0 scrolls the list back to its left end on every show.
		_scrollRect.horizontalNormalizedPosition = 0;
	}


	public override void AfterHide()
	{
		base.AfterHide();
	}


	public override void RecycleCom()
	{
		base.RecycleCom();
		for (int i = 0; i < _listShortItems.Count; i++)
		{
			_listShortItems[i].Recycle();
		}
		_listShortItems.Clear();
	}


	public void PreviewShort(int shortId)
	{
		_mainMenuBoxerInfo.RefreshInfoInShortMenu(SaveDataManager.Instance.CurBoxerId, shortId);
		BoxerMainMenuManager.Instance.SetBoxerMainShortSkin(shortId);
		if (OnChangePreviewEvent != null)
		{
			OnChangePreviewEvent(shortId);
		}
		// Previewing id 1006 also opens ZombieDialog unless IsHasBuyZombieBag equals 1.
		if (shortId == 1006)
		{
			if (SaveDataManager.Instance.IsHasBuyZombieBag != 1)
			{
				BaseDialog<ZombieDialog>.Instance.Show();
			}
		}
	}


	public void BuyShort(int shortId)
	{
		ShortContent tempContent = ContentManager.Instance.FindContent<ShortContent>(shortId, ContentManager.Instance.DicShortsContents);
		// The check is inclusive. On success the purchase is recorded at the content's cost and
		// listeners are told to refresh; on failure only the tips are shown and debug info is
		// logged.
		if (SaveDataManager.Instance.Money >= tempContent.Cost)
		{
			SaveDataManager.Instance.BuyShort(shortId, tempContent.Cost);
			BaseDialog<TipsDialog>.Instance.ShowBuySuccessTips(tempContent.IconPath);
			RefreshItemInfo();
		}
		else
		{
			BaseDialog<TipsDialog>.Instance.ShowMoneyNoEnouoghTips();
			Debug.Log("金钱不足，解锁失败 Id:" + shortId);
		}
	}


	public void SelectShort(int shortId)
	{
		// The selection is saved first and then previewed and announced, so listeners see the
		// saved value.
		SaveDataManager.Instance.SetShortForCurBoxer(shortId);
		PreviewShort(shortId);
		RefreshItemInfo();
	}

	private void RefreshItemInfo()
	{
		if (OnInfoChangeEvent != null)
		{
			OnInfoChangeEvent();
		}
	}

	#endregion



}
