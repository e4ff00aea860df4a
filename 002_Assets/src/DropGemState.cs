/// <summary>
/// Dropped gem states, Gem_Wait 1 and Gem_Sorb 2, numbered the same way as the coin states.
/// </summary>
public enum DropGemState
{
	Gem_Wait = 1,
	Gem_Sorb,
}
