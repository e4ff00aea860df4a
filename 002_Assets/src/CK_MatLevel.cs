/// <summary>
/// Three material levels: A is 0, B is 1 and C is 2.
/// </summary>
public enum CK_MatLevel
{
	A = 0,
	B,
	C,
}
