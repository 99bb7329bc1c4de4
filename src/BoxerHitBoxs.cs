/*
 * Turns a boxer's hit boxes into attack detection. Awake gives every entry of HitBoxArray a
 * BoxerHitBoxComponet and puts a BoxerHitTrigger on the entries at indices 2 and 3, and routes
 * their enter callbacks to the left and right handlers here. Init must follow once the boxer's
 * BoxerState holds a non-default code, because that code is copied into each component and is what
 * the handlers report. Both fist triggers start closed and react only after SetLeftTriggerVisble
 * or SetRightTriggerVisble opens them. On contact with another character's hit box, a handler
 * finds a contact point by raycast and passes attacker code, target code, zone tag and point to
 * DamageDeciderManager.JudgeAttack.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 拳击手身上的HitBoxs
/// </summary>
public class BoxerHitBoxs : HitBoxs, IBoxerCode
{
    /// <summary>
    /// Position in HitBoxArray of the hit box that receives the left fist trigger; the right one
    /// uses the next index.
    /// </summary>
    public const int INDEX_LEFT_TRIGGER = 2;

    public const int INDEX_RIGHT_TRIGGER = 3;


    /// <summary>
    /// Signature BoxerHitTrigger uses to report a contact: the collider entered and the
    /// BoxerHitBoxComponet found on it.
    /// </summary>
    public delegate void OnHitTriggerEnterDelegate(Collider other, BoxerHitBoxComponet hitBoxComponet);


    [HideInInspector]
    public  BoxerHitTrigger LeftHitTrigger;

    [HideInInspector]
    public BoxerHitTrigger RightHitTrigger;


    /// <summary>
    /// Copied from BoxerState in Init and sent as the attacker code in every JudgeAttack call.
    /// </summary>
    private int _boxerCode;

    /// <summary>
    /// One component per HitBoxArray entry, in array order; Init stamps each with this boxer's
    /// code, and a hitting fist reads that code back as the target.
    /// </summary>
    [HideInInspector]
    public List<BoxerHitBoxComponet> ListBoxerHitBoxComponets = new List<BoxerHitBoxComponet>();


    public int BoxerCode
    {
        get { return _boxerCode; }
    }

    /// <summary>
    /// 双手判定
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        for (int i = 0; i < HitBoxArray.Length; ++i)
        {
            ListBoxerHitBoxComponets.Add(HitBoxArray[i].AddHitComponent<BoxerHitBoxComponet>());
        }

        // A left trigger needs at least 3 entries and a right trigger at least 4; with fewer, only
        // a warning is logged for that hand.
        if (HitBoxArray.Length > INDEX_LEFT_TRIGGER)
        {
            LeftHitTrigger = HitBoxArray[INDEX_LEFT_TRIGGER].HitBoxGo.AddComponent<BoxerHitTrigger>();
        }
        else
        {
            Debug.LogWarning("左手HitTrigger添加失败，HitBoxArray找不到索引:" + INDEX_LEFT_TRIGGER);
        }

        if (HitBoxArray.Length > INDEX_RIGHT_TRIGGER)
        {
            RightHitTrigger = HitBoxArray[INDEX_RIGHT_TRIGGER].HitBoxGo.AddComponent<BoxerHitTrigger>();
        }
        else
        {
            Debug.LogWarning("右手HitTrigger添加失败，HitBoxArray找不到索引:" + INDEX_RIGHT_TRIGGER);
        }

        // Callbacks are assigned before the triggers are closed, so a trigger opened later reports
        // straight to these handlers.
        LeftHitTrigger.OnHitTriggerEnterCallBack = HandleLeftHitTriggerEnterCallBack;
        RightHitTrigger.OnHitTriggerEnterCallBack = HandleRightHitTriggerEnterCallBack;

        // Starts with both fists inactive, so contacts during setup produce no attack until a fist
        // is opened.
        CloseAllHitTrigger();

    }


    /// <summary>
    /// Throws instead of stamping the components with a default code, so this must run after
    /// BoxerState has been given its code.
    /// </summary>
    public void Init()
    {
        BoxerState state = Charactor.GetComponent<BoxerState>();
        if (state.BoxerCodeIsDefault())
        {
            throw new System.Exception(state + "code未分配");
        }

        _boxerCode = state.BoxerCode;

        for (int i = 0; i < ListBoxerHitBoxComponets.Count; i++)
        {
            ListBoxerHitBoxComponets[i].SetBoxerCode(state.BoxerCode);
        }
    }


    public void SetLeftTriggerVisble(bool b)
    {
        LeftHitTrigger.SetVisble(b);
    }

    public void SetRightTriggerVisble(bool b)
    {
        RightHitTrigger.SetVisble(b);
    }

    /// <summary>
    /// Only clears the visible flags; the trigger components stay attached and are reopened through
    /// the two setters.
    /// </summary>
    public void CloseAllHitTrigger()
    {
        SetLeftTriggerVisble(false);
        SetRightTriggerVisble(false);
    }

    /// <summary>
    /// 左手拳击手HitTrigger触发碰撞回调
    /// </summary>
    /// <param name="other">相撞对象</param>
    /// <param name="hitBoxComponet">相撞对象组件</param>
    public void HandleLeftHitTriggerEnterCallBack(Collider other, BoxerHitBoxComponet hitBoxComponet)
    {
        // The ray starts at the fist and points at the struck object's transform origin, so the
        // contact point lies on the line between the two.
        Vector3 hitPos = GetHitPos(LeftHitTrigger.transform.position, other.transform.position - LeftHitTrigger.transform.position, other.transform);
        // Only these three tags lead to a JudgeAttack, each forwarded as the same string; a
        // component with any other HitTags value is ignored.
        switch (hitBoxComponet.HitTags)
        {
            case "HitBox_Head":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Head",hitPos);
                break;
            case "HitBox_Body":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Body", hitPos);
                break;
            case "HitBox_Dodge":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Dodge", hitPos);
                break;
        }
    }

    /// <summary>
    /// 右手拳击手HitTrigger触发碰撞回调
    /// </summary>
    /// <param name="other">相撞对象</param>
    /// <param name="hitBoxComponet">相撞对象组件</param>
    public void HandleRightHitTriggerEnterCallBack(Collider other, BoxerHitBoxComponet hitBoxComponet)
    {
        // Same steps as the left handler, measured from the right fist trigger.
        Vector3 hitPos = GetHitPos(RightHitTrigger.transform.position, other.transform.position - RightHitTrigger.transform.position, other.transform);
        switch (hitBoxComponet.HitTags)
        {
            case "HitBox_Head":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Head", hitPos);
                break;
            case "HitBox_Body":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Body", hitPos);
                break;
            case "HitBox_Dodge":
                DamageDeciderManager.Instance.JudgeAttack(BoxerCode, hitBoxComponet.BoxerCode, "HitBox_Dodge", hitPos);
                break;
        }
    }


    /// <summary>
    /// Returns the point of the first RaycastAll hit whose transform is exactly HitTran; RaycastAll
    /// does not order its results by distance, so with several matching colliders any of them may
    /// be chosen. If no hit belongs to HitTran, the fist position origian is returned instead.
    /// </summary>
    Vector3 GetHitPos(Vector3 origian, Vector3 Dir, Transform HitTran)
    {
        RaycastHit[] hits = Physics.RaycastAll(origian, Dir);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].transform == HitTran)
            {
                return hits[i].point;
            }
        }
        return origian;
    }

}
