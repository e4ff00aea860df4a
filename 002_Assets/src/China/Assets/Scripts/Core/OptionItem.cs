/// <summary>
/// Prop is set explicitly to 0, followed by Gold, Candy and Package at 1 to 3.
/// </summary>
public enum OptionItem
{
	Prop = 0,
	Gold,
	Candy,
	Package
}
