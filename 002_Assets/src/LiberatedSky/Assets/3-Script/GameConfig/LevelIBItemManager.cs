/*
 * Keeps the count of each in-level item in a dictionary that is mirrored to local storage under
 * keys built from the item's enum name. The constructor reads each stored count. GetItem adds up
 * to a cap of 99, UseItem removes one, and every change is written back at once. ChipType items
 * reach the same counts through a fixed mapping.
 */
using System.Collections;
using System.Collections.Generic;

public class LevelIBItemManager
{
    public IDictionary<LEVEL_IB_ITEM, Int> ItemTypeCountMap;

    public static readonly int MaxItemCount = 99;
    /// <summary>
    /// Only these three chip types are mapped; any other ChipType makes the indexer throw
    /// KeyNotFoundException.
    /// </summary>
    private static IDictionary<ChipType, LEVEL_IB_ITEM> levelItemMap = new Dictionary<ChipType, LEVEL_IB_ITEM>()
    {
        {ChipType.IBExHP, LEVEL_IB_ITEM.EX_HP},
        {ChipType.IBExCoin, LEVEL_IB_ITEM.EX_COIN},
        {ChipType.IBExScore, LEVEL_IB_ITEM.EX_SCORE}
    };

    public LevelIBItemManager() {
        init();
    }

    private void init() {
        ItemTypeCountMap = new  Dictionary<LEVEL_IB_ITEM,Int>();

        loadLocalInfo();
    }

    private void loadLocalInfo() {
        for (int i = (int)LEVEL_IB_ITEM.EX_HP; i <= (int)LEVEL_IB_ITEM.EX_SCORE; i++) {
            LEVEL_IB_ITEM levelItemType = (LEVEL_IB_ITEM)i;
            // Builds keys such as "LevelIBItem_EX_HP_Count"; GetItem and UseItem write to the same
            // keys.
            string ibiCountKeyString = "LevelIBItem_" + levelItemType.ToString() + "_Count";
            int ibiCountValue = 0;
            ibiCountValue = LocalInfoLogic.m_pIns.GetInt(ibiCountKeyString);
            if (!ItemTypeCountMap.ContainsKey(levelItemType)) {
                ItemTypeCountMap.Add(levelItemType, ibiCountValue);
            }
        }
    }

    /// <summary>
    /// 关卡道具增加
    /// </summary>
    /// <param name="_itemType"></param>
    /// <param name="_count"></param>
    /// <param name="_forceFlag"></param>
    /// <returns></returns>
    public bool GetItem(LEVEL_IB_ITEM _itemType, int _count = 1, bool _forceFlag = false) {
        //修改道具数量
        if ((ItemTypeCountMap[_itemType] + _count) > MaxItemCount) {
            // Example: holding 98 and adding 5 gives 103, which is over 99. With _forceFlag the
            // count is set to 99 and the call returns true; without it nothing changes and the
            // call returns false.
            if (_forceFlag) {
                ItemTypeCountMap[_itemType] = MaxItemCount;
                LocalInfoLogic.m_pIns.SetInt("LevelIBItem_" + _itemType.ToString() + "_Count", ItemTypeCountMap[_itemType]);
                return true;
            }
            return false;
        }
        else {
            ItemTypeCountMap[_itemType] = ItemTypeCountMap[_itemType] + _count;
        }

        //修改本地信息
        LocalInfoLogic.m_pIns.SetInt("LevelIBItem_" + _itemType.ToString() + "_Count", ItemTypeCountMap[_itemType]);
        return true;
    }

    /// <summary>
    /// 增加关卡道具的数量
    /// </summary>
    /// <param name="_itemType"></param>
    /// <param name="_count"></param>
    /// <param name="_forceFlag"></param>
    /// <returns></returns>
    public bool GetItem(ChipType _itemType, int _count = 1, bool _forceFlag = false) {
        return GetItem(levelItemMap[_itemType], _count, _forceFlag);
    }

    /// <summary>
    /// 级岛道具使用
    /// </summary>
    /// <param name="_itemType"></param>
    /// <returns></returns>
    public bool UseItem(LEVEL_IB_ITEM _itemType) {
        // An empty item is refused before the achievement is counted, so the achievement only
        // records real uses.
        if (ItemTypeCountMap[_itemType] <= 0) {
            return false;
        }

        Singleton<AchieveCollectManager>.Instance.MonitorBuyProp((int)_itemType, true);

        //重置数量
        ItemTypeCountMap[_itemType] = ItemTypeCountMap[_itemType] - 1;

        //重置本地信息
        LocalInfoLogic.m_pIns.SetInt("LevelIBItem_" + _itemType.ToString() + "_Count", ItemTypeCountMap[_itemType]);
        return true;
    }

    /// <summary>
    /// 请求剩余道具个数
    /// </summary>
    /// <param name="_itemType"></param>
    /// <returns></returns>
    public int GetItemSurplusNumber(LEVEL_IB_ITEM _itemType) {
        // A negative stored count is reported as 0.
        if (ItemTypeCountMap[_itemType] < 0) {
            return 0;
        }

        var level = (int)ItemTypeCountMap[_itemType];
        return level;
    }
}
