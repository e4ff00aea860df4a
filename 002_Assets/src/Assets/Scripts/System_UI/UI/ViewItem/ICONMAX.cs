// 动态图标的最大边长（像素）
public static class ICONMAX
{
	public const int PNG_ICON_MAX_DEFAULT = 55;
	public const int PNG_ICON_MAX_MINI = 75;
	/// <summary>
	/// The big-size limits, this and the two below, are all 100 pixels.
	/// </summary>
	public const int PNG_ICON_MAX_BIG = 100;
	public const int BIG_ICON_MAX = 100;
	public const int BIG_ICON_MAX_EX = 100;
}
