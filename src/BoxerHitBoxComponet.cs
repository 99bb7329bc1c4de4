using UnityEngine;

/// <summary>
/// 挂在每个HitBox上，记录它的标签、所属角色和拳击手编号
/// </summary>
public class BoxerHitBoxComponet : MonoBehaviour, IBoxerCode
{
    /// <summary>
    /// 部位标签，如 HitBox_Head、HitBox_Body、HitBox_Dodge
    /// </summary>
    public string HitTags;

    /// <summary>
    /// 所属角色
    /// </summary>
    public Transform Character;

    private int _boxerCode;

    public int BoxerCode
    {
        get { return _boxerCode; }
    }

    public void SetBoxerCode(int boxerCode)
    {
        _boxerCode = boxerCode;
    }
}
