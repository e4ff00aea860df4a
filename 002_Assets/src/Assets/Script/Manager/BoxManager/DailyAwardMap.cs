/// <summary>
/// 每日登陆奖励数据结构
/// </summary>
public class DailyAwardMap
{
    public int IndexDay
    {
        get;
        protected set;
    }
    public ChipInfo AwardBefore
    {
        get;
        protected set;
    }
    public ChipInfo AwardAfter
    {
        get;
        protected set;
    }

    /// <summary>
    /// Set once here, with protected setters. Arguments come before-then-after, unlike the property
    /// order.
    /// </summary>
    public DailyAwardMap( int _indexDay, ChipInfo _awardBefore, ChipInfo _awardAfter)
    {
        IndexDay = _indexDay;
        AwardBefore = _awardBefore;
        AwardAfter = _awardAfter;
    }
}
