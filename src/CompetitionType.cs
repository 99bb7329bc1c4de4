/// <summary>
/// 比赛类型
/// </summary>
public enum CompetitionType
{
    General,            //普通比赛（场景3）
    Practice            //练习（场景4），不计时、不结算
}
