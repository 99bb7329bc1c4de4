/*
 * Shows one reward in a rank award info list. Init finds the frame, icon and label, and SetCom
 * paints them from an AwardListContent entry. The icon comes from the content table that matches
 * the award type. The label shows either a count or a localized unlock note, depending on how the
 * award is granted.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 获取俱乐部积分奖励奖励信息列表里的item的脚本
/// </summary>
public class RankAwardInfoItem : BaseComponet {
    private Image _imgIcon;
    private Text _txtExtraDes;
    private Image _imgFrame;

    public RankAwardInfoItem(UIComType type, Transform father) : base(type, father) {
    }

    public override void Init() {
        base.Init();
        // The frame is the Image on the item root itself, not on a child.
        this._imgFrame = this.ComTran.GetComponent<Image>();
        this._imgIcon = this.ComTran.Find("ImgItem").GetComponent<Image>();
        this._txtExtraDes = this.ComTran.Find("TxtName").GetComponent<Text>();
    }

    public void SetCom(AwardListContent content) {
        this._imgFrame.color = content.FrameColor;
        // Each award type reads its icon path from its own content dictionary, using the same
        // ItemId. A type not listed here leaves the previous sprite in place.
        switch (content.AwardType) {
            case AwardType.Boxer:
                BoxerContent boxerContent =
                    ContentManager.Instance.FindContent<BoxerContent>(content.ItemId,
                        ContentManager.Instance.DicBoxerContents);
                this._imgIcon.sprite = UITools.LoadSprite(boxerContent.IconPath);
                break;
            case AwardType.Glove:
                GloveContent gloveContent =
                    ContentManager.Instance.FindContent<GloveContent>(content.ItemId,
                        ContentManager.Instance.DicGlovesContents);
                this._imgIcon.sprite = UITools.LoadSprite(gloveContent.IconPath);
                break;
            case AwardType.Item:
                ItemContent itemContent =
                    ContentManager.Instance.FindContent<ItemContent>(content.ItemId,
                        ContentManager.Instance.DicItemContents);
                this._imgIcon.sprite = UITools.LoadSprite(itemContent.IconPath);
                break;
            case AwardType.Short:
                ShortContent shortContent =
                    ContentManager.Instance.FindContent<ShortContent>(content.ItemId,
                        ContentManager.Instance.DicShortsContents);
                this._imgIcon.sprite = UITools.LoadSprite(shortContent.IconPath);
                break;
        }
        // A Get award shows the amount, so a Count of 3 shows 3. An Unlock award shows fixed
        // localized text instead of a number.
        switch (content.AwardWay) {
            case AwardWay.Get:
                this._txtExtraDes.text = content.Count.ToString();
                break;
            case AwardWay.Unlock:
                this._txtExtraDes.text = LanguageManager.Instance.GetValue(1012001);
                break;
        }
    }

    public override void Recycle() {
        base.Recycle();
    }
}
