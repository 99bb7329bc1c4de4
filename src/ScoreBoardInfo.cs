/*
 * Fills one side of the scoreboard. The constructor finds the name and flag under the given root,
 * and ShowInfo writes them plus four statistic rows, each found by child name and titled through a
 * language id.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 记分板上一方的信息：名字、国旗，以及回合或整场的出拳数、命中数、命中率和得分。
/// </summary>
public class ScoreBoardInfo
{
    private Transform _root;
    private Text _txtName;
    private Image _imgFlag;

    public ScoreBoardInfo(Transform root)
    {
        _root = root;
        _txtName = _root.Find("Txt_Name").GetComponent<Text>();
        _imgFlag = _root.Find("ImgFlag").GetComponent<Image>();
    }

    public void ShowInfo(string name, string pathFlag, ScoreData scoreData)
    {
        _txtName.text = name;
        _imgFlag.sprite = UITools.LoadSprite(pathFlag);
        SetStatis("PunchCount", 1008001, scoreData.PunchCount.ToString());
        SetStatis("HitCount", 1008002, scoreData.HitCount.ToString());
        // HitRate is already a whole percentage, so only the sign is appended: 42 becomes "42%".
        SetStatis("HitRate", 1008003, scoreData.HitRate + "%");
        SetStatis("Score", 1008004, scoreData.Score.ToString());
    }

    /// <summary>
    /// 一行统计：标题 + 数值
    /// </summary>
    private void SetStatis(string rowName, int titleId, string value)
    {
        Transform row = _root.Find(rowName);
        row.Find("Txt_Title").GetComponent<Text>().text = LanguageManager.Instance.GetValue(titleId);
        row.Find("Txt_Value").GetComponent<Text>().text = value;
    }
}
