/// <summary>
/// PropBase for PROP_TYPE.DOUBLE_COIN, starting with a count of zero.
/// </summary>
public class PropDoubleCoin : PropBase
{
	public PropDoubleCoin()
		: base(PROP_TYPE.DOUBLE_COIN)
	{
	}
}
