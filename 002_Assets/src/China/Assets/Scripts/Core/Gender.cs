/// <summary>
/// Gender values, with UNKNOW as the zero default ahead of MALE and FEMALE.
/// </summary>
public enum Gender
{
	UNKNOW,
	MALE,
	FEMALE
}
