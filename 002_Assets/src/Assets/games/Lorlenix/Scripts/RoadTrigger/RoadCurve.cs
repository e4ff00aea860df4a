/*
 * Supports an automatic turn. PathCurve is built from the RootCurve transforms, and a trigger
 * records the colliding player object. The tween handlers toggle horizontal movement off at start;
 * at completion they restore it, clear the action and rotation, and move both current and target
 * rows to ThenRowType.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 转弯的支持 属于自动驾驶
/// </summary>
public class RoadCurve : MonoBehaviour {

	/// <summary>
	/// base 是上层跑动的情况, 子物件就是玩家要移动的点
	/// </summary>
	public List<Transform> RootCurve;
	public ROW_TYPE ThenRowType;
	public float Speed = 45.0f;

	private Vector3[] pathCurve;
	public Vector3[] PathCurve {
		get {
			// Positions are copied once on first read, so moving RootCurve transforms afterwards
			// does not change the returned array.
			if(pathCurve == null) {
				pathCurve = new Vector3[RootCurve.Count];
				for(int i = 0; i < RootCurve.Count; i++) {
					pathCurve[i] = RootCurve[i].position;
				}
			}
			return pathCurve;
		}
	}

	private GameObject dest;
	void OnTriggerEnter(Collider _clder) {
		if(_clder.CompareTag(CommonStr.Instance.PlayerStr)) {
			dest = _clder.gameObject;
		}
	}

	private void onTweenStart(float _param) {
		RoleControl.m_pIns.m_bHorizontalMove = false;
		Debug.LogError("222");
	}

	private void onTweenComplete(bool _param) {
		RoleControl.m_pIns.m_bHorizontalMove = true;
		RoleControl.m_pIns.MoveAction = ROLE_ACTION.ACTION_NONE;
		RoleControl.m_pIns.transform.localRotation = Quaternion.identity;
		RoleControl.m_pIns.CurRowType = ThenRowType;
		RoleControl.m_pIns.TargetRowType = ThenRowType;
		Debug.LogError("111");
	}
}
