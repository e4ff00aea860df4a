/// <summary>
/// 累计登陆奖励项
/// </summary>
public class AddupAward
{
    public int Gem
    {
        get;
        protected set;
    }
    public BoxType BType
    {
        get;
        protected set;
    }
    public ChipInfo ChipObj
    {
        get;
        protected set;
    }

    /// <summary>
    /// Values are set once here; the protected setters leave later changes to this class and its
    /// subclasses.
    /// </summary>
    public AddupAward( int _gem, BoxType _boxType, ChipInfo _chipInfo )
    {
        this.Gem = _gem;
        this.BType = _boxType;
        this.ChipObj = _chipInfo;
    }
}

/// <summary>
/// 累计奖励数据结构
/// </summary>
public class AddupAwardMap
{
    public int SumDay
    {
        get;
        protected set;
    }
    /// <summary>
    /// 出整后
    /// </summary>
    public AddupAward AwardAfter
    {
        get;
        protected set;
    }

    /// <summary>
    /// 整数倍
    /// </summary>
    public AddupAward AwardBefore
    {
        get;
        protected set;
    }

    /// <summary>
    /// Arguments come in before-then-after order, the reverse of the order in which the properties
    /// are declared.
    /// </summary>
    public AddupAwardMap(int _sumDay, AddupAward _awardBefore, AddupAward _awardAfter)
    {
        SumDay = _sumDay;
        AwardBefore = _awardBefore;
        AwardAfter = _awardAfter;
    }
}
