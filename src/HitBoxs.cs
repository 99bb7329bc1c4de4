/*
 * Holds a character's hit boxes; on Awake each box learns its owning character. AddHitComponent
 * then stamps the tag and owner onto a new hit component, but called before Awake it leaves
 * Character null.
 */
using System;
using UnityEngine;

/// <summary>
/// 角色身上的判定盒列表（序列化字段，由预制体或场景创建者填写）
/// </summary>
public class HitBoxs : MonoBehaviour
{
    /// <summary>
    /// 一个判定盒：对象和它的部位标签
    /// </summary>
    [Serializable]
    public class HitBox
    {
        public GameObject HitBoxGo;
        public string HitTag;

        private Transform _charactor;

        public HitBox(GameObject hitBoxGo, string hitTag)
        {
            HitBoxGo = hitBoxGo;
            HitTag = hitTag;
        }

        public void BindCharactor(Transform charactor)
        {
            _charactor = charactor;
        }

        /// <summary>
        /// 给判定盒对象加上判定组件，并写入标签和所属角色
        /// </summary>
        public T AddHitComponent<T>() where T : BoxerHitBoxComponet
        {
            T com = HitBoxGo.AddComponent<T>();
            com.HitTags = HitTag;
            com.Character = _charactor;
            return com;
        }
    }

    /// <summary>
    /// Starts empty rather than null, so Awake's loop simply does nothing when no boxes are set.
    /// </summary>
    public HitBox[] HitBoxArray = new HitBox[0];

    /// <summary>
    /// 所属角色（本组件所在的对象）
    /// </summary>
    public Transform Charactor
    {
        get { return transform; }
    }

    public virtual void Awake()
    {
        for (int i = 0; i < HitBoxArray.Length; i++)
        {
            HitBoxArray[i].BindCharactor(Charactor);
        }
    }
}
