/*
 * Holds one row of the lantern gift table. Init fills it from a comma-separated line, and ToString
 * writes it back out as tab-separated text. Init reads twelve columns by position: index, cloth
 * flag, name, three gift type-and-count pairs, buy-once flag, lantern count and icon name.
 * LanternShopInfo loads these rows through CSVTools.LoadAndAnalyse and then looks them up by Index
 * or by the first gift type.
 */
using System;

/// <summary>
/// 灯笼礼包数据类
/// </summary>
public class LanternShop : IClassInit<LanternShop>
{
	private int _index;
	private bool _isCloth;
	private string _giftName;
	/// <summary>
	/// Gift slots are read as pairs, so each ChipType here goes with the ContentNum field of the
	/// same number. LanternShopInfo.GetGiftMap skips any slot whose type is ChipType.None.
	/// </summary>
	private ChipType _giftContent1;
	private int _contentNum1;
	private ChipType _giftContent2;
	private int _contentNum2;
	private ChipType _giftContent3;
	private int _contentNum3;
	private bool _buyOnce;
	private int _lanternNum;
	private string _iconName;
	
	public int Index{
		get{
			return _index;
		}
		set{
			_index = value;
		}
	}
	public bool IsCloth{
		get{
			return _isCloth;
		}
		set{
			_isCloth = value;
		}
	}
	public string GiftName{
		get{
			return _giftName;
		}
		set{
			_giftName = value;
		}
	}
	public ChipType GiftContent1{
		get{
			return _giftContent1;
		}
		set{
			_giftContent1 = value;
		}
	}
	public int ContentNum1{
		get{
			return _contentNum1;
		}
		set{
			_contentNum1 = value;
		}
	}
	public ChipType GiftContent2{
		get{
			return _giftContent2;
		}
		set{
			_giftContent2 = value;
		}
	}
	public int ContentNum2{
		get{
			return _contentNum2;
		}
		set{
			_contentNum2 = value;
		}
	}
	public ChipType GiftContent3{
		get{
			return _giftContent3;
		}
		set{
			_giftContent3 = value;
		}
	}
	public int ContentNum3{
		get{
			return _contentNum3;
		}
		set{
			_contentNum3 = value;
		}
	}
	public bool BuyOnce{
		get{
			return _buyOnce;
		}
		set{
			_buyOnce = value;
		}
	}
	public int LanternNum{
		get{
			return _lanternNum;
		}
		set{
			_lanternNum = value;
		}
	}
	public string IconName{
		get{
			return _iconName;
		}
		set{
			_iconName = value;
		}
	}
	
	public LanternShop Init (string _param)
	{
		// Split has no quoting, so a comma inside the gift name or icon name shifts every later
		// column. A row with fewer than twelve fields throws IndexOutOfRangeException at the first
		// missing index.
		string[] param = _param.Split(new char[]{','});
		
		// An empty numeric, flag or enum cell leaves the field at its current value, which on a
		// new instance is the type's default. int.Parse and bool.Parse throw FormatException on
		// any other text they can't parse.
		if(!string.IsNullOrEmpty(param[0]))
		{
			_index = int.Parse(param[0]);
		}
		if(!string.IsNullOrEmpty(param[1]))
		{
			_isCloth = bool.Parse(param[1]);
		}
		// Text columns are copied as-is, so an empty cell becomes an empty string, never null.
		_giftName = param[2];
		if(!string.IsNullOrEmpty(param[3]))
		{
			_giftContent1 = ExMethod.Convert2EnumType<ChipType>(param[3]);
		}
		if(!string.IsNullOrEmpty(param[4]))
		{
			_contentNum1 = int.Parse(param[4]);
		}
		if(!string.IsNullOrEmpty(param[5]))
		{
			_giftContent2 = ExMethod.Convert2EnumType<ChipType>(param[5]);
		}
		if(!string.IsNullOrEmpty(param[6]))
		{
			_contentNum2 = int.Parse(param[6]);
		}
		if(!string.IsNullOrEmpty(param[7]))
		{
			_giftContent3 = ExMethod.Convert2EnumType<ChipType>(param[7]);
		}
		if(!string.IsNullOrEmpty(param[8]))
		{
			_contentNum3 = int.Parse(param[8]);
		}
		if(!string.IsNullOrEmpty(param[9]))
		{
			_buyOnce = bool.Parse(param[9]);
		}
		if(!string.IsNullOrEmpty(param[10]))
		{
			_lanternNum = int.Parse(param[10]);
		}
		_iconName = param[11];
		return this;
	}

	public override string ToString ()
	{
		// Values are joined with tab characters in the same order Init reads them. Enums print by
		// name and bools as True or False.
		return Index + "	" + IsCloth + "	" + GiftName + "	" + GiftContent1 + "	" + ContentNum1 + "	" + GiftContent2 + "	" + ContentNum2 + "	" + GiftContent3 + "	" + ContentNum3 + "	" + BuyOnce + "	" + LanternNum + "	" + IconName;
	}
}
