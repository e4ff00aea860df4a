/*
 * Moves the object along its local forward axis at MoveRate units per second every frame.
 */
using UnityEngine;

// 会移动的障碍物：启用时沿自身前方以 MoveRate 匀速移动
public class ObstacleMove : MonoBehaviour
{
	public float DefaultMoveRate = 5f;
	public float MoveRate;

	public void InitDefault()
	{
		MoveRate = DefaultMoveRate;
	}

	void Update()
	{
		transform.Translate(Vector3.forward * MoveRate * Time.deltaTime);
	}
}
