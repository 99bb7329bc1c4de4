/// <summary>
/// 创建俱乐部配置项类型
/// </summary>
public enum ClubCreateConfigMemberType
{
    FlagIconPath,   //旗帜图标
    ColorIconPath,  //底色图标
}
