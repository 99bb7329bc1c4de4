// Stand-in for the billing SDK's in-app purchase item type (only named by RechargeDialog's unused list).
public class IAPItem
{
}
