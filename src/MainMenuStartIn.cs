/*
 * Sets up the main menu scene when it loads and decides which pop-ups appear. Awake hides open
 * dialogs, starts menu audio, hands the main and ready cameras and the boxer display positions to
 * the menu dialog, ready dialog and boxer manager, then shows the welcome dialog when no club
 * exists. For an existing club it shows the main menu, runs either the guide start or the daily
 * award check, then the VIP, rating and interstitial checks in that order. The remaining public
 * methods forward boxer and skin display requests to BoxerMainMenuManager.
 */
using UnityEngine;

public class MainMenuStartIn : MonoBehaviour
{

    public Transform BoxerMainPos;
    public Transform BoxerBluePos;
    public Transform BoxerRedPos;

    public Camera CameraMain;
    public Camera CameraReady;

    void Awake()
    {
        UIManager.Instance.HideAllDialog();
        UISounds.Instance.Build();
        MainMenuSounds.Instance.PlayBGMMainMenu();
        
        // The ready camera starts inactive; MainMenuDialog and ReadyDialog both receive it, and
        // MainMenuDialog also gets the controller built on the main camera.
        CameraReady.gameObject.SetActive(false);
        MainMenuCamera cameraController = MainMenuCamera.Build(CameraMain.gameObject);
        MainMenuDialog.Instance.BindCamera(cameraController, CameraReady);

        BoxerMainMenuManager.Instance.InitShowPos(BoxerMainPos,BoxerBluePos , BoxerRedPos);

        ReadyDialog.Instance.BindReadyCamera(CameraReady);
  
        if (SaveDataManager.Instance.IsCreatedClub)
        {
            MainMenuDialog.Instance.Show(true);

            // While the guide is incomplete, the daily VIP is marked done and the guide starts in
            // place of the daily award check.
            if (!PlayerPrefsTools.IsCompleteGuide)
            {
               
                PlayerDataManager.Instance.DoneShowDayVip();
                GuideDialog.Instance.StartGuideStartCompetition();

            }
            else
            {

                // This marking happens before ResolveVipDialogShowLogic reads IsNeedShowDayVip
                // below.
                if (SaveDataManager.Instance.IsSameDayVipShowDay)
                {
                    PlayerDataManager.Instance.DoneShowDayVip();

                }

                ResolveDayAwardLogic();
            }

            //一次只显示一个弹出面板的处理
            SaveDataManager.Instance.ShowOnePopUpDialog = false;


            // These three checks run after ShowOnePopUpDialog has been reset to false.
            ResolveVipDialogShowLogic();
            ResolveEvaluationShowLogic();
            ResolveInterstitialShowLogic();
        }
        else
        {
            WelcomeDialog.Instance.Show(true);
        }
    }

    /// <summary>
    /// Vip弹出处理
    /// </summary>
    private void ResolveVipDialogShowLogic()
    {

        // VIP users and owners of the super package or no-ads option get no VIP pop-up, and
        // CanShowSwich("pay_estimate") must also return true.
        if (SaveDataManager.Instance.IsVip || SaveDataManager.Instance.HasSuperPackageOrNoAdv)
        {
            return;
        }
        if (!YunBuAdManager.Instance.CanShowSwich("pay_estimate"))
        {
            return;
        }

        //弹出的顺序关系
        if (PlayerDataManager.Instance.IsNeedShowDayVip)
        {
            // The three conditions are checked independently, so more than one can call PlayAnimIn
            // in the same pass; each flag is marked done right after.
            VipDialog.Instance.PlayAnimIn();
            PlayerDataManager.Instance.DoneShowDayVip();
        }

        if (PlayerDataManager.Instance.IsNeedShowFirstCompetitionVip)
        {
            VipDialog.Instance.PlayAnimIn();
            PlayerDataManager.Instance.DoneShowFirstCompetitionVip();
        }

        if (PlayerDataManager.Instance.IsNeedShowDefeatVip)
        {
            VipDialog.Instance.PlayAnimIn();
            PlayerDataManager.Instance.DoneShowDefeatVip();
        }

        if (PlayerDataManager.Instance.IsNeedShowSuperPackageWhenWin)
        {
            // The super package win flag is only marked done; no dialog is opened for it here.
            PlayerDataManager.Instance.DoneSuperPackageWinPopUp();

        }
    }
    /// <summary>
    /// 评价
    /// </summary>
    private void ResolveEvaluationShowLogic()
    { 
        if(!YunBuAdManager.Instance.CanShowSwich("showMarket"))
        {
            return;
        }


        // CheckFirstPopUpEvaluationDialog runs before IsNeedShowEvaluationDialog is read.
        PlayerDataManager.Instance.CheckFirstPopUpEvaluationDialog();
        if (PlayerDataManager.Instance.IsNeedShowEvaluationDialog)
        {
            EvaluationDialog.Instance.PlayAnimIn();
            PlayerDataManager.Instance.DoneShowEvaluation();
        }

    }

    /// <summary>
    /// 转场弹出
    /// </summary>
    private void ResolveInterstitialShowLogic()
    {

        if (SaveDataManager.Instance.IsVip || SaveDataManager.Instance.HasSuperPackageOrNoAdv)
        {
            return;
        }

        if (PlayerDataManager.Instance.IsNeedShowInterstitialWhenWin)
        {
            PlayerDataManager.Instance.DoneWinInterstitial();
        }

        // The defeat VIP flag is cleared here as well, which matters when the VIP check returned
        // early on its switch and left the flag set.
        if (PlayerDataManager.Instance.IsNeedShowDefeatVip)
        {
            PlayerDataManager.Instance.DoneShowDefeatVip();
        }

        // The "main" interstitial is requested whether or not any flag was set; only VIP and no-ad
        // users return before it.
        YunBuAdManager.Instance.ShowInterstitial("main", false, null);

     
    }

    /// <summary>
    /// 发放奖励
    /// </summary>
     private void ResolveDayAwardLogic()
     {
         // DoneDayAward is called only when HaveDayAward is true.
         if (PlayerDataManager.Instance.HaveDayAward)
         {
             PlayerDataManager.Instance.DoneDayAward();
         }
     }

    
     public void ShowBoxerMain(int boxerId)
     {
         BoxerMainMenuManager.Instance.ShowBoxerMain(boxerId);
     }


     public void SetBoxerMainGloveSkin(int gloveId)
     {
         BoxerMainMenuManager.Instance.SetBoxerMainGloveSkin(gloveId);
     }

     public void SetBoxerMainShortSkin(int shortId)
     {
         BoxerMainMenuManager.Instance.SetBoxerMainShortSkin(shortId);
     }

     public void ResetToShowCurBoxerSkin()
     {
         BoxerMainMenuManager.Instance.ResetToShowCurBoxerSkin();
     }

}
