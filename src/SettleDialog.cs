/// <summary>
/// 结算面板：只在UIContent中注册，结算内容由ScoreBoardDialog显示。
/// </summary>
public class SettleDialog : BaseDialog<SettleDialog>
{
}
