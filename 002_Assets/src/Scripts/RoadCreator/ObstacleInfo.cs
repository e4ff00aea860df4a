/*
 * A value type, copied on assignment, that holds one obstacle's placement; the constructor sets
 * the animation kind to Rand when none is given.
 */
using UnityEngine;

// 跑道上的一个障碍物：类型、位置、旋转、大小与动画类型
public struct ObstacleInfo
{
	public ObstacleType ObstacleType;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	public AnimType CurAnimType;

	public ObstacleInfo(ObstacleType _type, Vector3 _pos, Vector3 _rot, Vector3 _scale, AnimType _animType = AnimType.Rand)
	{
		ObstacleType = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
		CurAnimType = _animType;
	}
}
