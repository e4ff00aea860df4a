/// <summary>
/// Dropped item states, Item_Wait 1 and Item_Sorb 2, numbered the same way as the gem states.
/// </summary>
public enum DropItemState
{
	Item_Wait = 1,
	Item_Sorb,
}
