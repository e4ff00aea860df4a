/// <summary>
/// Hands DropRewards calls to the IBossRewardLogic given at construction, so callers depend only on
/// that interface.
/// </summary>
public class BossRewardLogicCaller
{
    private IBossRewardLogic BossRewardLogicObj;
    public BossRewardLogicCaller(IBossRewardLogic _bossRewardLogicObj)
    {
        BossRewardLogicObj = _bossRewardLogicObj;
    }

    public void DropRewards(REWARD_TYPE type)
    {
        BossRewardLogicObj.DropRewards(type);
    }
}
