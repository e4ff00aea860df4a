/*
 * Section component that forwards Init to its serialized collider script.
 */
using UnityEngine;

public class RoadSection : MonoBehaviour
{
	//各区块的碰撞检测脚本
	[SerializeField] protected RoadCollider roadCollider;
	public void Init()	{
		roadCollider.Init();
	}
}
