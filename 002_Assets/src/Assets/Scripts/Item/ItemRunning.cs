/*
 * Holds the player's persistent item inventory: a level for every item type and an owned count for
 * purchasable and bring-in types. On construction it enumerates ItemType's public fields by
 * reflection and reads saved values from LocalInfoLogic under "<FieldName>Level" and
 * "<FieldName>Count". Upgrade, use and gain change the in-memory maps and write the new value back
 * under the same key. They also notify the achievement manager where relevant. String overloads
 * map a name to its type and delegate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

public class ItemRunning
{
    /// <summary>
    /// Upper bound for any owned count, enforced by GetItem.
    /// </summary>
    public static readonly int MaxItemCount = 99;

    public IDictionary<int, Int> ItemTypeLevelMap;//道具等级Map
    public IDictionary<int, Int> ItemTypeCountMap;//道具拥有数量Map
	public ItemRunning()
	{
        // The maps are filled from saved data as soon as the object exists.
        init();
	}

    /// <summary>
    /// 初始化数据
    /// </summary>
    private void init()
    {
        ItemTypeLevelMap = new Dictionary<int, Int>();
        ItemTypeCountMap = new Dictionary<int, Int>();

        loadLocalInfo();
    }

    /// <summary>
    /// 加载缓存数据
    /// </summary>
    private void loadLocalInfo()
    {
        //读取缓存等级数据
        Type A_Type = typeof(GameLogicNew.ItemLogic.ItemType);
        // GetFields returns public fields, and each value is cast to int, so every public field of
        // ItemType must hold an int.
        FieldInfo[] A_FieldInfo_Array = A_Type.GetFields();
        GameLogicNew.ItemLogic.ItemType A_ItemAnyType = new GameLogicNew.ItemLogic.ItemType();
        FieldInfo b_FieldInfo = null;
        for (int i = 0; i < A_FieldInfo_Array.Length; i++)
        {
            b_FieldInfo = A_FieldInfo_Array[i];
            string b_ItemTypeLevelStr = b_FieldInfo.Name + "Level";
            int tType = (int)b_FieldInfo.GetValue(A_ItemAnyType);
            // Types with no saved level start at level 1. When two fields share a value, the first
            // field's entry wins.
            int tLevel = LocalInfoLogic.m_pIns.GetInt(b_ItemTypeLevelStr, 1);
            if (!ItemTypeLevelMap.ContainsKey(tType))
            {
                ItemTypeLevelMap.Add(tType, tLevel);
            }

            //读取缓存道具数量
            if (b_FieldInfo.Name.StartsWith("IB") || b_FieldInfo.Name.StartsWith("IP"))
            {
                string b_ItemTypeCountStr = b_FieldInfo.Name + "Count";
                int tCount = LocalInfoLogic.m_pIns.GetInt(b_ItemTypeCountStr, 0);
                if (!ItemTypeCountMap.ContainsKey(tType))
                {
                    ItemTypeCountMap.Add(tType, tCount);
                }
            }
        }
    }

    /// <summary>
    /// 道具升级
    /// </summary>
    /// <param name="_itemType">道具类别</param>
    public void UpgradeItem(int _itemType)
    {
        // No level cap is applied here. The save key is rebuilt from GetNameByType, so it must
        // match the field name used at load.
        ItemTypeLevelMap[_itemType]++;

        LocalInfoLogic.m_pIns.SetInt(GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType) + "Level", ItemTypeLevelMap[_itemType]);
        Singleton<AchieveCollectManager>.Instance.MonitorUpgradeProp(_itemType);
    }

    /// <summary>
    /// 道具升级
    /// </summary>
    /// <param name="_itemTypeName">道具名字</param>
    public void UpgradeItem(string _itemTypeName)
    {
        int tType = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
        ItemTypeLevelMap[tType]++;

        LocalInfoLogic.m_pIns.SetInt(GameLogicNew.ItemLogic.ItemType.GetNameByType(tType) + "Level", ItemTypeLevelMap[tType]);
        Singleton<AchieveCollectManager>.Instance.MonitorUpgradeProp(tType);
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    /// <param name="_itemType">道具类别</param>
    public bool UseItem(int _itemType)
    {
        // A count of zero or less refuses the use and changes nothing.
        if (ItemTypeCountMap[_itemType] <= 0)
        {
            return false;
        }

        // The achievement manager is notified before the decrement and the save.
        Singleton<AchieveCollectManager>.Instance.MonitorBuyProp(_itemType, true);
        ItemTypeCountMap[_itemType]--;
        LocalInfoLogic.m_pIns.SetInt(GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType) + "Count", ItemTypeCountMap[_itemType]);

        return true;
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    /// <param name="_itemTypeName">道具名字</param>
    public bool UseItem(string _itemTypeName)
    {
        int tType = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
        return UseItem(tType);
    }

    /// <summary>
    /// 道具获得
    /// </summary>
    /// <param name="_itemType">道具类别</param>
    /// <param name="_count">道具数量</param>
    public bool GetItem(int _itemType, int _count = 1, bool _forceFlag = false)
    {
        // Going over the cap either clamps or refuses. For example, holding 95 and gaining 10
        // gives 105 > 99, so a forced call stores 99 and returns true, while an unforced call
        // leaves 95 and returns false.
        if (ItemTypeCountMap[_itemType] + _count > MaxItemCount)
        {
            if (_forceFlag)
            {
                ItemTypeCountMap[_itemType] = MaxItemCount;
                LocalInfoLogic.m_pIns.SetInt(GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType) + "Count", ItemTypeCountMap[_itemType]);
                return true;
            }
            return false;
        }

        ItemTypeCountMap[_itemType] += _count;
        LocalInfoLogic.m_pIns.SetInt(GameLogicNew.ItemLogic.ItemType.GetNameByType(_itemType) + "Count", ItemTypeCountMap[_itemType]);

        return true;
    }

    /// <summary>
    /// 道具获得
    /// </summary>
    /// <param name="_itemTypeName">道具名字</param>
    /// <param name="_count">道具数量</param>
    public bool GetItem(string _itemTypeName, int _count = 1, bool _forceFlag = false)
    {
        int tType = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
        return GetItem(tType, _count, _forceFlag);
    }

    /// <summary>
    /// 获取物品持有量
    /// </summary>
    /// <param name="_itemType"></param>
    /// <returns></returns>
    public int GetItemSurplusNumber(int _itemType)
    {
        // A negative stored count is logged and reported as 0, but the stored value is left
        // unchanged.
        if (ItemTypeCountMap[_itemType] < 0)
        {
            UnityEngine.Debug.LogError("Item Surplus Number Wrong !!!!");
            return 0;
        }
        return ItemTypeCountMap[_itemType];
    }

    /// <summary>
    /// 获取物品持有量
    /// </summary>
    /// <param name="_itemTypeName"></param>
    /// <returns></returns>
    public int GetItemSurplusNumber(string _itemTypeName)
    {
        int tType = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
        return GetItemSurplusNumber(tType);
    }
}
