// 跑道编号（数值即跑道索引表中的 Id）
public enum RoadID
{
	RoadID_None = 0,
}
