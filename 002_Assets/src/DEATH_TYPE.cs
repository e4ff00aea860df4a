/// <summary>
/// Three causes of death valued 0 to 2, with BURN as the default 0.
/// </summary>
public enum DEATH_TYPE
{
	BURN = 0,
	MONSTER,
	BLOCK
};
