/*
 * Describes one VIP tier, parsed from a nine-column comma record: level, name, coin and gem rates,
 * free PK and revive counts, a prop time rate, an unlock-box count and a cloth value. Init fills
 * the fields by position, skips empty columns, reads the rates with the invariant culture and
 * returns the instance. Two read-only properties turn stored rates into display values by
 * subtracting one.
 */
using System.Globalization;
public class Vip : IClassInit<Vip>
{

    private int _curVipLevel;
    public int CurVipLevel
    {
        get
        {
            return _curVipLevel;
        }
        set
        {
            _curVipLevel = value;
        }
    }
    private string _vipName;
    public string VipName
    {
        get
        {
            return _vipName;
        }
        set
        {
            _vipName = value;
        }
    }
    private float _uPCoinRate;
    public float UPCoinRate
    {
        get
        {
            return _uPCoinRate;
        }
        set
        {
            _uPCoinRate = value;
        }
    }
    private float _uPGemRate;
    public float UPGemRate
    {
        get
        {
            return _uPGemRate;
        }
        set
        {
            _uPGemRate = value;
        }
    }
    private int _pKFreeCount;
    public int PKFreeCount
    {
        get
        {
            return _pKFreeCount;
        }
        set
        {
            _pKFreeCount = value;
        }
    }
    private int _reviveFreeCount;
    public int ReviveFreeCount
    {
        get
        {
            return _reviveFreeCount;
        }
        set
        {
            _reviveFreeCount = value;
        }
    }
    private float _propExTimeLongRate;
    public float PropExTimeLongRate
    {
        get
        {
            return _propExTimeLongRate;
        }
        set
        {
            _propExTimeLongRate = value;
        }
    }
	private int _unlockBoxNum;
	public int UnlockBoxNum{
		get{
			return _unlockBoxNum;
		}
		set{
			_unlockBoxNum = value;
		}
	}
    private int _clothDeltaPro;
    public int ClothDeltaPro
    {
        get
        {
            return _clothDeltaPro;
        }
        set
        {
            _clothDeltaPro = value;
        }
    }

    /// <summary>
    /// Needs at least nine columns. A shorter record throws IndexOutOfRangeException after the
    /// earlier fields are set, and an integer column holding something like "3.0" throws
    /// FormatException.
    /// </summary>
    public Vip Init(string _param)
    {
        var strSplit = _param.Split(',');
        if (!string.IsNullOrEmpty(strSplit[0]))
        {
            _curVipLevel = int.Parse(strSplit[0]);
        }
        // The name is copied even when empty, so it becomes "" instead of keeping an earlier
        // value; Init never leaves a null here.
        _vipName = strSplit[1];
        if (!string.IsNullOrEmpty(strSplit[2]))
        {
            // The invariant culture reads "1.2" as 1.2 on any locale. A "1,2" would already have
            // been split into two columns by the comma split.
            _uPCoinRate = float.Parse(strSplit[2], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[3]))
        {
            _uPGemRate = float.Parse(strSplit[3], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[4]))
        {
            _pKFreeCount = int.Parse(strSplit[4]);
        }
        if (!string.IsNullOrEmpty(strSplit[5]))
        {
            _reviveFreeCount = int.Parse(strSplit[5]);
        }
        if (!string.IsNullOrEmpty(strSplit[6]))
        {
            _propExTimeLongRate = float.Parse(strSplit[6], CultureInfo.InvariantCulture);
        }
        if (!string.IsNullOrEmpty(strSplit[7]))
        {
            _unlockBoxNum = int.Parse(strSplit[7]);
        }
        if (!string.IsNullOrEmpty(strSplit[8]))
        {
            _clothDeltaPro = int.Parse(strSplit[8]);
        }
        return this;
    }


	public override string ToString ()
	{
		return CurVipLevel + "\t" + VipName + "\t" + UPCoinRate + "\t" + UPGemRate + "\t" + PKFreeCount + "\t" + ReviveFreeCount + "\t" + PropExTimeLongRate + "\t" + UnlockBoxNum + "\t" + ClothDeltaPro;
	}

    /// <summary>
    /// Stored rate minus one: a coin rate of 1.5 shows as 0.5, a rate of 1 shows as 0, and a rate
    /// below 1 gives a negative value.
    /// </summary>
    public float UPCoinRate4Show
    {
        get
        {
            return UPCoinRate - 1;
        }
    }

    /// <summary>
    /// Same shift for the prop time rate, so 2 shows as 1. Float subtraction can leave tiny
    /// rounding remainders for values like 1.2.
    /// </summary>
    public float PropExTimeLongRate4Show
    {
        get
        {
            return PropExTimeLongRate - 1;
        }
    }
}
