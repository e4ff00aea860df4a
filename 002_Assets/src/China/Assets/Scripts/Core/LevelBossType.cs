/// <summary>
/// Level boss kinds, with None as the zero default ahead of Normal, FightAngry and Magician.
/// </summary>
public enum LevelBossType
{
	None,
	Normal,
	FightAngry,
	Magician
}
