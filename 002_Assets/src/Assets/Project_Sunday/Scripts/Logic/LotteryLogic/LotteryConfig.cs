/*
 * Parses the lottery XML resource once, at construction, into three tables: upgrade costs per
 * level, effect values per item and level, and cumulative draw probabilities per level. DoLottery
 * walks one level's cumulative table to turn a roll into an item type. CurrencyNeed4Lottery and
 * LotteryItem hold the parsed rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;

/// <summary>
/// 抽奖配置类
/// </summary>
public class LotteryConfig
{
	public LotteryConfig()
	{
		loadXmlInfo();
	}

	public int MaxCount { get; private set; }

	/// <summary>
	/// 等级及对应的升级消耗
	/// 等级为键，消耗类型-值对数组为值
	/// </summary>
	public IDictionary<int, CurrencyNeed4Lottery> LevelInfoMap{ get; private set; }

	/// <summary>
	/// 道具类型及对应的配置信息
	/// </summary>
	public IDictionary<LotteryItemType, LotteryItem> LIConfigMap{ get; private set; }

	/// <summary>
	/// 每个等级对应的抽奖概率
	/// 等级为键，道具类型-概率为值
	/// </summary>
	public IDictionary<int, IDictionary<LotteryItemType, float>> LotteryLevelProMap{ get; private set; }

	public int MaxLevel{ get; private set; }

	#region XML内容解析

	private void loadXmlInfo()
	{
		TextAsset textAsset = Resources.Load("XML/LotteryConfig") as TextAsset;
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(textAsset.text);

		XmlElement root = doc.SelectSingleNode("Lottery") as XmlElement;
		// If the MaxCount attribute is missing, the cap on stored draws falls back to 99.
		MaxCount = int.Parse(root.GetAttributeValue("MaxCount", "99"));

		//1、解析等级及对应的升级消耗
		IDictionary<int, CurrencyNeed4Lottery> levelInfoMap = new Dictionary<int, CurrencyNeed4Lottery>();
		XmlNode ln = doc.SelectSingleNode("Lottery/CurrencyInfo");
		XmlNodeList lnds = ln.SelectNodes("IU");
		XmlElement lid = null;
		for(int i = 0; i < lnds.Count; i++)
		{
			lid = lnds[i] as XmlElement;
			
			// LV has no usable default, so a missing LV makes int.Parse throw; PP and SP fall back
			// to the given currency strings and CD falls back to 0.
			CurrencyNeed4Lottery cn4L = new CurrencyNeed4Lottery(int.Parse(lid.GetAttributeValue("LV", string.Empty))
			                                                     , lid.GetAttributeValue("UC", string.Empty).Conver2CurrencyTypeValuePairArr()
			                                                     , lid.GetAttributeValue("PP", "GOLD:1000;GEM:20;").Conver2CurrencyTypeValuePairArr()
			                                                     , lid.GetAttributeValue("SP", "GOLD:1000;GEM:20;").Conver2CurrencyTypeValuePairArr()
			                                                     , float.Parse(lid.GetAttributeValue("CD", "0"), CultureInfo.InvariantCulture));
			// A repeated LV value throws here.
			levelInfoMap.Add(cn4L.Level, cn4L);
		}
		// MaxLevel counts the IU entries; it does not read the largest LV value.
		MaxLevel = levelInfoMap.Count;

		//2、解析道具配置信息
		IDictionary<LotteryItemType, LotteryItem> liConfigMap = new Dictionary<LotteryItemType, LotteryItem>();
		XmlNodeList liNds = doc.SelectNodes("Lottery/LotteryItems/Item");
		XmlElement li = null;
		for(int i = 0; i < liNds.Count; i++)
		{
			li = liNds[i] as XmlElement;

			LotteryItem lItem = new LotteryItem(li.GetAttributeValue("IT", string.Empty)
			                                    , li.GetAttributeValue("Name", string.Empty)
			                                    , li.GetAttributeValue("Desc", string.Empty));
			IDictionary<int, float> itemEvMap = new Dictionary<int, float>();
			XmlNodeList iuNds = liNds[i].SelectNodes("IU");
			XmlElement iu = null;
			for(int j = 0; j < iuNds.Count; j++)
			{
				iu = iuNds[j] as XmlElement;

				itemEvMap.Add(int.Parse(iu.GetAttributeValue("LV", string.Empty))
				              , float.Parse(iu.GetAttributeValue("EV", string.Empty), CultureInfo.InvariantCulture));
			}
			lItem.SetMap(itemEvMap);
			// Two items with the same IT value throw here.
			liConfigMap.Add(lItem.LIType, lItem);
		}

		//3、解析每个等级对应的抽奖概率
		IDictionary<int, IDictionary<LotteryItemType, float>> levelProMap = new Dictionary<int, IDictionary<LotteryItemType, float>>();
		XmlNodeList proNds = doc.SelectNodes("Lottery/LotteryPro/ItemPro");
		for(int i = 0; i < proNds.Count; i++)
		{
			li = proNds[i] as XmlElement;

			IDictionary<LotteryItemType, float> liPro = new Dictionary<LotteryItemType, float>();
			XmlNodeList itemProNds = proNds[i].SelectNodes("Item");
			// Each stored value is the running total up to and including that item. For example,
			// Pro values 30, 50 and 20 are stored as 30, 80 and 100.
			float totalPro = 0;
			for(int j = 0; j < itemProNds.Count; j++)
			{
				lid = itemProNds[j] as XmlElement;

				totalPro += float.Parse(lid.GetAttributeValue("Pro", string.Empty), CultureInfo.InvariantCulture);
				liPro.Add((lid.GetAttributeValue("IT", string.Empty)).Convert2EnumType<LotteryItemType>(), totalPro);
			}

			string[] levels = li.GetAttributeValue("LV", string.Empty).Split('|');
			for(int j = 0; j < levels.Length; j++)
			{
				// A list such as LV="1|2|3" maps all three levels to the same dictionary instance;
				// a level that appears in two ItemPro entries throws.
				levelProMap.Add(int.Parse(levels[j]), liPro);
			}
		}

		LevelInfoMap = levelInfoMap;
		LIConfigMap = liConfigMap;
		LotteryLevelProMap = levelProMap;	

		// Unloading is safe here because only the parsed maps are kept.
		Resources.UnloadAsset(textAsset);
	}

	#endregion

	public LotteryItemType DoLottery(int _curLevel, float _pro)
	{
		// Throws if no ItemPro entry lists this level.
		IDictionary<LotteryItemType, float> liMap = LotteryLevelProMap[_curLevel];
		// This relies on the map enumerating in the order the items were added, which keeps the
		// cumulative totals ascending.
		foreach(var li in liMap)
		{
			if(_pro <= li.Value)
			{
				return li.Key;
			}
		}
		// A roll above the last total gives None. For example, if the totals reach 90, a roll of
		// 95 matches no item.
		return LotteryItemType.None;
	}
}

/// <summary>
/// 抽奖升级需求
/// </summary>
public class CurrencyNeed4Lottery : CurrencyNeed
{
	/// <summary>
	/// Read from the CD attribute of the level entry; 0 when the attribute is absent.
	/// </summary>
	public float CD;

	public CurrencyNeed4Lottery(int _level, CurrencyTypeValuePair[] _ucArr, CurrencyTypeValuePair[] _ppArr, CurrencyTypeValuePair[] _spArr, float _cd)
		: base(_level, _ucArr, _ppArr, _spArr)
	{
		CD = _cd;
	}

	public CurrencyNeed4Lottery(CurrencyNeed _cn, float _cd)
		: base(_cn)
	{
		CD = _cd;
	}
}

/// <summary>
/// 道具信息
/// </summary>
public class LotteryItem
{
	public LotteryItem(LotteryItemType _liType, string _name, string _desc)
	{
		LIType = _liType;
		Name = _name;
		Desc = _desc;
	}

	public LotteryItem(string _liTypeName, string _name, string _desc)
	{
		LIType = _liTypeName.Convert2EnumType<LotteryItemType>();
		Name = _name;
		Desc = _desc;
	}

	public LotteryItemType LIType{ get; private set; }
	public string Name{ get; private set; }
	public string Desc{ get; private set; }

	/// <summary>
	/// 各个等级对应的道具附加效果
	/// 等级为键，附加效果为值
	/// </summary>
	public IDictionary<int, float> LevelEVMap;

	public void SetMap(IDictionary<int, float> _map)
	{
		LevelEVMap = _map;
	}

	public string GetDetailDesc(int _level)
	{
		// Replaces every "X" in Desc with this level's effect value, or with 1 if the level has no
		// entry. Throws if SetMap was never called.
		return Desc.Replace("X", LevelEVMap.GetValueByKey(_level, 1f).ToString());
	}
}
