/// <summary>
/// Starts at 1, so a zeroed field matches neither list shape.
/// </summary>
public enum CoinListType
{
	/// <summary>
	/// 金币直线列表
	/// </summary>
	COINLIST_STRAIGHT = 1,
	
	/// <summary>
	/// 金币曲线列表
	/// </summary>
	COINLIST_CURVE,
}
