/*
 * Judges each punch contact while battle is on. JudgeAttack receives both boxer codes, the tag of
 * the touched hit box and the contact point, and resolves the codes to the two BoxerStates bound
 * by BindBoxerState. It then applies damage and effects, reports the hit to ScoreCalculManager and
 * hands a knockout to CompetitionManager. The attacker and position of the last hit are kept for
 * other code to read.
 */
using UnityEngine;

/// <summary>
/// 伤害判定：拳头碰到对方判定盒时计算伤害、统计命中、判断击倒
/// </summary>
public class DamageDeciderManager : MonoBehaviour
{
    public const int BLUE_BOXER_CODE = 1;           //蓝方（玩家）编号
    public const int RED_BOXER_CODE = 2;            //红方（敌人）编号

    private const string TAG_HEAD = "HitBox_Head";
    private const string TAG_BODY = "HitBox_Body";
    private const string TAG_DODGE = "HitBox_Dodge";

    private const float HEAD_DAMAGE_RATE = 0.15f;   //头部伤害 = 力量 * 比例
    private const float BODY_DAMAGE_RATE = 0.1f;    //身体伤害 = 力量 * 比例
    private const float GUARD_DAMAGE_RATE = 0.2f;   //防御时承受的比例
    private const float DODGE_ATTACK_RATE = 1.5f;   //闪避后反击的加成

    private const int HIT_FX_ID = 1001;
    private const int GUARD_FX_ID = 1002;
    private const int KO_FX_ID = 1003;

    private static DamageDeciderManager _instance;

    private BoxerState _blueState;
    private BoxerState _redState;
    private BoxerState _currentAttackBoxer;
    private Vector3 _currentAttackPos;

    public static DamageDeciderManager Instance
    {
        get { return _instance; }
    }

    #region Properties
    public int BlueBoxerStateCode
    {
        get { return _blueState.BoxerCode; }
    }

    public int RedBoxerStateCode
    {
        get { return _redState.BoxerCode; }
    }

    /// <summary>
    /// 最近一次命中的攻击方
    /// </summary>
    public BoxerState CurrentAttackBoxer
    {
        get { return _currentAttackBoxer; }
    }

    /// <summary>
    /// 最近一次命中的位置
    /// </summary>
    public Vector3 CurrentAttackPos
    {
        get { return _currentAttackPos; }
    }
    #endregion

    void Awake()
    {
        _instance = this;
    }

    public void BindBoxerState(BoxerState blueState, BoxerState redState)
    {
        _blueState = blueState;
        _redState = redState;
    }

    /// <summary>
    /// 判定一次攻击。闪避中的对手不受伤，拳头进入其闪避判定则闪避成功；
    /// 头部、身体按攻击方力量扣血，防御时只受一部分；生命为0时击倒
    /// </summary>
    public void JudgeAttack(int attackerCode, int defenderCode, string hitTag, Vector3 hitPos)
    {
        // No contact counts while battle is switched off, such as between rounds or after a
        // knockout.
        if (!CompetitionManager.Instance.IsBattle)
        {
            return;
        }
        BoxerState attacker = FindBoxerState(attackerCode);
        BoxerState defender = FindBoxerState(defenderCode);
        BoxerAnimInFight attackerAnim = attacker.GetComponent<BoxerAnimInFight>();
        BoxerAnimInFight defenderAnim = defender.GetComponent<BoxerAnimInFight>();

        // A dodging defender takes no damage from any box. Only contact with the dodge box closes
        // the fist, so other contacts during the same punch can still land later.
        if (defenderAnim.CurMontionState == MontionState.Dodge)
        {
            if (hitTag == TAG_DODGE)
            {
                attackerAnim.CloseFist();
                defenderAnim.PlayDodgeResponse();
            }
            return;
        }
        // Other tags are ignored, and the fist is left open.
        if (hitTag != TAG_HEAD && hitTag != TAG_BODY)
        {
            return;
        }

        //命中，一拳只算一次
        attackerAnim.CloseFist();
        bool isHead = hitTag == TAG_HEAD;
        // Example: a power of 100 gives 15 to the head; a dodge counter raises that to 22.5, and a
        // guard cuts it to 4.5.
        float damage = attacker.PunchPower * (isHead ? HEAD_DAMAGE_RATE : BODY_DAMAGE_RATE);
        if (attacker.GetComponent<InputCommond>().IsDodgeAttack)
        {
            damage *= DODGE_ATTACK_RATE;
        }
        // A defender already in its guard reaction still counts as guarding, even if the guard
        // input has just closed.
        bool isGuard = defender.GetComponent<InputCommond>().IsInGuard || defenderAnim.CurMontionState == MontionState.GuardResponse;
        if (isGuard)
        {
            damage *= GUARD_DAMAGE_RATE;
            defenderAnim.PlayGuardResponse();
            FxControlManager.Instance.PlayFx(GUARD_FX_ID, hitPos);
        }
        else
        {
            defenderAnim.PlayHit();
            FxControlManager.Instance.PlayFx(HIT_FX_ID, hitPos);
        }
        defender.CutHp(damage);
        ScoreCalculManager.Instance.AddHitCount(attacker, isHead, isGuard);
        _currentAttackBoxer = attacker;
        _currentAttackPos = hitPos;

        //击倒：玩家被击倒时先给复活机会
        if (defender.CurHp <= 0)
        {
            // Only the blue boxer is offered a revive; when the offer is shown, the knockout is
            // skipped and health stays at zero or below.
            if (defender == _blueState && CompetitionManager.Instance.OfferResurgence())
            {
                return;
            }
            CompetitionManager.Instance.KOFinishCompetition(attacker.CurAttackType);
            FxControlManager.Instance.PlayFx(KO_FX_ID, hitPos);
        }
    }

    private BoxerState FindBoxerState(int boxerCode)
    {
        // Any code that is not blue's resolves to red.
        return boxerCode == _blueState.BoxerCode ? _blueState : _redState;
    }
}
