/// <summary>
/// Values count up from DEAD = -2, so LOSE is -1, INIT is 0 and WIN is 1.
/// </summary>
public enum LEVEL_FINISH_STATE
{
	DEAD = -2,
	LOSE,
	INIT,
	WIN
}
