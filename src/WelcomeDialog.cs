/*
 * Runs the first-launch flow through three sub-panels, welcome, create club and recruit, chained
 * by animation events bound in Init. Each in clip ends by making its panel visible. The Hide
 * methods play an out clip whose end event starts the next step. The recruit out clip ends by
 * closing this dialog and opening the main menu. The Set methods collect the club name, flag,
 * colour and first boxer id into fields. CompleteCreate saves them in one call, so they must be
 * set before it runs.
 */
using UnityEngine;
using DG.Tweening;

public class WelcomeDialog : BaseDialog<WelcomeDialog>
{
    private const string ANIM_NAME_WELCOME_IN = "UI_WelcomWindow_In";
    private const string ANIM_NAME_WELCOME_OUT = "UI_WelcomWindow_Out";
    private const string ANIM_NAME_CREATE_CLUB_IN = "UI_CreateClubWindow_In";
    private const string ANIM_NAME_CREATE_CLUB_OUT = "UI_CreateClubWindow_Out";
    private const string ANIM_NAME_RECRUIT_IN = "UI_RecruitWindow_In";
    private const string ANIM_NAME_RECRUIT_OUT = "UI_RecruitWindow_Out";

    private WelcomeFirstInSubDialog _firstInSubDialog;
    private WelcomeCreateClubSubDialog _createClubSubDialog;
    private WelcomeRecruitSubDialog _recruitSubDialog;

    private Animation _anim;

    private string _clubName;
    private string _clubFlagIconPath;
    private string _clubColorIconPath;
    private int _firstBoxerId;

    public WelcomeDialog()
    {
    }


    public override void Init()
    {
        base.Init();

        _anim = PanelTran.GetComponent<Animation>();

        // Each sub-dialog is bound to its child window by name, so those three children must exist
        // under PanelTran.
        _firstInSubDialog = new WelcomeFirstInSubDialog();
        _firstInSubDialog.BindSubDialog(PanelTran.Find("WelcomWindow").gameObject);
        _createClubSubDialog = new WelcomeCreateClubSubDialog();
        _createClubSubDialog.BindSubDialog(PanelTran.Find("CreateClubWindow").gameObject);
        _recruitSubDialog = new WelcomeRecruitSubDialog();
        _recruitSubDialog.BindSubDialog(PanelTran.Find("RecruitWindow").gameObject);

        // Event chain: welcome-in makes welcome visible, welcome-out opens create-club,
        // create-club-in makes it visible, create-club-out opens recruit, recruit-in makes it
        // visible, and recruit-out finishes the flow.
        AnimationEventLoader animLoader =  AnimationEventLoader.BuildBind(_anim);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_WELCOME_IN), 1, VisibleWelcome);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_WELCOME_OUT), 1, ShowCreateClub);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_CREATE_CLUB_IN), 1, VisibleCreateClube);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_CREATE_CLUB_OUT), 1, ShowRecruit);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_RECRUIT_IN), 1, VisibleRecruit);
        animLoader.AddAnimationEvent(_anim.GetClip(ANIM_NAME_RECRUIT_OUT), 1, OnCompleteCreate);
    }

    public override void AfterShow()
    {
        base.AfterShow();
        ShowWelcome();
    }

    public override void AfterHide()
    {
        // All three sub-panels are hidden, so a later show starts from a clean state and then
        // opens only the welcome panel.
        base.AfterHide();
        _firstInSubDialog.Hide();
        _createClubSubDialog.Hide();
        _recruitSubDialog.Hide();
    }

    private void ShowWelcome()
    {
        // The sub-dialog is shown as the in clip starts. It becomes visible only in
        // VisibleWelcome, at the clip's end.
        _anim.Play(ANIM_NAME_WELCOME_IN);
        _firstInSubDialog.Show();
    }

    private void VisibleWelcome()
    {
        _firstInSubDialog.SetVisble(true);
    }

    public void HideWelcome()
    {
        // The welcome panel is hidden at once while its out clip plays. The create-club step
        // starts only from that clip's end event.
        _anim.Play(ANIM_NAME_WELCOME_OUT);
        _firstInSubDialog.Hide();
    }

    private void ShowCreateClub()
    {
        _anim.Play(ANIM_NAME_CREATE_CLUB_IN);
        _createClubSubDialog.Show();
    }

    private void VisibleCreateClube()
    {
        _createClubSubDialog.SetVisble(true);
    }

    public void HideCreateClub()
    {
        // Same pattern as HideWelcome. The recruit step waits for the create-club out clip to
        // finish.
        _anim.Play(ANIM_NAME_CREATE_CLUB_OUT);
        _createClubSubDialog.Hide();
    }


    private void ShowRecruit()
    {
        _anim.Play(ANIM_NAME_RECRUIT_IN);
        _recruitSubDialog.Show();
    }

    private void VisibleRecruit()
    {
        _recruitSubDialog.SetVisble(true);
    }

    public void HideRecruit()
    {
        // Ending the recruit clip triggers OnCompleteCreate, which closes the whole dialog.
        _anim.Play(ANIM_NAME_RECRUIT_OUT);
        _recruitSubDialog.Hide();
    }

    private void OnCompleteCreate()
    {
        // Reached only through the recruit out clip's end event.
        Hide();
        BaseDialog<MainMenuDialog>.Instance.Show();
        //如果未完成新手教学，会自动触发新手教学
        if (!PlayerPrefsTools.IsCompleteGuide)
        {
            BaseDialog<GuideDialog>.Instance.StartGuideStartCompetition();
        }
    }

    public void SetClubName(string name)
    {
        _clubName = name;
    }

    public void SetClubFlagIconPath(string path)
    {
        _clubFlagIconPath = path;
    }
    public void SetClubColorIconPath(string path)
    {
        _clubColorIconPath = path;
    }
    public void SetFirstBoxerId(int boxerId)
    {
        _firstBoxerId = boxerId;
    }

    /// <summary>
    /// Sends a "CreateClub" level-finish event and then saves the club from the collected fields.
    /// Fields never set are passed as null or 0. The current time stamp is then stored as the last
    /// energy recovery time, so recovery counts from club creation.
    /// </summary>
    public void CompleteCreate()
    {
        LorroFenAdManager.Instance.FinishLevel("CreateClub");
        SaveDataManager.Instance.CreateClub(_clubName, _clubFlagIconPath, _clubColorIconPath, _firstBoxerId);
        PlayerPrefsTools.SetLastRecoveryEnergyTimeStamp(UtilsTools.GetTimeNowTimeStamp());
    }
}
