using UnityEngine;

/// <summary>
/// 新怪物的奖励接口
/// 怪物要实现奖励接口
/// </summary>
public interface IBossRewardLogic
{
	 /// <summary>
	 /// Trans has a setter. DropRewards has the same signature as IBossAILogic's.
	 /// </summary>
	 Transform Trans { get; set; }
	 void DropRewards( REWARD_TYPE type );
}
