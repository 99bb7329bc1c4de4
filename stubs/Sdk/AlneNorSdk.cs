// Stand-in for the AlneNor ad SDK's constants.
public class AlneNorSdk
{
    //主界面广告位
    public const string PAGE_MAIN = "page_main";
}
