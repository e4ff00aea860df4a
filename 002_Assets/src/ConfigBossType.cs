/// <summary>
/// Four boss types, A to D, valued 1 to 4; the default 0 matches none.
/// </summary>
public enum ConfigBossType
{
	A = 1,
	B,
	C,
	D
}
