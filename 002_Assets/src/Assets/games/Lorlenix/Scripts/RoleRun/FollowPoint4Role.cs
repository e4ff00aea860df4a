/*
 * Feeds the role a path one point at a time. DriveTriggerEnter switches to FollowPoint movement,
 * copies the curve, records the road point in the manager and targets the first point. Each
 * ChangeCurvePoint targets the next copied point. When none remain, it restores forward movement,
 * rotation, horizontal move and radius, applies ThenRowType unless CurveType is ALL, and clears
 * the manager's active point.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
/// <summary>
/// 这个是创建个玩家要跑动的路径
/// </summary>
public class FollowPoint4Role {

	#region 角色配置
	private List<Transform> rootCurveBak4Role; //表示曲线的根节点, 用来公值移动点的分配
	private RoleMoveFollowPoint roleMoveFollowPoint4Role;
	private Transform curCurve4Role;

	#endregion


	/// <summary>
	/// 进入转弯点后的驱动
	/// </summary>
	public void DriveTriggerEnter(List<Transform> _rootCurve, RoadFollowPoint _roadFollowPoint) {
		// Must precede the RoleMove read below, since the as cast yields null unless RoleMove is a
		// RoleMoveFollowPoint.
		RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.FollowPoint);

		if(rootCurveBak4Role == null) {
			rootCurveBak4Role = new List<Transform>();
		} else {
			rootCurveBak4Role.Clear();
		}

		// Copying keeps RemoveAt from shrinking the road point's own RootCurve list.
		for(int i = 0; i < _rootCurve.Count; i++) {
			rootCurveBak4Role.Add(_rootCurve[i]);
		}

		Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role = _roadFollowPoint;
		Singleton<RoadFollowPointManager>.Instance.Regist(_roadFollowPoint);

		roleMoveFollowPoint4Role = RoleControl.m_pIns.RoleMove as RoleMoveFollowPoint;
		// An empty _rootCurve fails here at index 0; at least one point is required.
		roleMoveFollowPoint4Role.SetFollowPoint(rootCurveBak4Role[0]);
		curCurve4Role = rootCurveBak4Role[0];
		rootCurveBak4Role.RemoveAt(0);

		RoleControl.m_pIns.ChangeRadius();
	}

	public int LeftCount {
		get {
			return rootCurveBak4Role.Count;
		}
	}

	public void Reset() {
		curCurve4Role = null;
		roleMoveFollowPoint4Role = null;
		if(rootCurveBak4Role != null) {
			rootCurveBak4Role.Clear();
		}
	} 

	/// <summary>
	/// Example with 3 points: entry takes #0, two calls take #1 and #2, and the next call finishes
	/// the curve. Both finishing branches read the manager's active point, so it must still be set.
	/// </summary>
	public void ChangeCurvePoint() {
		if(rootCurveBak4Role != null && rootCurveBak4Role.Count > 0) {
			roleMoveFollowPoint4Role.SetFollowPoint(rootCurveBak4Role[0]);
			curCurve4Role = rootCurveBak4Role[0];
			rootCurveBak4Role.RemoveAt(0);
		} else if(curCurve4Role != null && rootCurveBak4Role.Count == 0) {
			RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.Foward);
			RoleControl.m_pIns.transform.localRotation = Quaternion.identity;
			roleMoveFollowPoint4Role.SetFollowPoint(null);
			curCurve4Role = null;
			RoleControl.m_pIns.m_bHorizontalMove = true;
			RoleControl.m_pIns.MoveAction = ROLE_ACTION.ACTION_NONE;
			if(Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurveType != CURVE_TYPE.ALL) {
				RoleControl.m_pIns.CurRowType = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.ThenRowType;
				RoleControl.m_pIns.TargetRowType = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.ThenRowType;
			}
			Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role = null;

			RoleControl.m_pIns.RestoreRadius();
		} else {
			RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.Foward);
			RoleControl.m_pIns.transform.localRotation = Quaternion.identity;
			curCurve4Role = null;
			RoleControl.m_pIns.m_bHorizontalMove = true;
			RoleControl.m_pIns.MoveAction = ROLE_ACTION.ACTION_NONE;
			if(Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.CurveType != CURVE_TYPE.ALL) {
				RoleControl.m_pIns.CurRowType = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.ThenRowType;
				RoleControl.m_pIns.TargetRowType = Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role.ThenRowType;
			}
			Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role = null;

			RoleControl.m_pIns.RestoreRadius();
		}
	}

}
