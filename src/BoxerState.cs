/*
 * Holds one boxer's fight numbers. Init sets the code and copies vitality into max and current Hp,
 * stamina into max and current stamina, plus strength and speed. Before Init the code is 0, which
 * BoxerCodeIsDefault reports. Update restores 3 stamina per second up to the max and each punch
 * spends 5, so PunchPower falls while punches outpace recovery.
 */
using UnityEngine;

/// <summary>
/// 拳击手的战斗数值：编号、生命、体力、力量、速度和当前出拳类型
/// </summary>
public class BoxerState : MonoBehaviour, IBoxerCode
{
    private const int DEFAULT_CODE = 0;
    private const float PUNCH_STAMINA_COST = 5f;         //每拳消耗体力
    private const float STAMINA_RECOVER_SPEED = 3f;      //每秒恢复体力
    private const float MIN_POWER_RATE = 0.5f;           //体力耗尽时的力量比例

    private int _boxerCode = DEFAULT_CODE;
    private float _hp;
    private float _curHp;
    private float _stamina;
    private float _curStamina;
    private int _strength;
    private int _speed;

    /// <summary>
    /// 最近一次出拳的类型
    /// </summary>
    public AnimationType CurAttackType;

    #region Properties
    public int BoxerCode
    {
        get { return _boxerCode; }
    }

    public float Hp
    {
        get { return _hp; }
    }

    public float CurHp
    {
        get { return _curHp; }
    }

    public float Stamina
    {
        get { return _stamina; }
    }

    public float CurStamina
    {
        get { return _curStamina; }
    }

    public int Speed
    {
        get { return _speed; }
    }

    /// <summary>
    /// 出拳力量：力量乘以体力比例，体力越少拳越轻
    /// </summary>
    public float PunchPower
    {
        // Scales linearly from half strength at 0 stamina to full at max: strength 80 with 25 of
        // 50 stamina gives 80 * (0.5 + 0.5 * 0.5) = 60.
        get { return _strength * (MIN_POWER_RATE + (1 - MIN_POWER_RATE) * _curStamina / _stamina); }
    }
    #endregion

    /// <summary>
    /// 分配编号，按四围设置生命（体力值）、体力（耐力值）、力量和速度
    /// </summary>
    public void Init(int boxerCode, int vit, int str, int sta, int spe)
    {
        _boxerCode = boxerCode;
        _hp = vit;
        _curHp = vit;
        _stamina = sta;
        _curStamina = sta;
        _strength = str;
        _speed = spe;
    }

    public bool BoxerCodeIsDefault()
    {
        return _boxerCode == DEFAULT_CODE;
    }

    void Update()
    {
        _curStamina = Mathf.Min(_stamina, _curStamina + STAMINA_RECOVER_SPEED * Time.deltaTime);
    }

    public void CostPunchStamina()
    {
        _curStamina = Mathf.Max(0, _curStamina - PUNCH_STAMINA_COST);
    }

    public void CutHp(float damage)
    {
        // Clamped at 0, so damage beyond the remaining Hp is dropped.
        _curHp = Mathf.Max(0, _curHp - damage);
    }

    /// <summary>
    /// 复活：生命和体力回满
    /// </summary>
    public void UpPlayerHp()
    {
        _curHp = _hp;
        _curStamina = _stamina;
    }
}
