/// <summary>
/// Five deceleration levels, Decelerate1 to Decelerate5, valued 1 to 5.
/// </summary>
public enum DecelerateType
{
	Decelerate1 = 1,
	Decelerate2,
	Decelerate3,
	Decelerate4,
	Decelerate5,
}
