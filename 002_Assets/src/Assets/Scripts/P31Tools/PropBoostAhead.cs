/// <summary>
/// PropBase for PROP_TYPE.BOOST_AHEAD, starting with a count of zero.
/// </summary>
public class PropBoostAhead : PropBase
{
	public PropBoostAhead()
		: base(PROP_TYPE.BOOST_AHEAD)
	{
	}
}
