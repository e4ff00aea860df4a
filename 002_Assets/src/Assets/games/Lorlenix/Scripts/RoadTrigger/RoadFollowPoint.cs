/*
 * Starts curve-following for the role when no follow point is active in RoadFollowPointManager.
 * Either a player trigger entry or Update's proximity test creates a FollowPoint4Role, which
 * consumes RootCurve and points the camera at this point's settings. The index properties derive
 * the role's place along RootCurve from how many points the follower has left. Bend, rotate and
 * switch rates are public tuning values read elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 道路的跟随点 这个用来保存一些数据
/// </summary>
public class RoadFollowPoint : MonoBehaviour {
	/// <summary>
	/// base 是上层跑动的情况, 子物件就是玩家要移动的点
	/// </summary>
	public List<Transform> RootCurve;
	public ROW_TYPE ThenRowType;                           //转弯之后的行走轨迹

	private Vector3[] pathCurve;
	/// <summary>
	/// Cached on first read like RoadCurve's, so later transform moves are not reflected.
	/// </summary>
	public Vector3[] PathCurve {
		get {
			if(pathCurve == null) {
				pathCurve = new Vector3[RootCurve.Count];
				for(int i = 0; i < RootCurve.Count; i++) {
					pathCurve[i] = RootCurve[i].position;
				}
			}
			return pathCurve;
		}
	}

	[HideInInspector]
	public FollowPoint4Role CurFollowPoint4Role;                               //当前的移动点数据
	public FOLLOW_TYPE CurFollowType = FOLLOW_TYPE.CONTROL;
	/// <summary>
	/// Range limits only the inspector; PreCurveCount's setter and code assignments are not
	/// clamped.
	/// </summary>
	[SerializeField]
	[Range(0, 2)]
	private int rotateIndexLimit = 1;                                 //旋转点的下标限制

	[SerializeField]
	[Range(1, 10)]
	private int preCurveCount = 4;                                    //预览转角的个数, 都是些检查处理逻辑用的

	[SerializeField]
	private float zCondition = 0.5f;                                  //转弯的的一个z的条件
	[SerializeField]
	private float xCondition = 1.0f;                                  //转弯的x的条件

	/// <summary>
	/// Not serialized, so it keeps 2.0 unless set through CriticalValue.
	/// </summary>
	private float criticalValue = 2.0f;

	public CURVE_TYPE CurveType = CURVE_TYPE.ALL;                              //转角的类型
	public Vector3 FocusDelta = new Vector3(0.0f, -3.0f, 8.0f);                //转弯置焦点的偏移
	public Vector3 DeltaRot = new Vector3(-25.0f, 0.0f, 0.0f);                 //转弯角色旋转的角度
	public float BendRate = 0.1f;                                              //转弯的速度系数
	public float BendRotateRate = 0.1f;                                        //转弯的角色旋转系数
	//加速状态
	public float BendRate4Acce = 0.25f;
	public float BendRotateRate4Acce = 0.25f;
	//冲刺状态
	public float BendRate4Dash = 0.3f;
	public float BendRotateRate4Dash = 0.3f;
	//弯曲到法线
	public float BendNormalSwitchRateY = 3.0f;
	public float BendNormalSwitchRateZ = 1.0f;
	//法线到弯曲
	public float NormalBendSwitchRateY = 5.0f;
	public float NormalBendSwitchRateZ = 2.0f;

	void OnTriggerEnter(Collider _clder) {
		// The manager check stops a second point from taking over while another curve is still
		// being followed.
		if(_clder.CompareTag(CommonStr.Instance.PlayerStr) && Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role == null) {
			CurFollowPoint4Role = new FollowPoint4Role();
			CurFollowPoint4Role.DriveTriggerEnter(RootCurve, this);
			CameraFocus.m_pIns.Update2CurSetting(this);
		}
	}

	/// <summary>
	/// Example: with 5 points, DriveTriggerEnter takes the first and leaves 4, giving index 1,
	/// which is the point being followed. Needs a started CurFollowPoint4Role.
	/// </summary>
	public int CurCurveIndex {
		get {
			return RootCurve.Count - CurFollowPoint4Role.LeftCount;
		}
	}

	public Transform RotateCurveRoot {
		get {
			// Returns the farthest existing look-ahead point, scanning from PreCurveCount down to
			// rotateIndexLimit+1. Example: with Count 6, index 1, PreCurveCount 4 and limit 1, i=4
			// gives RootCurve[5]. At index 4, every i (4, 3, 2) overruns the list, so the result
			// is null.
			for(int i = PreCurveCount; i > rotateIndexLimit; i--) {
				if(RootCurve.Count > CurCurveIndex + i) {
					return RootCurve[CurCurveIndex + i];
				}
			}
			return null;
		}
	}

	public int PreCurveCount {
		get {
			return preCurveCount;
		}
		set {
  			preCurveCount = value;
		}
	}

	public Transform LastCurvePoint {
		get {
			if(CurCurveIndex > 0 && RootCurve.Count > CurCurveIndex - 1) {
				return RootCurve[CurCurveIndex - 1];
			}
			return  null;
		}
	}


	public Transform CurCurvePoint {
		get {
			// Once every point is taken, the index equals Count and this returns null.
			if(CurCurveIndex > 0 && RootCurve.Count > CurCurveIndex)
				return RootCurve[CurCurveIndex];
			return null;
		}
	}

	public Transform NextCurvePoint {
		get {
			if(CurCurveIndex > 0 && RootCurve.Count > CurCurveIndex + 1)
				return RootCurve[CurCurveIndex + 1];
			return null;
		}
	}

	void Update() {
		
		if(Singleton<RoadFollowPointManager>.Instance.CurFollowPoint4Role == null) {
			// Curves other than ALL need the role within zCondition on z and within xCondition on
			// x. ALL needs only z, e.g. role z 10.3 against point z 10.0 is 0.3 < 0.5, so it
			// starts.
			if(CurveType != CURVE_TYPE.ALL) {
				if(Mathf.Abs(RoleControl.m_pIns.transform.position.z - transform.position.z) < zCondition) {
					if(Mathf.Abs(RoleControl.m_pIns.transform.position.x - transform.position.x) < xCondition) {
						CurFollowPoint4Role = new FollowPoint4Role();
						CurFollowPoint4Role.DriveTriggerEnter(RootCurve, this);
						CameraFocus.m_pIns.Update2CurSetting(this);
					}
				}
			}
			if(CurveType == CURVE_TYPE.ALL) {
				if(Mathf.Abs(RoleControl.m_pIns.transform.position.z - transform.position.z) < zCondition) {
					CurFollowPoint4Role = new FollowPoint4Role();
					CurFollowPoint4Role.DriveTriggerEnter(RootCurve, this);
					CameraFocus.m_pIns.Update2CurSetting(this);
				}
			}
		}



	}

	public float CriticalValue {
		get {
			return criticalValue;
		}
		set {
			criticalValue = value;
		}
	}

	/// <summary>
	/// Called by the manager's Reset; clears the follower's copied path.
	/// </summary>
	public void Reset() {
		if(CurFollowPoint4Role != null) {
			CurFollowPoint4Role.Reset();
		}
	}

}
