/*
 * Holds one item for the level editing tool, tagged by a LEVEL_IB_ITEM value. Init fills it from
 * five comma-separated columns: item type, name, description, price and value. ToString writes
 * them back tab-separated in that order.
 */
using System;

/// <summary>
/// 关卡地编工具道具信息配置
/// </summary>
public class LevelIBItemConfig : IClassInit<LevelIBItemConfig>
{
	private LEVEL_IB_ITEM _levelItemType;
	private string _itemName;
	private string _itemdesc;
	private int _itemPrice;
	private int _itemValue;

	public LEVEL_IB_ITEM LevelItemType
	{
		get
		{
			return _levelItemType;
		}
		set
		{
			_levelItemType = value;
		}
	}
	public string ItemName
	{
		get
		{
			return _itemName;
		}
		set
		{
			_itemName = value;
		}
	}
	public string Itemdesc
	{
		get
		{
			return _itemdesc;
		}
		set
		{
			_itemdesc = value;
		}
	}
	public int ItemPrice
	{
		get
		{
			return _itemPrice;
		}
		set
		{
			_itemPrice = value;
		}
	}
	public int ItemValue
	{
		get
		{
			return _itemValue;
		}
		set
		{
			_itemValue = value;
		}
	}

	public LevelIBItemConfig Init(string _param)
	{
		// A row with fewer than five fields throws IndexOutOfRangeException. Blank type, price or
		// value cells keep the current field value, and non-numeric price or value text throws
		// FormatException.
		string[] param = _param.Split(new char[]{','});
	        if (!string.IsNullOrEmpty(param[0]))
        	{
			_levelItemType = ExMethod.Convert2EnumType<LEVEL_IB_ITEM>(param[0]);
		}
			_itemName = param[1];
			_itemdesc = param[2];
	        if (!string.IsNullOrEmpty(param[3]))
        	{
			_itemPrice = int.Parse(param[3]);
       		}
	        if (!string.IsNullOrEmpty(param[4]))
        	{
			_itemValue = int.Parse(param[4]);
       		}
		return this;
	}

	public override string ToString()
	{
		return LevelItemType + @"	" +ItemName + @"	" +Itemdesc + @"	" +ItemPrice + @"	" +ItemValue;
		}
	}
