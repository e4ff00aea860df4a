
/// <summary>
/// Three mobile types, YD, LT and DX, numbered 0 to 2 by default.
/// </summary>
public enum MOBILE_TYPE
{
	YD,
	LT,
	DX,

}
