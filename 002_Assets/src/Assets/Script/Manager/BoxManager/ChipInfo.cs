/// <summary>
/// 游戏筹码的奖励信息
/// </summary>
public class ChipInfo
{
    public ChipType CType
    {
        get;
        protected set;
    }
    
    public int CCount
    {
        get;
        protected set;
    }

    public ChipInfo( ChipType _cType, int _cCount )
    {
        this.CType = _cType;
        this.CCount = _cCount;
    }

    /// <summary>
    /// Form used for parsed data. The type name goes through Convert2EnumType and the count through
    /// int.Parse, which throws on non-numeric text.
    /// </summary>
    public ChipInfo( string _cTypeName, string _cCount )
    {
        this.CType = ExMethod.Convert2EnumType<ChipType>(_cTypeName);
        this.CCount = int.Parse(_cCount);
    }

    public override string ToString()
    {
        // Tab-separated, in the same style as the BoxInfo and BoxUnitInfo ToString lines.
        return CType.ToString() + "\t\t" + CCount.ToString();
    }
}
