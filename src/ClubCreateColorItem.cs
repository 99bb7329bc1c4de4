/*
 * Shows one flag background color choice. A click passes its row to the sub dialog's
 * SelectColorIcon, and the dialog's OnChangeSelectColorEvent gives every subscribed item the
 * chosen Id, so each item turns its own check mark on or off. Init wires the button, SetCom binds
 * a row and subscribes, and Recycle unsubscribes.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 创建俱乐部时可选的一个旗帜底色；SetCom订阅的选中事件在Recycle中移除。
/// </summary>
public class ClubCreateColorItem : BaseComponet
{
    private Image _imgIcon;
    private GameObject _goImgChoosed;
    private Button _btnSelect;
    private ClubCreateConfigContent _content;
    private WelcomeCreateClubSubDialog _subDialog;

    public ClubCreateColorItem(UIComType type, Transform father) : base(type, father)
    {
    }

    public ClubCreateConfigContent Content
    {
        get { return _content; }
    }

    public override void Init()
    {
        base.Init();
        _imgIcon = ComTran.Find("ImgIcon").GetComponent<Image>();
        _goImgChoosed = ComTran.Find("ImgChoosed").gameObject;
        _btnSelect = ComTran.GetComponent<Button>();
        // Clearing first keeps a repeated Init from adding a second click handler.
        _btnSelect.onClick.RemoveAllListeners();
        _btnSelect.onClick.AddListener(OnBtnClick);
    }

    public void SetCom(ClubCreateConfigContent content, WelcomeCreateClubSubDialog subDialog)
    {
        _content = content;
        _subDialog = subDialog;
        _imgIcon.sprite = UITools.LoadSprite(content.ColorPath);
        _goImgChoosed.SetActive(false);
        // Each SetCom adds a subscription, so every SetCom needs a matching Recycle, or the item
        // reacts more than once to each selection.
        _subDialog.OnChangeSelectColorEvent += RefreshChoosed;
    }

    private void OnBtnClick()
    {
        UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
        _subDialog.SelectColorIcon(_content);
    }

    /// <summary>
    /// 只有选中的那一个显示选中框
    /// </summary>
    private void RefreshChoosed(int iconId)
    {
        _goImgChoosed.SetActive(iconId == _content.Id);
    }

    public override void Recycle()
    {
        base.Recycle();
        _subDialog.OnChangeSelectColorEvent -= RefreshChoosed;
    }
}
