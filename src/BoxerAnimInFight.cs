/*
 * Drives one boxer's fight animation and motion state on top of AnimationControl. Public Play
 * methods switch clips through Play, which first closes every hit trigger, cancels movement and
 * sets the motion state; punches also record the attack type and spend stamina. Each frame, Update
 * advances the clock and opens the punching fist's trigger between 25% and 60% of the punch before
 * moving to CloseFist. It then applies any movement and, when a non-looping clip finishes, picks
 * the next clip. Needs Animation, BoxerState, BoxerHitBoxs and InputCommond on the same object.
 */
using UnityEngine;

/// <summary>
/// 拳击手战斗动画：播放片段、维护动作状态，出拳时在片段中段打开拳头判定
/// </summary>
public class BoxerAnimInFight : MonoBehaviour
{
    private const float FIST_OPEN_TIME = 0.25f;          //拳头判定打开（片段进度）
    private const float FIST_CLOSE_TIME = 0.6f;          //拳头判定关闭（片段进度）
    /// <summary>
    /// Punch playback speed is 1 + Speed * 0.001: a Speed of 300 plays punches at 1.3x, which also
    /// shortens the fist window in seconds.
    /// </summary>
    private const float SPEED_RATE = 0.001f;             //每点速度增加的出拳播放速度
    private const float MOVE_SPEED = 1f;                 //移动速度（米/秒）

    private AnimationControl _animControl;
    private MontionState _curMontionState;
    private BoxerState _belongBoxerState;
    private BoxerHitBoxs _boxerHitBoxs;
    private InputCommond _inputCommond;

    private bool _isLeftPunch;
    private bool _isFistOpen;
    /// <summary>
    /// Nonzero only during a move clip; Play clears it, so any new clip stops movement.
    /// </summary>
    private Vector3 _moveDir;

    #region Properties
    public AnimationControl AnimControl
    {
        get { return _animControl; }
    }

    public MontionState CurMontionState
    {
        get { return _curMontionState; }
    }

    public BoxerState BelongBoxerState
    {
        get { return _belongBoxerState; }
    }
    #endregion

    void Awake()
    {
        _animControl = new AnimationControl(GetComponent<Animation>());
        _belongBoxerState = GetComponent<BoxerState>();
        _boxerHitBoxs = GetComponent<BoxerHitBoxs>();
        _inputCommond = GetComponent<InputCommond>();
    }

    void Start()
    {
        // Start runs after Awake, so the components are fetched before the first clip. It also
        // runs before the first Update, so IsEnd always has clip data to read.
        PlayIdle();
    }

    void Update()
    {
        _animControl.Update(Time.deltaTime);

        // 出拳：片段中段打开拳头判定，之后关闭进入收拳
        if (_curMontionState == MontionState.Attack)
        {
            float t = _animControl.NormalizedTime;
            // This check comes before the open check, so a frame that jumps from below 0.25 to at
            // least 0.6 goes straight to CloseFist without the trigger ever opening.
            if (t >= FIST_CLOSE_TIME)
            {
                // CloseFist leaves the Attack state, so this branch runs once per punch while the
                // clip plays out.
                CloseFist();
            }
            else if (!_isFistOpen && t >= FIST_OPEN_TIME)
            {
                _isFistOpen = true;
                if (_isLeftPunch)
                {
                    _boxerHitBoxs.SetLeftTriggerVisble(true);
                }
                else
                {
                    _boxerHitBoxs.SetRightTriggerVisble(true);
                }
            }
        }

        if (_moveDir != Vector3.zero)
        {
            transform.position += _moveDir * MOVE_SPEED * Time.deltaTime;
        }

        if (_animControl.IsEnd)
        {
            OnAnimEnd();
        }
    }

    /// <summary>
    /// 片段播完：倒地保持，防御中被击后仍按着防御则回到防御，其余回到待机
    /// </summary>
    private void OnAnimEnd()
    {
        switch (_animControl.CurrentAnimData.AnimType)
        {
            case AnimationType.KnockOut:
            case AnimationType.KnockOutUp:
                // Knocked-out boxers stay down; IsEnd stays true, so this case is reached every
                // frame and changes nothing.
                break;
            case AnimationType.GuardResponse:
                // Holding guard through a blocked hit returns to the guard loop instead of idle.
                if (_inputCommond.CommondGuardIsVisble)
                {
                    PlayGuard();
                }
                else
                {
                    PlayIdle();
                }
                break;
            default:
                PlayIdle();
                break;
        }
    }

    /// <summary>
    /// 切换动画，中断的出拳关闭拳头、中断的移动停下
    /// </summary>
    private void Play(AnimationType animType, MontionState state, bool isLoop, float speed = 1f)
    {
        _boxerHitBoxs.CloseAllHitTrigger();
        _isFistOpen = false;
        _moveDir = Vector3.zero;
        _curMontionState = state;
        _animControl.Play(animType, isLoop, speed);
    }

    private void PlayPunch(AnimationType animType, bool isLeft)
    {
        _isLeftPunch = isLeft;
        _belongBoxerState.CurAttackType = animType;
        _belongBoxerState.CostPunchStamina();
        Play(animType, MontionState.Attack, false, 1 + _belongBoxerState.Speed * SPEED_RATE);
    }

    private void PlayMove(AnimationType animType, Vector3 dir)
    {
        // Moves use the Idle motion state; the direction is set after Play because Play clears it.
        Play(animType, MontionState.Idle, false);
        _moveDir = dir;
    }

    /// <summary>
    /// 收拳：关闭拳头判定（出拳命中后也立即收拳，一拳只算一次）
    /// </summary>
    public void CloseFist()
    {
        _boxerHitBoxs.CloseAllHitTrigger();
        _isFistOpen = false;
        // The punch clip keeps playing, but leaving Attack stops Update from reopening the
        // trigger.
        _curMontionState = MontionState.CloseFist;
    }

    #region 出拳
    public void PlayCrossLeft()
    {
        PlayPunch(AnimationType.CrossLeft, true);
    }

    public void PlayCrossRight()
    {
        PlayPunch(AnimationType.CrossRight, false);
    }

    public void PlayHookLeft()
    {
        PlayPunch(AnimationType.HookLeft, true);
    }

    public void PlayHookRight()
    {
        PlayPunch(AnimationType.HookRight, false);
    }

    public void PlayUpHookLeft()
    {
        PlayPunch(AnimationType.UpHookLeft, true);
    }

    public void PlayUpHookRight()
    {
        PlayPunch(AnimationType.UpHookRight, false);
    }
    #endregion

    #region 防御、闪避、受击
    public void PlayIdle()
    {
        Play(AnimationType.Idle, MontionState.Idle, true);
    }

    /// <summary>
    /// 防御一直保持到关闭防御
    /// </summary>
    public void PlayGuard()
    {
        Play(AnimationType.Guard, MontionState.Guard, true);
    }

    public void PlayGuardResponse()
    {
        Play(AnimationType.GuardResponse, MontionState.GuardResponse, false);
    }

    public void PlayDodge()
    {
        Play(AnimationType.Dodge, MontionState.Dodge, false);
    }

    public void PlayDodgeResponse()
    {
        Play(AnimationType.DodgeResponse, MontionState.DodgeResponse, false);
    }

    public void PlayHit()
    {
        Play(AnimationType.Hit, MontionState.Hit, false);
    }

    /// <summary>
    /// 被击倒，上勾拳击倒的动画不同，倒地后不再起身
    /// </summary>
    public void PlayKnockOut(AnimationType attackType)
    {
        // Uppercuts of either hand choose KnockOutUp; every other attack type chooses KnockOut.
        switch (attackType)
        {
            case AnimationType.UpHookLeft:
            case AnimationType.UpHookRight:
                Play(AnimationType.KnockOutUp, MontionState.Hit, false);
                break;
            default:
                Play(AnimationType.KnockOut, MontionState.Hit, false);
                break;
        }
    }
    #endregion

    #region 移动
    public void PlayMoveFoward()
    {
        // The direction is taken from the boxer's facing when the move starts and does not follow
        // later rotation.
        PlayMove(AnimationType.MoveForward, transform.forward);
    }

    public void PlayMoveBehind()
    {
        PlayMove(AnimationType.MoveBehind, -transform.forward);
    }

    public void PlayMoveLeft()
    {
        PlayMove(AnimationType.MoveLeft, -transform.right);
    }

    public void PlayMoveRight()
    {
        PlayMove(AnimationType.MoveRight, transform.right);
    }
    #endregion
}
