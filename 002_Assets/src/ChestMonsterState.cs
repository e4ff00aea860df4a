using UnityEngine;

/// <summary>
/// Starts at 1, and Dead comes after Dismiss as 6. Inserting a member before it renumbers it.
/// </summary>
public enum ChestMonsterState
{
	#region 左右大怪
	/// <summary> 登场阶段 登场阶段，不移动 </summary>
	StartAppear = 1,
	/// <summary> 正常行进 </summary>
	ConstantRate,
	/// <summary> 降速逃跑阶段 </summary>
	SlowDownRate,
	/// <summary> 加速逃跑阶段 </summary>
	StartRunAway,
	/// <summary> 逃跑结束消失 </summary>
	Dismiss,
	
	#endregion
	
	#region 特殊大怪
	/// <summary> 被击杀的状态 </summary>
	Dead,
	#endregion

}
