/// <summary>
/// Maps a road number to its RoadHardLevel.
/// </summary>
public interface IRandRoad
{
	RoadHardLevel GetRoadHardLevel(int _roadNum);
}
