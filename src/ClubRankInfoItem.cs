/*
 * Fills one leaderboard row from a ClubRankInfoItemData. Init must run first because it looks up
 * the four Text children by name, and SetCom takes the displayed rank from the caller instead of
 * working it out.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 俱乐部排行榜的一行：名次、名称、等级、排位分。
/// </summary>
public class ClubRankInfoItem : BaseComponet
{
    private Text _txtRank;
    private Text _txtName;
    private Text _txtLv;
    private Text _txtScore;

    public ClubRankInfoItem(UIComType type, Transform father) : base(type, father)
    {
    }

    public override void Init()
    {
        base.Init();
        _txtRank = ComTran.Find("TxtRank").GetComponent<Text>();
        _txtName = ComTran.Find("TxtName").GetComponent<Text>();
        _txtLv = ComTran.Find("TxtLevel").GetComponent<Text>();
        _txtScore = ComTran.Find("TxtScore").GetComponent<Text>();
    }

    public void SetCom(int rank, ClubRankInfoItemData data)
    {
        _txtRank.text = rank.ToString();
        _txtName.text = data.ClubName;
        _txtLv.text = data.ClubLv.ToString();
        _txtScore.text = data.Score.ToString();
    }
}
