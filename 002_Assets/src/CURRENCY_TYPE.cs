/// <summary>
/// Two currencies: GOLD is 0, so the default value selects it, and GEM is 1.
/// </summary>
public enum CURRENCY_TYPE
{
	GOLD = 0,
	GEM
}
