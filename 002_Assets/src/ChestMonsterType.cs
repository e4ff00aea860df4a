/// <summary>
/// Eleven chest monster kinds, A through K, valued 1 to 11.
/// </summary>
public enum ChestMonsterType
{
	A = 1, 
	B, 
	C,
	D,
	E,
	F,
	G,
	H,
	I,
	J,
	K,
}
