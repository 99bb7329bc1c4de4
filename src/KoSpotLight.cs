/*
 * Turns a light toward a given point over time: OpenFocusLight activates the object and fixes a
 * target rotation from the light's current position, Update blends toward it each frame until the
 * blend factor reaches 1, and CloseFocusLight deactivates the object.
 */
using UnityEngine;

/// <summary>
/// 终结时的兴奋灯光
/// </summary>
public class KoSpotLight : MonoBehaviour
{
    /// <summary>
    /// Seconds until the blend factor reaches 1.
    /// </summary>
    const float FOCUS_LERP_TIME = 5f;
    float _curFocusLerpTime;
    Vector3 _focusPos;
    bool _isOpenFocus;
    Quaternion _lookRotation;

    void Awake()
    {
        _isOpenFocus = false;
    }

    void Update()
    {
        if (!_isOpenFocus)
        {
            return;
        }
        _curFocusLerpTime += Time.deltaTime;  
        // Factor is elapsed time over 5 s, capped at 1: after 2.5 s it is 0.5. Each frame lerps
        // from the current rotation rather than the start one, so most of the turn is done well
        // before 5 s and the frame where the factor hits 1 lands exactly on _lookRotation.
        float lerpColor = _curFocusLerpTime / FOCUS_LERP_TIME;
        if (lerpColor >= 1)
        {
            lerpColor = 1;
        }
        this.transform.rotation = Quaternion.Lerp(this.transform.rotation, _lookRotation , lerpColor);

        if (lerpColor >= 1)
        {
            // Stops updating once the target is reached; OpenFocusLight must be called again to
            // turn it further.
            _isOpenFocus = false;
        }
    }

    public void OpenFocusLight(Vector3 pos)
    {
        _focusPos = pos;
        this.gameObject.SetActive(true);
        _isOpenFocus = true;
        _curFocusLerpTime = 0;

        // Computed once from the light's position at call time; later movement of the light does
        // not change the target.
        _lookRotation = Quaternion.LookRotation(_focusPos - this.transform.position);
    }

    public void CloseFocusLight()
    {
        this.gameObject.SetActive(false);
    }
}
