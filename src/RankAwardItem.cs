/*
 * Shows one rank score reward tier, with three looks: claimed, claimable and not yet claimable.
 * SetCom fills the rank score, texts, icon and glow colour from the RankScoreAwardContent found by
 * the award id. ShowInfo then maps the award's HaveGet and IsCanGet flags to one of those looks.
 * When ClubInfoDialog raises AfterGetRankAwardEvent, each subscribed item redraws only if the
 * passed id is its own. The info button opens the reward details dialog, the get button asks
 * ClubInfoDialog to claim, and Recycle drops the event subscription.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankAwardItem : BaseComponet {
    public enum AwardState {
        HaveGet,
        CanGet,
        CantGet
    }
    /// <summary>
    /// This clip plays on the glow child only while the reward is claimable.
    /// </summary>
    private const string ANIM_NAME_CANGET = "UI_ClubGiftLight";
    private Animation _animEffect;
    private Image _imgIcon;
    private Image _imgEffectColor;
    private Text _txtRank;
    private Text _txtInfo;
    private Text _txtGetTips;
    private GameObject _goHaveGet;
    private MultiImageButton _btnGet;
    private MultiImageButton _btnAwardInfo;
    /// <summary>
    /// A grey tint is applied to the icon once the reward is claimed.
    /// </summary>
    private Color _haveGetColor = new Color(0.49019608f,0.49019608f,0.49019608f,1);

    private JsonRankScoreAwardInfo _awardInfo;
    private RankScoreAwardContent _rankScoreAwardContent;


    public RankAwardItem(UIComType type, Transform father) : base(type, father) {
    }

    public override void Init() {
        base.Init();
        this._animEffect = this.ComTran.Find("ClubGiftLight").GetComponent<Animation>();
        // The icon is the root's own Image. The glow's colour and its animation both live on the
        // ClubGiftLight child.
        this._imgIcon = this.ComTran.GetComponent<Image>();
        this._imgEffectColor = this.ComTran.Find("ClubGiftLight").GetComponent<Image>();
        this._txtRank = this.ComTran.Find("TxtRank").GetComponent<Text>();
        this._txtInfo = this.ComTran.Find("BtnAwardInfo/TxtInfo").GetComponent<Text>();
        this._txtGetTips = this.ComTran.Find("BtnGet/TxtGet").GetComponent<Text>();
        this._goHaveGet = this.ComTran.Find("ImgChoosed").gameObject;
        this._btnGet = this.ComTran.Find("BtnGet").GetComponent<MultiImageButton>();
        this._btnAwardInfo = this.ComTran.Find("BtnAwardInfo").GetComponent<MultiImageButton>();
        // A pooled item runs Init again, so the listeners of its last use go first, as the sibling items do.
        this._btnAwardInfo.onClick.RemoveAllListeners();
        this._btnGet.onClick.RemoveAllListeners();
        this._btnAwardInfo.onClick.AddListener(() => { this.OnMultBtnClick(this._btnAwardInfo); });
        this._btnGet.onClick.AddListener(() => { this.OnMultBtnClick(this._btnGet); });
    }

    public void SetCom(JsonRankScoreAwardInfo awardInfo) {
        this._awardInfo = awardInfo;
        this._rankScoreAwardContent =
            ContentManager.Instance.FindContent<RankScoreAwardContent>(this._awardInfo.RankScoreAwardId,
                ContentManager.Instance.DicRankScoreAwardContents);
        this._txtRank.text = this._rankScoreAwardContent.RankScore.ToString();
        this._txtGetTips.text = LanguageManager.Instance.GetValue(1009013);
        this._txtInfo.text = LanguageManager.Instance.GetValue(1009012);
        this._imgIcon.sprite = UITools.LoadSprite(this._rankScoreAwardContent.IconPath);
        this._imgEffectColor.color = this._rankScoreAwardContent.EffectColor;
        this.ShowInfo();
        // Recycle removes this handler. Until then, the dialog singleton calls this item on every
        // claim.
        ClubInfoDialog.Instance.AfterGetRankAwardEvent += this.RefreshShowInfo;
    }
    /// <summary>
    /// 显示排名积分奖品信息
    /// </summary>
    public void ShowInfo() {
        // HaveGet is tested first, so a claimed award shows as claimed even when IsCanGet is also
        // true.
        if (this._awardInfo.HaveGet) {
            this.ShowInfoByState(AwardState.HaveGet);
        }
        else {
            if (this._awardInfo.IsCanGet) {
                this.ShowInfoByState(AwardState.CanGet);
            }
            else {
                this.ShowInfoByState(AwardState.CantGet);
            }
        }
    }

    public void RefreshShowInfo(int rankAwardId) {
        // The match uses the content id, which is the same id the get button sends to
        // GetRankAward.
        if (rankAwardId == this._rankScoreAwardContent.Id) {
            this.ShowInfo();
        }
    }

    /// <summary>
    /// The claimable state swaps the info button for the get button and starts the glow. The other
    /// two states stop the glow, and only the claimed state greys the icon and shows the claimed
    /// badge.
    /// </summary>
    private void ShowInfoByState(AwardState awardState) {
        switch (awardState) {
            case AwardState.CanGet:
                this._btnGet.gameObject.SetActive(true);
                this._btnAwardInfo.gameObject.SetActive(false);
                this._goHaveGet.gameObject.SetActive(false);
                this._imgIcon.color = Color.white;
                this._animEffect.Play(RankAwardItem.ANIM_NAME_CANGET);
                break;
            case AwardState.CantGet:
                this._btnGet.gameObject.SetActive(false);
                this._btnAwardInfo.gameObject.SetActive(true);
                this._goHaveGet.gameObject.SetActive(false);
                this._imgIcon.color = Color.white;
                this._animEffect.Stop();
                break;
            case AwardState.HaveGet:
                this._btnGet.gameObject.SetActive(false);
                this._btnAwardInfo.gameObject.SetActive(true);
                this._goHaveGet.gameObject.SetActive(true);
                this._imgIcon.color = this._haveGetColor;
                this._animEffect.Stop();
                break;
        }
    }

    public override void Recycle() {
        base.Recycle();
        ClubInfoDialog.Instance.AfterGetRankAwardEvent -= this.RefreshShowInfo;
    }

    #region event handle and response

    /// <summary>
    /// Both buttons share this handler and are told apart by reference. No claim state is checked
    /// here, since the handler only plays the sound and forwards the call.
    /// </summary>
    private void OnMultBtnClick(MultiImageButton btn) {
        if (btn == this._btnAwardInfo) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick, 0f);
            RankAwardInfoDialog.Instance.ShowRankAwardInfo(this._rankScoreAwardContent);
        }
        else if (btn == this._btnGet) {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick, 0f);
            ClubInfoDialog.Instance.GetRankAward(this._rankScoreAwardContent.Id);
        }
    }

    #endregion
}
