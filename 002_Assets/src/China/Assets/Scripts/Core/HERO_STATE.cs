/// <summary>
/// Hero states on a uint base: UNLOCK 0, ACTIVE 1, EQUIP 2.
/// </summary>
public enum HERO_STATE : uint
{
	UNLOCK,
	ACTIVE,
	EQUIP
}
