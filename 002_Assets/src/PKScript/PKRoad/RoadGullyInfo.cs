using UnityEngine;

/// <summary>
/// Road gully info.
/// 赛道上的坑的信息
/// </summary>
public struct RoadGullyInfo
{
	public RoadGullyType RoadGullyType;
	/// <summary>
	/// Local to the root transform passed to RoadGullyBase.Init.
	/// </summary>
	public Vector3 Pos;

	/// <summary>
	/// Initializes a new instance of the <see cref="RoadGullyInfo"/> struct.
	/// </summary>
	/// <param name="roadGullyType">Road gully type.</param>
	/// <param name="pos">Position.</param>
	public RoadGullyInfo(RoadGullyType roadGullyType,Vector3 pos)
	{
		this.RoadGullyType = roadGullyType;
		this.Pos = pos;
	}
}
