/// <summary>
/// Four fly-to-screen states, NONE through DOWN, valued 0 to 3.
/// </summary>
public enum FlyToScreenState
{
	NONE,
	FLY,
	PAUSE,
	DOWN
}
