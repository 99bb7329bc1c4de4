/// <summary>
/// 组件接口
/// </summary>
public interface IBaseComponet
{
}
