/*
 * Each time the welcome page is shown, it plays the dialog sound and fills its title, description
 * and button text from language keys. Showing is left to WelcomeDialog because CanvasShowLogic is
 * empty. Hiding only stops the page from taking raycasts. Pressing next asks WelcomeDialog to hide
 * the welcome page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 首次进入的欢迎页，点击下一步进入创建俱乐部。
/// </summary>
public class WelcomeFirstInSubDialog : BaseSubDialog
{
    private Text _txtTitle;
    private Text _txtDes;
    private MultiImageButton _btnNext;
    private Text _txtBtnNext;

    public override void Init()
    {
        base.Init();
        _txtTitle = PanelTran.Find("Content/TxtTitle").GetComponent<Text>();
        _txtDes = PanelTran.Find("Content/TxtDes").GetComponent<Text>();
        _btnNext = PanelTran.Find("Content/BtnNext").GetComponent<MultiImageButton>();
        _txtBtnNext = PanelTran.Find("Content/BtnNext/TxtBtn").GetComponent<Text>();
        _btnNext.onClick.AddListener(() => { OnMultBtnClick(_btnNext); });
    }

    // 显隐由WelcomeDialog的动画控制，动画事件到达后才可点击
    public override void CanvasShowLogic()
    {

    }

    public override void CanvasHideLogic()
    {
        // Only blocksRaycasts is switched off. Alpha and the GameObject are untouched, so the page
        // can still be drawn.
        SetVisble(false);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        UISounds.Instance.PlaySound(UISounds.UISoundType.DialogShow);
        _txtTitle.text = LanguageManager.Instance.GetValue(1006001);
        _txtDes.text = LanguageManager.Instance.GetValue(1006002);
        _txtBtnNext.text = LanguageManager.Instance.GetValue(1006003);
    }

    public void SetVisble(bool b)
    {
        // Controls only whether the page receives clicks, through the CanvasGroup held by the base
        // class.
        _canvasGroup.blocksRaycasts = b;
    }

    private void OnMultBtnClick(MultiImageButton btn)
    {
        // Other buttons are ignored, and the click sound plays only for the next button.
        if (btn == _btnNext)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            BaseDialog<WelcomeDialog>.Instance.HideWelcome();
        }
    }
}
