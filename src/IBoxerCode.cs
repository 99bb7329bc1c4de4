/// <summary>
/// 带有所属拳击手编号的对象
/// </summary>
public interface IBoxerCode
{
}
