/*
 * Moves the match camera between its fight pose and the ScoreBoardView pose, and makes each move
 * inside a CurtainDialog interlude callback. PlayInterlude records the fight pose that
 * BattleContinue later restores, so the two calls must come in that order.
 */
using UnityEngine;

/// <summary>
/// 比赛摄像机：回合结束时在黑幕中切到记分板机位，继续比赛时切回战斗机位
/// </summary>
public class CameraScoreBoard : MonoBehaviour
{
    /// <summary>
    /// 记分板机位
    /// </summary>
    public Transform ScoreBoardView;

    private Vector3 _battlePos;
    private Quaternion _battleRotation;

    public void PlayInterlude()
    {
        _battlePos = transform.position;
        _battleRotation = transform.rotation;
        BaseDialog<CurtainDialog>.Instance.PlayCompleteInterlude(() =>
        {
            transform.position = ScoreBoardView.position;
            transform.rotation = ScoreBoardView.rotation;
        });
    }

    public void BattleContinue()
    {
        BaseDialog<CurtainDialog>.Instance.PlayCompleteInterlude(() =>
        {
            transform.position = _battlePos;
            transform.rotation = _battleRotation;
        });
    }
}
