using UnityEngine;

/// <summary>
/// Objects serializable.
/// 全地图的物件及位置，旋转及缩放属性
/// </summary>
public struct RoadOrnamentalInfo
{
	public RoadOramentalType RoadOramentType;
	public Vector3 Pos;
	/// <summary>
	/// Applied as local Euler angles in degrees.
	/// </summary>
	public Vector3 Ang;
	/// <summary>
	/// An x or y of -99 leaves the object's scale unchanged.
	/// </summary>
	public Vector3 Scale;

	
	/// <summary>
	/// Initializes a new instance of the <see cref="RoadOrnamentalInfo"/> struct.
	/// </summary>
	/// <param name="roadOramentType">路面的装饰物类型 Road orament type.</param>
	/// <param name="pos">装饰物的位置 Position.</param>
	/// <param name="ang">装饰物的旋转属性  Ang.</param>
	/// <param name="scale">装饰物的缩放属性 Scale.</param>
	public RoadOrnamentalInfo(RoadOramentalType roadOramentType,
	                          Vector3 pos,
	                          Vector3 ang,
	                          Vector3 scale)
	{
		this.RoadOramentType = roadOramentType;
		this.Pos = pos;
		this.Ang = ang;
		this.Scale = scale;
	}
}
