/// <summary>
/// Cook book grades A, B and C, implicitly numbered 0 to 2.
/// </summary>
public enum CK_BookLevel
{
    A,
    B,
    C
}
