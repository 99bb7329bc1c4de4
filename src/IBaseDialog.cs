/// <summary>
/// 面板接口，UIManager 按它管理所有已注册的面板
/// </summary>
public interface IBaseDialog
{
    bool IsVisble { get; set; }
    UIDialogType DialogType { get; }
    void Hide();
}
