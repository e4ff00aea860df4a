using UnityEngine;

/// <summary>
/// 弯道的信息，弯道的类型及弯道的位置
/// </summary>
public struct RoadCurveInfo
{
	/// <summary>
	/// Used as a world position by RoadCurveBase.Init.
	/// </summary>
	public RoadCurveType RoadCurveType;
	public Vector3 Pos;

	/// <summary>
	/// Initializes a new instance of the <see cref="RoadCurveInfo"/> struct.
	/// </summary>
	/// <param name="roadCurveType">Road curve type.</param>
	/// <param name="pos">Position.</param>
	public RoadCurveInfo(RoadCurveType roadCurveType, Vector3 pos)
	{
		this.RoadCurveType = roadCurveType;
		this.Pos = pos;
	}
}
