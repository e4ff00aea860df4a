/// <summary>
/// Three drive modes: NONE is 0, ONCE is 1 and TIMES is 2.
/// </summary>
public enum DRIVE_TYPE
{
	NONE = 0,
	ONCE,
	TIMES,
}
