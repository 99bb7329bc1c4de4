/*
 * Spawns an effect prefab from Resources at a position and destroys it two seconds later. Instance
 * is whichever manager ran Awake last, e.g. id 5 loads "Fx/Fx_5".
 */
using UnityEngine;

/// <summary>
/// 特效：按Id从 Resources/Fx 创建特效，到时销毁
/// </summary>
public class FxControlManager : MonoBehaviour
{
    private const string PATH_FX = "Fx/Fx_";
    private const float FX_LIFE_TIME = 2f;

    private static FxControlManager _instance;

    public static FxControlManager Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
    }

    public void PlayFx(int fxId, Vector3 pos)
    {
        GameObject fx = Instantiate(Resources.Load<GameObject>(PATH_FX + fxId), pos, Quaternion.identity);
        Destroy(fx, FX_LIFE_TIME);
    }
}
