/// <summary>
/// Starts at 1, so COIN_SIX is 6 and zero matches no level.
/// </summary>
public enum CoinListLevel
{
	/// <summary>
	/// 金币链表难易度 级别1
	/// </summary>
	COIN_ONE = 1,

	/// <summary>
	/// 金币链表难易度 级别2
	/// </summary>
	COIN_TWO,

	/// <summary>
	/// 金币链表难易度 级别3
	/// </summary>
	COIN_THREE,

	/// <summary>
	/// 金币链表难易度 级别4
	/// </summary>
	COIN_FOUR,

	/// <summary>
	/// 金币链表难易度 级别5
	/// </summary>
	COIN_FIVE,

	/// <summary>
	/// 金币链表难易度 级别6
	/// </summary>
	COIN_SIX,
}
