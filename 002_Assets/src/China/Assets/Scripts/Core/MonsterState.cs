/// <summary>
/// ALIVE is 1 and DEAD is 2, leaving 0 unnamed.
/// </summary>
public enum MonsterState
{
	ALIVE = 1,
	DEAD
}
