/*
 * Plays the three mid-screen announcements of a bout: round start, time out and KO. Each Play
 * method stores the caller's callback, shows the dialog and starts its Animation. InitAnimEvent,
 * run once from Init, binds events at set positions on each clip. Each end event hides the dialog
 * and then runs the stored callback, so the caller continues only after the announcement has
 * finished. Each callback field holds only the latest handle: a second call of the same Play
 * method before the clip ends replaces the first caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundDialog : BaseDialog<RoundDialog>
{
    /// <summary>
    /// Signature for the callbacks run after an announcement clip finishes and the dialog has been
    /// hidden.
    /// </summary>
    public delegate void OnAnimEndHandle();
    private const string ANIM_ROUND_START_NAME = "RoundDialogIn";
    private const string ANIM_TIME_OUT_NAME = "RoundTimeOut";
    private const string ANIM_NAME_KO = "UI_MidKO";

    private OnAnimEndHandle _onRoundCutDownAnimEndHandle;
    private OnAnimEndHandle _onTimeOutPlayEndHandle;
    private OnAnimEndHandle _onKOPlayEndHandle;

    private float _time = 0f;

    private Animation _animRoundStart;
    private Animation _animTimeOut;
    private Animation _animKo;

    private Text _txtRound;
    private Text _txtTimeOut;
    private Text _txtFight;

    public override void Init() {
        base.Init();
        _animRoundStart = PanelTran.Find("MidRoundStart").GetComponent<Animation>();
        _animTimeOut = PanelTran.Find("MidTimeOut").GetComponent<Animation>();

        _txtTimeOut = PanelTran.Find("MidTimeOut/Txt_TimeOut").GetComponent<Text>();
        _animKo = PanelTran.Find("MidKO").GetComponent<Animation>();
        _txtFight = PanelTran.Find("MidRoundStart/Txt_Fight").GetComponent<Text>();
        InitAnimEvent();
    }

    public override void AfterShow() {
        base.AfterShow();
        // Labels are refreshed on every show, so a language change appears the next time the
        // dialog opens.
        _txtTimeOut.text = LanguageManager.Instance.GetValue(1004002);
        _txtFight.text = LanguageManager.Instance.GetValue(1003004);

    }

    public override void AfterHide() {
        base.AfterHide();
    }

    public void PlayRoundAnim(OnAnimEndHandle handle) {
        // The announcer sound is chosen from the current round. A round outside 1–3 plays no
        // voice, but the animation still runs.
        switch (CompetitionManager.Instance.CurRound) {
        case 1:
            UISounds.Instance.PlaySound(UISounds.UISoundType.Round1);
            break;
        case 2:
            UISounds.Instance.PlaySound(UISounds.UISoundType.Round2);
            break;
        case 3:
            UISounds.Instance.PlaySound(UISounds.UISoundType.Round3);
            break;
        }
        // Stored before Show and Play so that the clip's end event finds this handle.
        _onRoundCutDownAnimEndHandle = handle;
        Show();
        _animRoundStart.Play(ANIM_ROUND_START_NAME);

    }

    public void PlayTimeOut(OnAnimEndHandle handle) {
        UISounds.Instance.PlaySound(UISounds.UISoundType.Bell);
        _onTimeOutPlayEndHandle = handle;
        Show();
        _animTimeOut.Play(ANIM_TIME_OUT_NAME);
    }


    public void PlayKO(OnAnimEndHandle handle) {
        _onKOPlayEndHandle = handle;
        Show();
        _animKo.Play(ANIM_NAME_KO);
        UISounds.Instance.PlaySound(UISounds.UISoundType.KO);
    }

    /// <summary>
    /// Hide runs before the callback, so a callback that shows this dialog again (for example
    /// through PlayTimeOut) is not undone by this Hide.
    /// </summary>
    private void OnRoundStartPlayEnd() {
        Hide();
        if (_onRoundCutDownAnimEndHandle!=null) {
            _onRoundCutDownAnimEndHandle();
        }
    }

    /// <summary>
    /// Bound at 0.716 on the round-start clip, so the Fight sound plays partway through and before
    /// the end event at 1.
    /// </summary>
    private void OnRoundStartShowFight() {
        UISounds.Instance.PlaySound(UISounds.UISoundType.Fight);
    }

    private void OnTimeOutPlayEnd() {
        Hide();
        if (_onTimeOutPlayEndHandle!=null) {
            _onTimeOutPlayEndHandle();
        }
    }

    private void OnKoPlayEnd() {
        Hide();
        if (_onKOPlayEndHandle!=null) {
            _onKOPlayEndHandle();
        }
    }

    /// <summary>
    /// Each block binds its own loader to one Animation. The round-start clip gets two events on
    /// the same clip; the time-out and KO clips get only an end event.
    /// </summary>
    private void InitAnimEvent() {
        { // RoundStart Anim
            AnimationClip clip = _animRoundStart.GetClip(ANIM_ROUND_START_NAME);
            AnimationEventLoader loader = AnimationEventLoader.BuildBind(_animRoundStart);
            loader.AddAnimationEvent(clip, 1, OnRoundStartPlayEnd);
            loader.AddAnimationEvent(clip, 0.716f, OnRoundStartShowFight);
        }
        { // Timeout Anim
            AnimationClip clip = _animTimeOut.GetClip(ANIM_TIME_OUT_NAME);
            AnimationEventLoader loader = AnimationEventLoader.BuildBind(_animTimeOut);
            loader.AddAnimationEvent(clip, 1, OnTimeOutPlayEnd);
        }
        { // KO Anim
            AnimationClip clip = _animKo.GetClip(ANIM_NAME_KO);
            AnimationEventLoader loader = AnimationEventLoader.BuildBind(_animKo);
            loader.AddAnimationEvent(clip, 1, OnKoPlayEnd);
        }
    }
}
