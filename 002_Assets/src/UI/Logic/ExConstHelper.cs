// 界面常量
public static class ExConstHelper
{
	// 有视频广告区时，通用面板整体上移的距离
	public const float COMMON_PANEL_UP_OFFSET_Y = 80f;
}
