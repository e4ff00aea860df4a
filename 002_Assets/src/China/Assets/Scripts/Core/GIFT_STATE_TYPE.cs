/// <summary>
/// Four gift states, X, A, B and C, valued 0 to 3.
/// </summary>
public enum GIFT_STATE_TYPE
{
	X,
	A,
	B,
	C
}
