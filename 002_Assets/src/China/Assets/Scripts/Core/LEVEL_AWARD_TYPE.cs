/// <summary>
/// Five level award sources, Rank through RewardBox, valued 0 to 4.
/// </summary>
public enum LEVEL_AWARD_TYPE
{
	Rank,
	PK,
	ParentChild,
	BearBox,
	RewardBox
}
