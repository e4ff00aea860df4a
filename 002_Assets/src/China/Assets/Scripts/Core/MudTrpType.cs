/// <summary>
/// MudTrp1 to MudTrp5 are valued 1 to 5, so each value matches the digit in its name.
/// </summary>
public enum MudTrpType
{
	MudTrp1 = 1,
	MudTrp2,
	MudTrp3,
	MudTrp4,
	MudTrp5
}
