/// <summary>
/// 组件类型，路径见 UIContent
/// </summary>
public enum UIComType
{
    /// <summary>
    /// Each value keys one UIManager pool and maps to a prefab through UIContent.GetComPath.
    /// </summary>
    BoxerItem,
    GloveItem,
    ShortItem,
    ClubCreateFlagItem,
    ClubCreateColorItem,
    ClubCreateBoxerItem,
    ClubRankInfoItem,
    RankAwardItem,
    RankAwardInfoItem,
    RechargeItem,
    MessageItem
}
