/// <summary>
/// Jewel_Wait is 1 and Jewel_Sorb is 2, so zero matches neither.
/// </summary>
public enum JewelState
{
	Jewel_Wait = 1,
	Jewel_Sorb
}
