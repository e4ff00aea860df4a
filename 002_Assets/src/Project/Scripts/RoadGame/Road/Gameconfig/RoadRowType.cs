using Object = System.Object;

/// <summary>
/// No member is 0, so an unassigned RewardType field holds a value with no name.
/// </summary>
public enum RewardType
{
    DeathReward = 1,//死亡结算
    FallReward=  2,//中途道具
    ExReward=3,      //阶段结算
    CommonReward=4, //普通
}
