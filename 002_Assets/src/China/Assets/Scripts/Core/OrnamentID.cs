/// <summary>
/// Ornament ids ORNAMENT_01 = 1 and ORNAMENT_02 = 2.
/// </summary>
public enum OrnamentID
{
	ORNAMENT_01 = 1,
	ORNAMENT_02
}
