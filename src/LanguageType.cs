/// <summary>
/// 语言类型，值+1 即语言表中的列
/// </summary>
public enum LanguageType
{
    Chinese,
    English
}
