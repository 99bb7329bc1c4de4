/*
 * Buffers and executes a boxer's fight commands. AddInputCommond runs guard and dodge commands at
 * once without buffering, runs movement at once and also buffers it, and only buffers punches.
 * Each FixedUpdate scans the buffer from the oldest entry, executes the first one the current
 * motion state accepts, drops it with every older entry, then ages the rest so entries older than
 * 0.5 seconds expire. Every Dispose method checks BoxerAnimInFight.CurMontionState before playing
 * anything, and CommondDispose raises OnDisposeCommondEvent only for commands reported as handled;
 * Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 记录每条命令的存在时间
/// </summary>
[System.Serializable]
public class Commond
{
    /// <summary>
    /// Seconds this command has sat in the buffer; it starts at 0 and FixedUpdate adds one fixed
    /// step per call.
    /// </summary>
    public float LeftTime;

    public CommondType CommType;

}

/// <summary>
/// 输入控制类，控制拳击手拳击动作
/// </summary>
public class InputCommond : MonoBehaviour
{

    public delegate void OnDisposeCommond(CommondType commondType);
    


    /// <summary>
    /// Raised with the command type whenever CommondDispose reports success, including moves and
    /// guard-close cases that start no animation.
    /// </summary>
    public event OnDisposeCommond OnDisposeCommondEvent;

    /// <summary>
    /// 命令的存在时间
    /// </summary>
    private const float COMMOND_LIFE_TIME = 0.5f;

    private BoxerAnimInFight _boxerAnimInFight;

    /// <summary>
    /// 保护图标是否显示
    /// </summary>
    public bool CommondGuardIsVisble;

    /// <summary>
    /// Set by Init; FixedUpdate does nothing until then, since the handlers need the animation
    /// component Init fetches.
    /// </summary>
    private bool _isInit;

    /// <summary>
    /// 是否处于是被闪避攻击状态
    /// </summary>
    private bool _isDodgeAttack;

    /// <summary>
    /// 是否被闪避攻击状态
    /// </summary>
    public bool IsDodgeAttack
    {
        get { return _isDodgeAttack; }
    }

    /// <summary>
    /// 是否处于防御状态
    /// </summary>
    public bool IsInGuard
    {
        // Reads the playing animation's type, not CurMontionState, so it can disagree with the
        // state the Dispose methods check.
        get
        {
            if (BoxerAnimControl.CurrentAnimData.AnimType == AnimationType.Guard)
            {
                return true;
            }
            return false;
        }

    }

    public AnimationControl BoxerAnimControl
    {
        get { return _boxerAnimInFight.AnimControl; }
    }

    /// <summary>
    /// 所属的拳击手动画管理脚本
    /// </summary>
    public BoxerAnimInFight BoxerAnimInFight
    {
        get { return _boxerAnimInFight; }
    }

    /// <summary>
    /// 缓存的命令集
    /// </summary>
    public List<Commond> ListCommond = new List<Commond>();


    public void Init()
    {
        _isDodgeAttack = false;
        _boxerAnimInFight = transform.GetComponent<BoxerAnimInFight>();
        _isInit = true;
    }


    /// <summary>
    /// Execution runs before aging, so a command added since the last step is tried once with
    /// LeftTime 0 before any time is counted.
    /// </summary>
    void FixedUpdate()
    {
        if (!_isInit)
        {
            return;
        }
        //PStart 从命令集中拿出最新的命令并处理
        for (int i = 0; i < ListCommond.Count; i++)
        {
            //如果已经命令队列有处理的命令
            if (CommondDispose(ListCommond[i].CommType))
            {
                //ListCommond  清除已经处理的命令包含此命令
                List<Commond> list = ListCommond.GetRange(i + 1, ListCommond.Count-1-i);
                // GetRange keeps only the entries after i: with 4 buffered commands and a success
                // at i = 1, GetRange(2, 2) keeps entries 2 and 3, dropping the executed one and
                // the older one skipped before it. The public ListCommond reference is replaced by
                // a new list.
                ListCommond = list;
                // At most one buffered command runs per fixed step.
                break;
            }
        }
        //PEnd
        //P-Start 更新命令集里每条命令的存在时间
        for (int i = ListCommond.Count - 1; i >= 0; --i)
        {
            // Going backwards keeps indices valid while removing; with a 0.2 s fixed step LeftTime
            // goes 0.2, 0.4, 0.6 and the command is dropped on the third step, because the test is
            // strictly greater than 0.5.
            ListCommond[i].LeftTime += Time.fixedDeltaTime;
            if (ListCommond[i].LeftTime > COMMOND_LIFE_TIME)
            {
                ListCommond.Remove(ListCommond[i]);
            }
        }
        //P-End
    }

    /// <summary>
    /// 设置保护图标可见性 （防御命令时使用）
    /// </summary>
    /// <param name="b"></param>
    public void SetGuardCommondVisble(bool b)
    {
        CommondGuardIsVisble = b;
    }

    /// <summary>
    /// 添加命令
    /// </summary>
    /// <param name="commondType">命令类型</param>
    public void AddInputCommond(CommondType commondType)
    {
        Commond commond = new Commond();
        commond.CommType = commondType;
        commond.LeftTime = 0;
        // Guard and dodge return early and are never buffered; movement is executed now and still
        // reaches the Add below; punch types match no case and are only buffered for FixedUpdate.
        switch (commondType)
        {
                //防御命令是不放入命令缓冲集中的
                #region

            case CommondType.GuardOpen:
                //如果是开启防御，不屏蔽当前已经防御状态，马上重复播放一次防御动画，
                CommondDispose(CommondType.GuardOpen);
                // The result is ignored, so a GuardOpen rejected by the current state is not
                // retried.
                return;
            case CommondType.GuardClose:
                //关闭防御
                CommondDispose(CommondType.GuardClose);
                return;


            // Dodge is likewise tried only once; outside Idle, CloseFist or Guard it is lost.
            case CommondType.Dodge:
                //闪避需要执行完
                CommondDispose(CommondType.Dodge);
                return;
                #endregion
                //可以连续输入并执行
                #region
            case CommondType.MoveForward:
                // DisposeCommondMove returns true in every state, so the buffered copy is taken by
                // the next FixedUpdate, which runs the move again and removes it together with any
                // older entries.
                CommondDispose(commondType);
                break;
            case CommondType.MoveBehind:
                CommondDispose(commondType);
                break;
            case CommondType.MoveRight:
                CommondDispose(commondType);
                break;
            case CommondType.MoveLeft:
                CommondDispose(commondType);
                break;

                #endregion
        }
        //命令加入命令集， 等待FixUpdate里处理产生的时间消耗
        ListCommond.Add(commond);
    }

    /// <summary>
    /// 重置命令集
    /// </summary>
    public void ClearCommond()
    {
        ListCommond.Clear();
    }

    /// <summary>
    /// 处理命令
    /// </summary>
    /// <param name="commtype">命令类型</param>
    /// <returns>处理结果</returns>
    public bool CommondDispose(CommondType commtype)
    {
        // A type with no case here leaves b false, so it counts as unhandled and raises no event.
        bool b = false;
        switch (commtype)
        {
            case CommondType.CrossLeft:
                b = DisposeCommondCrossLeft();
                break;
            case CommondType.CrossRight:
                b = DisposeCommondCrossRight();
                break;
            case CommondType.HookLeft:
                b = DisposeCommondHookLeft();
                break;
            case CommondType.HookRight:
                b = DisposeCommondHookRight();
                break;
            case CommondType.UpHookLeft:
                b = DisposeCommondUpHookLeft();
                break;
            case CommondType.UpHookRight:
                b = DisposeCommondUpHookRight();
                break;
            case CommondType.Dodge:
                b = DisposeCommondUpDodge();
                break;
            case CommondType.GuardOpen:
                b = DisposeCommondGuardOpen();
                break;
            case CommondType.GuardClose:
                b = DisposeCommondGuardClose();
                break;

            case CommondType.MoveForward:
                b = DisposeCommondMove(commtype);
                break;
            case CommondType.MoveBehind:
                b = DisposeCommondMove(commtype);
                break;
            case CommondType.MoveRight:
                b = DisposeCommondMove(commtype);
                break;
            case CommondType.MoveLeft:
                b = DisposeCommondMove(commtype);
                break;
        }
        if (b)
        {
            if (OnDisposeCommondEvent != null)
            {
                
                OnDisposeCommondEvent(commtype);

            }

        }
        return b;
    }

    public bool HaveCommond()
    {
        // True when at least one command is buffered.
        return !(ListCommond.Count == 0);
    }

    #region 处理命令


    /// <summary>
    /// 直拳左命令
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondCrossLeft()
    {
        // Punches start only from Idle, Guard or DodgeResponse; every other state returns false,
        // so the buffered command stays and is retried on later steps until it expires.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:

                // Set before the animation starts, so IsDodgeAttack describes the punch now
                // beginning.
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayCrossLeft();

                // The punch is counted only when it actually starts, not when it is buffered.
                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                return false;
        }
        return false;
    }

    /// <summary>
    /// 直拳右命令   
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondCrossRight()
    {
        // Same states and side effects as the left cross, playing the right cross.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayCrossRight();

                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                return false;
        }
        return false;
    }


    /// <summary>
    /// 弯拳左命令
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondHookLeft()
    {
        // Same states and side effects as the crosses, playing the left hook.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayHookLeft();

                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                break;
        }
        return false;
    }

    /// <summary>
    /// 弯拳右命令
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondHookRight()
    {
        // Same states and side effects as the crosses, playing the right hook.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayHookRight();

                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                break;
        }
        return false;
    }

    /// <summary>
    /// 上勾拳左
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondUpHookLeft()
    {
        // Same states and side effects as the crosses, playing the left uppercut.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayUpHookLeft();

                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                break;
        }
        return false;
    }

    /// <summary>
    /// 上勾拳右
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondUpHookRight()
    {
        // Same states and side effects as the crosses, playing the right uppercut.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
            case MontionState.Guard:
            case MontionState.DodgeResponse:
                RefreshIsDodgeAttack(_boxerAnimInFight.CurMontionState);
                _boxerAnimInFight.PlayUpHookRight();

                ScoreCalculManager.Instance.AddPunchCount(_boxerAnimInFight.BelongBoxerState);

                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                break;
        }
        return false;
    }

    /// <summary>
    /// 闪避命令
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondUpDodge()
    {
        // Dodge starts from Idle, CloseFist or Guard; unlike the punches it leaves IsDodgeAttack
        // unchanged and adds no punch count.
        switch (_boxerAnimInFight.CurMontionState)
        {
            //这几个情况的是不能进行重复闪避的命令

            case MontionState.Attack:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.DodgeResponse:
            case MontionState.Hit:
                break;

            //这几个状态可接受闪避命令
            case MontionState.Idle:
            case MontionState.CloseFist:
            case MontionState.Guard:
                _boxerAnimInFight.PlayDodge();
                return true;
        }
        return false;
    }

    /// <summary>
    /// 打开防御命令
    /// </summary>
    /// <returns></returns>
    public bool DisposeCommondGuardOpen()
    {
        // Only Idle starts the guard; being in Guard already returns false, so a repeated open
        // raises no event.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
                _boxerAnimInFight.PlayGuard();

                // Removes any GuardOpen entries from the buffer so none remains to run later.
                RemoveInputComm(CommondType.GuardOpen);

                SetGuardCommondVisble(true);
                return true;
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.Guard:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.Hit:
                break;
        }
        return false;
    }

    public bool DisposeCommondGuardClose()
    {
        // The icon is hidden before the state check, so it goes away even when no animation
        // changes.
        SetGuardCommondVisble(false);
        // Only Guard switches back to Idle; the other listed states return true without acting, so
        // the event still fires, and a state not listed returns false.
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Guard:
                _boxerAnimInFight.PlayIdle();

                RemoveInputComm(CommondType.GuardClose);


                return true;
            case MontionState.Idle:
            case MontionState.Attack:
            case MontionState.CloseFist:
            case MontionState.GuardResponse:
            case MontionState.Dodge:
            case MontionState.DodgeResponse:
            case MontionState.Hit:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Only Idle plays a move animation, but true is returned in every state, so a move always
    /// counts as handled and raises OnDisposeCommondEvent.
    /// </summary>
    public bool DisposeCommondMove(CommondType commondType)
    {
        switch (_boxerAnimInFight.CurMontionState)
        {
            case MontionState.Idle:
                switch (commondType)
                {
                    case CommondType.MoveBehind:
                        _boxerAnimInFight.PlayMoveBehind();
                        break;
                    case CommondType.MoveForward:
                        _boxerAnimInFight.PlayMoveFoward();
                        break;
                    case CommondType.MoveRight:
                        _boxerAnimInFight.PlayMoveRight();
                        break;
                    case CommondType.MoveLeft:
                        _boxerAnimInFight.PlayMoveLeft();
                        break;
                }
                break;
        }

        return true;
    }


    #endregion

    /// <summary>
    /// 根据状态刷新是否被闪避攻击
    /// </summary>
    /// <param name="state"></param>
    private void RefreshIsDodgeAttack(MontionState state)
    {
        // Called only when a punch starts; any state other than DodgeResponse clears the flag, so
        // it lasts until the next punch starts elsewhere.
        if (state == MontionState.DodgeResponse)
        {
            _isDodgeAttack = true;
        }
        else
        {
            _isDodgeAttack = false;
        }
    }

    /// <summary>
    /// 根据命令类型， 移除命令集中的这类命令
    /// </summary>
    /// <param name="commondType"></param>
    private void RemoveInputComm(CommondType commondType)
    {
        // Going backwards keeps the entries still to be checked at their indices while items are
        // removed.
        for (int i = ListCommond.Count - 1; i >= 0; i--)
        {
            if (commondType == ListCommond[i].CommType)
            {
                ListCommond.Remove(ListCommond[i]);
            }
        }
    }

    public void RemoveAllInputComm()
    {
        // Same effect as ClearCommond.
        ListCommond.Clear();
    }
}
