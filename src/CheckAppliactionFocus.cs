/*
 * Forwards Unity's application focus changes to at most one handler, which OpeFocusCheck sets and
 * CloseFocusCheck clears; while no handler is set, focus changes are ignored.
 */
using UnityEngine;

/// <summary>
/// 应用焦点检测：打开后把失去/恢复焦点报给回调
/// </summary>
public class CheckAppliactionFocus : MonoBehaviour
{
    public delegate void OnFocusHandle(bool hasFocus);

    private OnFocusHandle _onFocusHandle;

    /// <summary>
    /// Reuses the component already on the GameObject, so repeated calls share one handler slot
    /// instead of adding copies.
    /// </summary>
    public static CheckAppliactionFocus BuildBind(GameObject go)
    {
        CheckAppliactionFocus check = go.GetComponent<CheckAppliactionFocus>();
        if (check == null)
        {
            check = go.AddComponent<CheckAppliactionFocus>();
        }
        return check;
    }

    //打开焦点检测
    public void OpeFocusCheck(OnFocusHandle onFocusHandle)
    {
        _onFocusHandle = onFocusHandle;
    }

    //关闭焦点检测
    public void CloseFocusCheck()
    {
        _onFocusHandle = null;
    }

    private void OnApplicationFocus(bool hasFocus)
    {
        if (_onFocusHandle != null)
        {
            _onFocusHandle(hasFocus);
        }
    }
}
