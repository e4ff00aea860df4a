/// <summary>
/// Dropped coin states, Coin_Wait 1 and Coin_Sorb 2, the same values as CoinState.
/// </summary>
public enum DropCoinState
{
	Coin_Wait = 1,
	Coin_Sorb,
}
