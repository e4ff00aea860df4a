/// <summary>
/// Three reward kinds numbered by position: hit 0, small 1, death 2.
/// </summary>
public enum REWARD_TYPE
{
    HitReward = 0,
    SmallReward = 1,
    DeathReward = 2,
}
