/*
 * Simulated matchmaking wait, followed by a gameplay scene load. AfterShow resets the timers,
 * draws a random wait of 3 to 5 seconds and subscribes Update to UITimerManager. In Stage One,
 * Update shows the elapsed time as mm:ss until the wait runs out. It then hides the exit button,
 * shows the progress bar, starts loading the Gameplay scene and moves to Stage Two. Stage Two
 * copies the loader progress to the bar. Once loading completes, it hands the loader to
 * ReadyDialog, hides the main menu and this dialog, shows ReadyDialog and moves to None. AfterHide
 * removes the Update subscription and the banner.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MatchDialog : BaseDialog<MatchDialog>
{
    public enum Stage
    {
        None,
        One, 
        Two
    }

    #region Private Properties
    private const float MATCH_TIME_MIN = 3f;//匹配等待最小时间
    private const float MATCH_TIME_MAX = 5f;//匹配等待最大时间
    private Text _txtTitle;
    private Text _txtLoading;
    private Text _txtExpectedTime;
    private MultiImageButton _btnExit;
    private Text _txtBtnExit;
    private Image _imgProcess;
    private Image _imgProcessBottom;
    /// <summary>
    /// _curWaitTime counts up from zero for the elapsed-time label. _curMatchTime counts down from
    /// the random wait, and Stage One ends when it goes below zero.
    /// </summary>
    private float _curWaitTime;
    private float _curMatchTime;
    private SceneLoader _loaderGmeplay;
    private FilledHorizontalImgBar _filledHorizontalImg;
    private Animation _anim;
    /// <summary>
    /// AfterShow resets this to One every time, so this initial value only matters before the first
    /// show.
    /// </summary>
    private Stage _stage = Stage.One;
    private const string ANIM_NAME_IN = "UI_Match_In";
    private const string ANIM_NAME_OUT = "UI_Match_Out";
    #endregion

    #region Overrided methods
    public override void Init()
    {
        _txtTitle = PanelTran.Find("Window/TxtTitle").GetComponent<Text>();
        _txtExpectedTime = PanelTran.Find("Window/ImgCircle/TxtExpectedTime").GetComponent<Text>();
        _txtLoading = PanelTran.Find("Window/ImgCircle/TxtLoad").GetComponent<Text>();
        _btnExit = PanelTran.Find("Window/BtnExit").GetComponent<MultiImageButton>();
        _txtBtnExit = PanelTran.Find("Window/BtnExit/TxtBtn").GetComponent<Text>();
        _imgProcess = PanelTran.Find("Window/ImgProc").GetComponent<Image>();
        _imgProcessBottom = PanelTran.Find("Window/ImgBottom").GetComponent<Image>();
        _filledHorizontalImg = new FilledHorizontalImgBar(_imgProcess, _imgProcessBottom.rectTransform.sizeDelta.x);
        _anim = PanelTran.GetComponent<Animation>();
        _btnExit.onClick.AddListener(() => { OnMultiBtnClick(_btnExit); });
    }



    public override void CanvasShowLogic()
    {
        base.CanvasShowLogic();
        _anim.Play(ANIM_NAME_IN);
    }

    public override void CanvasHideLogic()
    {
        base.CanvasHideLogic();
        _anim.Play(ANIM_NAME_OUT);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        YunBuAdManager.Instance.ShowBanner(48, "oversea");
        _curWaitTime = 0;
        // Random.Range with float bounds can return any value from 3 to 5 inclusive, so the wait
        // is usually not a whole number of seconds.
        _curMatchTime = UnityEngine.Random.Range(MATCH_TIME_MIN, MATCH_TIME_MAX);
        _btnExit.gameObject.SetActive(true);
        _imgProcessBottom.gameObject.SetActive(false);
        _imgProcess.gameObject.SetActive(false);
        _txtTitle.text = LanguageManager.Instance.GetValue(1002001);
        _txtLoading.text = LanguageManager.Instance.GetValue(1002002);
        _txtBtnExit.text = LanguageManager.Instance.GetValue(1002004);

        // Each AfterShow adds one subscription and each AfterHide removes one, so the two must
        // stay paired. A second += of the same method would make Update run twice per frame.
        UITimerManager.Instance.UpdateDelegateEvent += Update;

        _stage = Stage.One;
    }



    public override void Update()
    {
        // Both counters change on every frame in every stage, including None, for as long as
        // Update stays subscribed.
        _curWaitTime += Time.deltaTime;
        _curMatchTime -= Time.deltaTime;

        if(_stage == Stage.One)
        {
            // This runs before the switch, so on the frame the countdown expires, the Stage One
            // branch overwrites this label at once.
            _txtExpectedTime.text = LanguageManager.Instance.GetValue(1002003)+"  "+FormatTime();
        }
        switch (_stage)
        {
            case Stage.One:
                if (_curMatchTime < 0)
                {
                    _txtExpectedTime.text = LanguageManager.Instance.GetValue(1002005);
                    _txtLoading.text = LanguageManager.Instance.GetValue(1002006);
                    _btnExit.gameObject.SetActive(false);


                    _imgProcessBottom.gameObject.SetActive(true);
                    _imgProcess.gameObject.SetActive(true);

                    _filledHorizontalImg.SetFillAmount(0f);
                    _loaderGmeplay = SceneMoudle.SceneManager.Instance.LoadSceneWithOutLoadingScene(SceneIndex.Gameplay);
                    _stage = Stage.Two;
                }
                break;
            case Stage.Two:
                _filledHorizontalImg.SetFillAmount(_loaderGmeplay.CurProcess);
                if (_loaderGmeplay.IsLoadComplete)
                {
                    // These steps run once per show. Setting the stage to None at the end means
                    // later frames match neither case while Update stays subscribed.
                    SaveDataManager.Instance.RandomNewEnemy(false);
                    BaseDialog<ReadyDialog>.Instance.BindLoader(_loaderGmeplay);
                    BaseDialog<MainMenuDialog>.Instance.ShowCameraReady();
                    BaseDialog<MainMenuDialog>.Instance.Hide();
                    PlayerDataManager.Instance.CutCompetitionCost();
                    Hide();
                    BaseDialog<ReadyDialog>.Instance.Show();
                    _stage = Stage.None;
                }
                break;
        }


    }

    private string FormatTime()
    {
        // The cast applies before the division, so the elapsed seconds are truncated first. For
        // 75.4 s: minute = 75 / 60 = 1 and second = 75 % 60 = 15, which gives 01:15.
        int minute = (int)_curWaitTime / 60;
        int second = (int)_curWaitTime % 60;
        string time = string.Empty; ;
        if(minute == 0)
        {
            time += "00:";
        }
        else if (minute<10)
        {
            time += "0" + minute + ":";
        }
        else
        {
            // Minutes of 10 or more are written without padding, and 100 minutes or more print all
            // their digits, such as 100:00.
            time += minute + ":";
        }
        if (second < 10)
        {
            time += "0"+second;
        }
        else
        {
            time += second;
        }
        return time;
    }

    public override void AfterHide()
    {
        base.AfterHide();
        UITimerManager.Instance.UpdateDelegateEvent -= Update;
        YunBuAdManager.Instance.HideBanner();
    }

    /// <summary>
    /// Only forwards to the base implementation with the same arguments.
    /// </summary>
    public override void SetHierarchy(bool isLast, int index = 0)
    {
        base.SetHierarchy(isLast, index);
    }
    #endregion
    private void OnMultiBtnClick(MultiImageButton btn)
    {
        // The exit button only hides the dialog. Update hides this button once the countdown ends,
        // so the match can be left only during Stage One.
        if (btn == _btnExit)
        {
            UISounds.Instance.PlaySound(UISounds.UISoundType.BtnClick);
            Hide();
        }

    }

}
