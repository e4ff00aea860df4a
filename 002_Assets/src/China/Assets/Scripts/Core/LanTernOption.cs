/// <summary>
/// NewClothes, Gift and Entity, valued 0 to 2; the enum name differs from the file name.
/// </summary>
public enum LanTernOptionItems
{
	NewClothes,
	Gift,
	Entity
}
