// 公共常量
public static class Constant
{
	// 配置表中表示“未设置”的位置/旋转/大小分量（如 SingleRoadIndex 的 SX/SY/SZ 默认值）
	public const float INVALID_POSITION_VALUE = -99f;
}
