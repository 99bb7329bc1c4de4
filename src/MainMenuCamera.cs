/*
 * Drives the main-menu camera. Build adds this component to an object that already has a Camera
 * and an Animation, the two play methods start the named view clips on that Animation, and
 * SetRoleCullingVisible toggles the boxer layer in the camera's culling mask.
 */
using UnityEngine;

/// <summary>
/// 主菜单摄像机：在主界面视角与商店展示视角之间播放镜头动画，并控制角色层是否可见。
/// </summary>
public class MainMenuCamera : MonoBehaviour
{
    private const string ANIM_NAME_SHOW_VIEW = "MainMenuCamera_ShowView";
    private const string ANIM_NAME_BACK_ORIGINAL_VIEW = "MainMenuCamera_BackOriginalView";
    // 拳手模型所在的层
    private const int LAYER_ROLE = 8;

    private Camera _camera;
    private Animation _anim;

    /// <summary>
    /// 挂到场景里的主摄像机上，镜头动画在同一物体上
    /// </summary>
    public static MainMenuCamera Build(GameObject go)
    {
        MainMenuCamera cameraMainMenu = go.AddComponent<MainMenuCamera>();
        cameraMainMenu._camera = go.GetComponent<Camera>();
        cameraMainMenu._anim = go.GetComponent<Animation>();
        return cameraMainMenu;
    }

    /// <summary>
    /// 进入商店时拉近到展示视角
    /// </summary>
    public void PlayShowViewAnim()
    {
        _anim.Play(ANIM_NAME_SHOW_VIEW);
    }

    /// <summary>
    /// 回到主界面的原始视角
    /// </summary>
    public void PlayBackOriginalViewAnim()
    {
        _anim.Play(ANIM_NAME_BACK_ORIGINAL_VIEW);
    }

    /// <summary>
    /// 加载拳手时隐藏角色层，加载完再显示
    /// </summary>
    public void SetRoleCullingVisible(bool isVisible)
    {
        if (isVisible)
        {
            // Sets bit 8 (value 256) so the camera renders the role layer; clearing it leaves the
            // other layers untouched.
            _camera.cullingMask |= 1 << LAYER_ROLE;
        }
        else
        {
            _camera.cullingMask &= ~(1 << LAYER_ROLE);
        }
    }
}
