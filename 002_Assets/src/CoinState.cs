/// <summary>
/// Two coin states: Coin_Wait is 1 and Coin_Sorb is 2, so the default 0 matches neither.
/// </summary>
public enum CoinState
{
	Coin_Wait = 1,
	Coin_Sorb,
}
