/*
 * Shows the player's club summary dialog: name, level with an experience bar, score, club win
 * rate, the best boxer's win rate and icon, a ranking of the player's club against each enemy
 * club, and the rank score award entries. Init looks up the child UI elements once and binds the
 * close button and an event on the out animation. AfterShow fills every field from SaveDataManager
 * and builds fresh list items, which RecycleCom later returns and clears. Closing plays the out
 * clip with input turned off, and that clip's event hides the dialog.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class ClubInfoDialog : BaseDialog<ClubInfoDialog>
{
    public delegate void GetRankAwardEventHandle(int rankAwardId);
    /// <summary>
    /// Raised by GetRankAward after the award has been claimed through SaveDataManager, carrying
    /// the same award id.
    /// </summary>
    public event GetRankAwardEventHandle AfterGetRankAwardEvent;

    private Text _txtTitleTop;
    private Text _txtTitleRank;

    private Text _txtClubName;
    private Text _txtClubLvTitle;
    private Text _txtClubLv;
    private Text _txtClubExp;
    private Text _txtClubRank;
    private Text _txtClubScore;
    private Text _txtClubWinRateTitle;
    private Text _txtClubWinRate;
    private Text _txtSuperStarTitle;
    private Text _txtSuperStarWinRate;
    private Image _imgClubFlag;    //俱乐部旗帜图标
    private Image _imgClubColor;
    private Image _imgSuperStarBoxer;
    private Image _imgClubExp;
    private Button _btnClose;
    
    /// <summary>
    /// Rank rows created in AfterShow are kept here only so RecycleCom can recycle each of them.
    /// </summary>
    private List<ClubRankInfoItem> _listClubRankInfoItems = new List<ClubRankInfoItem>();
    private const string ANIM_DIALOG_IN = "UI_ClubInfo_In";
    private const string ANIM_DIALOG_OUT = "UI_ClubInfo_Out";
    private Animation _anim;
    /// <summary>
    /// The in and out animation methods toggle blocksRaycasts on this group, so the window takes no
    /// clicks while it is closing.
    /// </summary>
    public CanvasGroup _windowCanavsGroup;
    public Transform _clubRankItemRoot;
    private Transform _rankAwarditemRoot;
    /// <summary>
    /// Award entries created in AfterShow; they follow the same create-then-recycle lifecycle as
    /// the rank rows.
    /// </summary>
    private List<RankAwardItem> _listRankAwardItems = new List<RankAwardItem>();

    public override void Init()
    {
        base.Init();
        // These paths must match the prefab hierarchy: if a child is missing, Find returns null
        // and the GetComponent call throws.
        _txtTitleTop = PanelTran.Find("Window/Content/TxtTitle1").GetComponent<Text>();
        _txtTitleRank = PanelTran.Find("Window/Content/TxtTitle2").GetComponent<Text>();

        _txtClubName = PanelTran.Find("Window/Content/ClubInfo/ClubInfo/TxtClubName").GetComponent<Text>();
        _txtClubLvTitle = PanelTran.Find("Window/Content/ClubInfo/ClubInfo/TxtLevel").GetComponent<Text>();
        _txtClubLv = PanelTran.Find("Window/Content/ClubInfo/ClubInfo/TxtLevel/Level").GetComponent<Text>();
        _txtClubExp = PanelTran.Find("Window/Content/ClubInfo/ClubInfo/TxtLevel/Level/Exp").GetComponent<Text>();
        _txtClubRank = PanelTran.Find("Window/Content/ClubInfo/TxtRank").GetComponent<Text>();
        _txtClubScore = PanelTran.Find("Window/Content/ClubInfo/TxtRank/Rank").GetComponent<Text>();
        _txtClubWinRateTitle = PanelTran.Find("Window/Content/ClubInfo/TxtClubWinRate").GetComponent<Text>();
        _txtClubWinRate = PanelTran.Find("Window/Content/ClubInfo/TxtClubWinRate/WinRate").GetComponent<Text>();
        _txtSuperStarTitle = PanelTran.Find("Window/Content/ClubInfo/TxtRoleWinRate").GetComponent<Text>();
        _txtSuperStarWinRate = PanelTran.Find("Window/Content/ClubInfo/TxtRoleWinRate/WinRate").GetComponent<Text>();
        _imgClubFlag = PanelTran.Find("Window/Content/ClubInfo/IconClubFlag/ClubLogo").GetComponent<Image>();
        _imgClubColor = PanelTran.Find("Window/Content/ClubInfo/IconClubFlag").GetComponent<Image>();
        _imgSuperStarBoxer = PanelTran.Find("Window/Content/ClubInfo/ImgMask/ImgIcon").GetComponent<Image>();
        _imgClubExp = PanelTran.Find("Window/Content/ClubInfo/ClubInfo/LevelBar/Bar").GetComponent<Image>();
        _btnClose = PanelTran.Find("Window/Content/BtnClose").GetComponent<Button>();
        _windowCanavsGroup = PanelTran.Find("Window").GetComponent<CanvasGroup>();
        _clubRankItemRoot = PanelTran.Find("Window/Content/Scroll View/Viewport/Content");
        _rankAwarditemRoot = PanelTran.Find("Window/Content/RankGiftInfo");

        _anim = PanelTran.GetComponent<Animation>();
        AnimationEventLoader animationEventLoader = AnimationEventLoader.BuildBind(_anim);
        // Bound at time 1 of the out clip, so Hide runs from the animation and not directly from
        // the close button.
        animationEventLoader.AddAnimationEvent(_anim.GetClip(ANIM_DIALOG_OUT), 1f, OnAnimDialogOutEnd);
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        // Labels are read from LanguageManager again on every show rather than once in Init.
        _txtTitleTop.text = LanguageManager.Instance.GetValue(1009001);
        _txtTitleRank.text = LanguageManager.Instance.GetValue(1009007);

        _txtClubRank.text = LanguageManager.Instance.GetValue(1009014);
        _txtClubLvTitle.text = LanguageManager.Instance.GetValue(1009003);
        _txtClubWinRateTitle.text = LanguageManager.Instance.GetValue(1009004);
        _txtSuperStarTitle.text = LanguageManager.Instance.GetValue(1009005);

        _txtClubName.text = SaveDataManager.Instance.CurClubName;
        _txtClubLv.text = SaveDataManager.Instance.CurClubLv.ToString();
        // Fill ratio of current to required experience; for example, 30 of 120 gives 0.25.
        _imgClubExp.fillAmount = ((float)SaveDataManager.Instance.CurClubExp) / SaveDataManager.Instance.CurUpClubExp;
        _txtClubScore.text = SaveDataManager.Instance.CurClubScore.ToString();
        // The same two experience values, shown as text through a format entry.
        _txtClubExp.text = LanguageManager.Instance.GetValueToFormat(1009008, new string[] { SaveDataManager.Instance.CurClubExp.ToString(), SaveDataManager.Instance.CurUpClubExp.ToString() });
        _imgClubColor.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubColorPath);
        _imgClubFlag.sprite = UITools.LoadSprite(SaveDataManager.Instance.CurClubLogoIconPath);
        int winTotal, winCount;
        // The first out parameter receives the win count and the second the total.
        SaveDataManager.Instance.GetClubWinAndTotalCount(out winCount, out winTotal);
        // With no games played, fallback text is shown instead of a rate, which avoids dividing by
        // zero.
        if (winTotal == 0)
        {
            _txtClubWinRate.text = LanguageManager.Instance.GetValue(1009009);
        }
        else
        {
            // Example: 3 wins out of 8 gives 3 / 8 * 100 = 37.5, which "F1" formats as "37.5".
            _txtClubWinRate.text = LanguageManager.Instance.GetValueToFormat(1009011, new string[] { winCount.ToString(), ((float)winCount / winTotal * 100f).ToString("F1") });
        }
        JsonBoxerInfo bestBoxerInfo = SaveDataManager.Instance.StarBoxerInfo;
        // If either count is zero, the fallback text is shown and the icon is hidden, so the icon
        // appears only when the boxer has at least one win.
        if (bestBoxerInfo.TotalCount == 0 || bestBoxerInfo.WinCount == 0)
        {
            _txtSuperStarWinRate.text = LanguageManager.Instance.GetValue(1009010);
            _imgSuperStarBoxer.gameObject.SetActive(false);
        }
        else
        {
            _txtSuperStarWinRate.text = LanguageManager.Instance.GetValueToFormat(1009006, new string[] { bestBoxerInfo.WinCount.ToString(), ((float)bestBoxerInfo.WinCount / bestBoxerInfo.TotalCount * 100f).ToString("F1") });
            // The boxer's content record is looked up by id only to get its icon path.
            BoxerContent bestBoxerContent = ContentManager.Instance.FindContent<BoxerContent>(bestBoxerInfo.BoxerId, ContentManager.Instance.DicBoxerContents);
            _imgSuperStarBoxer.sprite = UITools.LoadSprite(bestBoxerContent.IconPath);
            _imgSuperStarBoxer.gameObject.SetActive(true);
        }
        
        // The player's own club goes first, then one entry per enemy club. After sorting with
        // ScoreCompare, list position i is shown as rank i + 1, so index 0 is rank 1.
        List<ClubRankInfoItemData> clubRankList = new List<ClubRankInfoItemData>();
        ClubRankInfoItemData clubRankInfo = new ClubRankInfoItemData(SaveDataManager.Instance.JsonSaveData);
        clubRankList.Add(clubRankInfo);
        for (int i=0;i< SaveDataManager.Instance.EnemyClubInfos.Length;i++)
        {
            ClubRankInfoItemData clubRankInfoItemData = new ClubRankInfoItemData(SaveDataManager.Instance.EnemyClubInfos[i]);
            clubRankList.Add(clubRankInfoItemData);
        }
        clubRankList.Sort(new ClubRankInfoItemData.ScoreCompare());
        for (int i = 0; i < clubRankList.Count; i++)
        {
            // A new item is created under the scroll view's content root on every show; RecycleCom
            // is what empties the list again.
            ClubRankInfoItem clubRankInfoItem = new ClubRankInfoItem(UIComType.ClubRankInfoItem, _clubRankItemRoot);
            _listClubRankInfoItems.Add(clubRankInfoItem);
            clubRankInfoItem.SetCom(i + 1, clubRankList[i]);
            clubRankInfoItem.SetVisble(true);
        }

        // One RankAwardItem is built per award entry, in array order.
        JsonRankScoreAwardInfo[] rankScoreAwardInfo = SaveDataManager.Instance.RankScoreAwardInfos;
        for (int i = 0; i < rankScoreAwardInfo.Length; i++)
        {
            RankAwardItem rankAwardItem = new RankAwardItem(UIComType.RankAwardItem, _rankAwarditemRoot);
            rankAwardItem.SetCom(rankScoreAwardInfo[i]);
            rankAwardItem.SetVisble(true);
            _listRankAwardItems.Add(rankAwardItem);
        }
    }
    /// <summary>
    /// The claim is made in SaveDataManager before listeners are notified, so handlers run after
    /// the save data has changed.
    /// </summary>
    public void GetRankAward(int rankAwardid)
    {
        SaveDataManager.Instance.GetRankScoreAward(rankAwardid);
        if (AfterGetRankAwardEvent!=null)
        {
            AfterGetRankAwardEvent.Invoke(rankAwardid);
        }
    }
    public override void AfterHide()
    {
        base.AfterHide();
    }
    /// <summary>
    /// Each item is recycled and the lists are cleared, so the next AfterShow starts building from
    /// empty lists.
    /// </summary>
    public override void RecycleCom()
    {
        base.RecycleCom();
        for (int i = 0; i < _listClubRankInfoItems.Count; i++)
        {
            _listClubRankInfoItems[i].Recycle();
        }
        _listClubRankInfoItems.Clear();
        for (int i = 0; i < _listRankAwardItems.Count; i++)
        {
            _listRankAwardItems[i].Recycle();
        }
        _listRankAwardItems.Clear();
    }
    /// <summary>
    /// The panel is shown before its clip plays, and raycasts are turned back on because
    /// PlayAnimDialogOut turned them off.
    /// </summary>
    public void PlayAnimDialogIn()
    {
        Show();
        _anim.Play(ANIM_DIALOG_IN);
        _windowCanavsGroup.blocksRaycasts = true;
    }

    /// <summary>
    /// This method does not hide the panel; OnAnimDialogOutEnd does that when the clip's event
    /// fires.
    /// </summary>
    public void PlayAnimDialogOut()
    {
        _anim.Play(ANIM_DIALOG_OUT);
        _windowCanavsGroup.blocksRaycasts = false;
    }

    private void OnAnimDialogOutEnd()
    {
        Hide();
    }

    /// <summary>
    /// Only the close button is wired to this handler in Init.
    /// </summary>
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            PlayAnimDialogOut();
        }
        else
        {
        }
    }
}
