/// <summary>
/// 面板类型，路径见 UIContent
/// </summary>
public enum UIDialogType
{
    /// <summary>
    /// Keys UIManager's dialog map, where registering a second dialog of one type replaces the
    /// first; UIContent.GetDialogPath maps each value to a prefab.
    /// </summary>
    MainMenu,
    Match,
    Ready,
    Battle,
    Settle,
    Curtain,
    Round,
    ScoreBoard,
    Tips,
    Welcome,
    ClubInfo,
    Pause,
    MakeSure,
    RankAwardInfo,
    Advertisement,
    Recharge,
    Guide,
    Vip,
    Bonus,
    Evaluation,
    Redeem,
    AboutUs,
    Inform,
    SuperPackage,
    Resurgence,
    BuyTip,
    Zombie,
    ResurgenceForMoney,
    AddTime
}
