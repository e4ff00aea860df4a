/*
 * Answers item questions by combining the configured levels in ItemConfig with the current levels
 * and counts in ItemRunning. Costs, effect value, name and description come from the config entry
 * at the current level. Getting, using and upgrading items go straight to ItemRunning.
 */
using GameLogicNew.ItemLogic;

// 道具总管：配置（XML/Items，ItemConfig）与运行数据（等级、数量，ItemRunning）的统一入口
public class ItemClassManager
{
	public static ItemClassManager m_pIns = new ItemClassManager();

	public ItemConfig ItemConfigObj
	{
		get { return Singleton<ItemConfig>.Instance; }
	}

	public ItemRunning ItemRunningObj
	{
		get { return Singleton<ItemRunning>.Instance; }
	}

	public int GetCurLevel(int _itemType)
	{
		return ItemRunningObj.ItemTypeLevelMap[_itemType];
	}

	public bool IsMaxLevel(int _itemType)
	{
		// Max level means there is no config entry for the next level, e.g. level 3 when levels 1
		// to 3 are configured.
		return !ItemConfigObj.ItemConfigMap[_itemType].ContainsKey(GetCurLevel(_itemType) + 1);
	}

	// 升到下一级的花费
	public CurrencyTypeValuePair[] GetCurrencyNeed4Upgrade(int _itemType)
	{
		return curLevelInfo(_itemType).UpgradeCurrency;
	}

	public CurrencyTypeValuePair[] GetCurrencyNeed4Purchase(int _itemType, int _itemNum = 1)
	{
		// Requires the current level's info to be an ItemInfoAdvance; otherwise the cast throws.
		return CurrencyTypeValuePair.GetCurrencyNeed4Purchase(((ItemInfoAdvance)curLevelInfo(_itemType)).PurchasePrice, _itemNum);
	}

	public float GetItemEffectValue(int _itemType)
	{
		return curLevelInfo(_itemType).EffectValue;
	}

	public string GetItemName(int _itemType)
	{
		return ItemConfigObj.ItemWordConfigMap[_itemType].Name;
	}

	public string GetItemDesc(int _itemType)
	{
		return ItemConfigObj.ItemWordConfigMap[_itemType].Desc;
	}

	public bool GetItem(int _itemType, int _count = 1, bool _forceFlag = false)
	{
		return ItemRunningObj.GetItem(_itemType, _count, _forceFlag);
	}

	public int GetItemSurplusNumber(int _itemType)
	{
		return ItemRunningObj.GetItemSurplusNumber(_itemType);
	}

	public void UpgradeItem(int _itemType)
	{
		ItemRunningObj.UpgradeItem(_itemType);
	}

	public bool UseItem(int _itemType)
	{
		return ItemRunningObj.UseItem(_itemType);
	}

	private ItemInfoBase curLevelInfo(int _itemType)
	{
		// Throws when the type or its current level is missing from the config map.
		return ItemConfigObj.ItemConfigMap[_itemType][GetCurLevel(_itemType)];
	}
}
