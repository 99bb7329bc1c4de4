/*
 * Shows the rewards for one rank score tier. ShowRankAwardInfo shows the panel, writes the tier's
 * score in TXT_COLOR_ORANGE into a localized format string and loads the tier icon. It then
 * recycles the rows from the previous call and creates one RankAwardInfoItem row per award id
 * under the item root. AfterShow sets the two title texts.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RankAwardInfoDialog : BaseDialog<RankAwardInfoDialog>
{
    private const string TXT_COLOR_ORANGE = "#DE542AFF";
    private Button _btnClose;
    private Text _txtTitle;
    private Text _txtTtileDes;
    private Text _txtInfo;
    private Image _imgIcon;
    private Transform _awardInfoItemRoot;
    /// <summary>
    /// Owned by this dialog. It holds the rows created by the latest ShowRankAwardInfo call until
    /// RecycleCom recycles and clears them.
    /// </summary>
    private List<RankAwardInfoItem> _listRankAwardInfoItems = new List<RankAwardInfoItem>();
    public override void Init()
    {
        base.Init();
        _btnClose = PanelTran.Find("BtnClose").GetComponent<Button>();
        _txtTitle = PanelTran.Find("Content/TxtTitle").GetComponent<Text>();
        _txtTtileDes = PanelTran.Find("Content/TxtTitle/TxtInfo").GetComponent<Text>();
        _txtInfo = PanelTran.Find("Content/TxtInfo").GetComponent<Text>();
        _imgIcon = PanelTran.Find("Content/ImgGift/Img").GetComponent<Image>();
        _awardInfoItemRoot = PanelTran.Find("Content/AwardInfoItemRoot");
        _btnClose.onClick.AddListener(() => { OnBtnClick(_btnClose); });
    }
    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1012002);
        _txtTtileDes.text = LanguageManager.Instance.GetValue(1012003);
    }

    public void ShowRankAwardInfo(RankScoreAwardContent content)
    {
        Show(true);
        string rankScore = UITools.SetTxtContentColor(TXT_COLOR_ORANGE, content.RankScore.ToString());
        _txtInfo.text = LanguageManager.Instance.GetValueToFormat(1012004, new string[] { rankScore });
        _imgIcon.sprite = UITools.LoadSprite(content.IconPath);
        // This must run before the new rows are built. Otherwise the old rows stay on screen and
        // the list grows with every call.
        RecycleCom();
        ContentManager contentMgr = ContentManager.Instance;
        List<AwardListContent> _listAwardInfo = new List<AwardListContent>();
        // Each id in ListAwardId yields one row, in order. A repeated id shows as two rows, and an
        // empty id list shows none.
        for (int i = 0; i < content.ListAwardId.Count; i++)
        {
            AwardListContent _content = contentMgr.FindContent<AwardListContent>(content.ListAwardId[i], contentMgr.DicAwardListContents);
            _listAwardInfo.Add(_content);
        }
        for (int i = 0; i < _listAwardInfo.Count; i++)
        {
            RankAwardInfoItem item = new RankAwardInfoItem(UIComType.RankAwardInfoItem, _awardInfoItemRoot);
            item.SetCom(_listAwardInfo[i]);
            item.SetVisble(true);
            _listRankAwardInfoItems.Add(item);
        }
    }

    public override void AfterHide()
    {
        base.AfterHide();
    }
    /// <summary>
    /// Recycles each row, then clears the list so those rows are not recycled again on the next
    /// call.
    /// </summary>
    public override void RecycleCom()
    {
        base.RecycleCom();
        for (int i = 0; i < _listRankAwardInfoItems.Count; i++)
        {
            _listRankAwardInfoItems[i].Recycle();
        }
        _listRankAwardInfoItems.Clear();
    }
    private void OnBtnClick(Button btn)
    {
        if (btn == _btnClose)
        {
            Hide();
        }
    }
}
