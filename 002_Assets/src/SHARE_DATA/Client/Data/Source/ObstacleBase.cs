/*
 * Base component for obstacles that keeps a target transform and a trigger distance for its
 * subclasses.
 */
using UnityEngine;

// 障碍物：记录要针对的目标（主角）与触发距离
public class ObstacleBase : MonoBehaviour
{
	protected Transform destTrans;
	protected int triggerDistance;

	public void SetDestTrans(Transform _destTrans, int _distance)
	{
		destTrans = _destTrans;
		triggerDistance = _distance;
	}
}
