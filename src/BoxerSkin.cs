using UnityEngine;

/// <summary>
/// 拳手模型上的换装组件，目前只作为ReadyDialog.BindSkinAndCamera的参数类型。
/// </summary>
public class BoxerSkin : MonoBehaviour
{
}
