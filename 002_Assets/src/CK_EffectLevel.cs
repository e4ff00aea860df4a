/// <summary>
/// Twelve effect levels named by letter pairs, valued 0 to 11 in order.
/// </summary>
public enum CK_EffectLevel
{
	AA,
	AB,
	AC,
	AD,
	BA,
	BB,
	BC,
	BD,
	CA,
	CB,
	CC,
	CD,
}
