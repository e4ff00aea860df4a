/// <summary>
/// PropBase for PROP_TYPE.DOUBLE_SOUL, starting with a count of zero.
/// </summary>
public class PropDoubleSoul : PropBase
{
	public PropDoubleSoul()
		: base(PROP_TYPE.DOUBLE_SOUL)
	{
	}
}
