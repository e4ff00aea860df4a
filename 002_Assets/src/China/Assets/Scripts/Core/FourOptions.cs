/// <summary>
/// Four options, A to D, valued 1 to 4, so the default value 0 matches none of them.
/// </summary>
public enum FourOptions
{
	A = 1,
	B,
	C,
	D
}
