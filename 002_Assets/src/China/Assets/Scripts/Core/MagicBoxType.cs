/// <summary>
/// Magic box kinds MBScore, MBCoin and MBHurt, valued 1 to 3.
/// </summary>
public enum MagicBoxType
{
	MBScore = 1,
	MBCoin,
	MBHurt
}
