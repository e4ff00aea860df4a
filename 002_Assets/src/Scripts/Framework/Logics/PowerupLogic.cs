/*
 * Keeps the catalogue of upgradable items and counts how many of them the player can afford to
 * upgrade right now, alongside a persisted first-gem-purchase flag. The constructor fills
 * ItemInfoMap and loads the flag from LocalInfoLogic. GetCouldUpgradeItemNumber walks the map,
 * asks WhetherCouldUpgradeItem about each key and accumulates into CouldUpgradeItemNumbers, whose
 * setter raises OnCouldUpgradeNumChangeEvent. BindCurStatisticsInfoShow hooks that recount to gold
 * and gem balance changes, so the count follows the wallet. CouldUpgradeItem is the spending path:
 * it repeats the level and cost checks, deducts the cost, and reports the new level to the
 * achievement and collect managers.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GameLogicNew;
using ItemLogic = GameLogicNew.ItemLogic;
using NewSlotGameAnalytics;

public class PowerupLogic
{
    /// <summary>
    /// Raises the first buy gem event.
    /// </summary>
    public event Action<bool> OnFirstBuyGemEvent;

    /// <summary>
    /// Backing field for IsFirstBuyGem; writes should go through the property so the value is
    /// persisted and announced.
    /// </summary>
    private bool isFirstBuyGem;
    /// <summary>
    /// Gets or sets a value indicating whether this instance is first buy gem.
    /// </summary>
    /// <value><c>true</c> if this instance is first buy gem; otherwise, <c>false</c>.</value>
    public bool IsFirstBuyGem
    {
        get { return isFirstBuyGem; }
        set
        {
            // Only a real change is saved and announced, so assigning the current value does
            // nothing and the event never fires twice in a row with the same value.
            if (isFirstBuyGem != value)
            {
                isFirstBuyGem = value;
                LocalInfoLogic.m_pIns.SetBool("FirstBuyGem", isFirstBuyGem);
                // execute event.
                if (OnFirstBuyGemEvent != null)
                    OnFirstBuyGemEvent(isFirstBuyGem);
            }
        }
    }

    /// <summary>
    /// Raises the on could upgrade num change event.
    /// </summary>
    public event Action<int> OnCouldUpgradeNumChangeEvent;

    /// <summary>
    /// Backing field for the affordable-upgrade count, rebuilt from zero on every
    /// GetCouldUpgradeItemNumber call.
    /// </summary>
    int couldUpgradeItemNumbers;
    public int CouldUpgradeItemNumbers
    {
        get
        {
            return couldUpgradeItemNumbers;
        }

        private set
        {
            // Unlike IsFirstBuyGem, this setter raises its event on every assignment, even an
            // unchanged one. With the nine items below, one recount therefore notifies listeners
            // ten times: once for the reset and once per item, including the intermediate partial
            // totals.
            couldUpgradeItemNumbers = value;
            if (OnCouldUpgradeNumChangeEvent != null)
            {
                OnCouldUpgradeNumChangeEvent(couldUpgradeItemNumbers);
            }
        }
    }
    
    private PowerupLogic()
    {
        // Seeds the field with the same default the stored lookup uses, so the property assignment
        // at the end of the constructor only saves and raises the event when the stored value is
        // false. No handler can be attached before construction finishes, so that event has no
        // listener.
        isFirstBuyGem = true;

        // Keyed by item type. The keys are exactly the items GetCouldUpgradeItemNumber counts, and
        // CouldUpgradeItem indexes this map directly, so upgrading a type missing here throws
        // KeyNotFoundException after the cost has already been paid.
        ItemInfoMap = new Dictionary<int, ItemInfo>();
        ItemInfoMap.Add(ItemLogic.ItemType.ICPMagnet, new ItemInfo(ItemLogic.ItemType.ICPMagnet, "金币磁铁", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPMagnet));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPDash, new ItemInfo(ItemLogic.ItemType.ICPDash, "火箭推进器", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPDash));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPJump, new ItemInfo(ItemLogic.ItemType.ICPJump, "跳高鞋", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPJump));
        ItemInfoMap.Add(ItemLogic.ItemType.IBPlane, new ItemInfo(ItemLogic.ItemType.IBPlane, "梦想起航", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.IBPlane));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPHealHP, new ItemInfo(ItemLogic.ItemType.ICPHealHP, "恢复糖浆", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPHealHP));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPPlane, new ItemInfo(ItemLogic.ItemType.ICPPlane, "纸飞机", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPPlane));
        ItemInfoMap.Add(ItemLogic.ItemType.IBDash, new ItemInfo(ItemLogic.ItemType.IBDash, "极限冲刺", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.IBDash));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPShield, new ItemInfo(ItemLogic.ItemType.ICPShield, "防护盾", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPShield));
        ItemInfoMap.Add(ItemLogic.ItemType.ICPLottery, new ItemInfo(ItemLogic.ItemType.ICPBoxFever, "四叶幸运草", ATLAS_TYPE.ITEM_ATLAS, ItemAtlasType.ICPLottery));

        CouldUpgradeItemNumbers = 0;

        IsFirstBuyGem = LocalInfoLogic.m_pIns.GetBool("FirstBuyGem", true);
    }

    /// <summary>
    /// 判断当前道具是否可以升级
    /// </summary>
    /// <param name="_itemType"></param>
    public bool WhetherCouldUpgradeItem(int _itemType)
    {
        // Read-only affordability check. It returns true only when the item is below max level and
        // the wallet covers every currency in its upgrade cost, and it deducts nothing, so the
        // recount can call it for every item.
        if ( ItemClassManager.m_pIns.IsMaxLevel(_itemType) )
        {
            return false;
        }

        CurrencyTypeValuePair[] currencyArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
        if (!ExMethod.IsCurrencyEnoughNoPop(GameRunningData.m_pIns.CurrencyInfoMap, currencyArr))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Pays for one upgrade. It logs and returns false at max level or when funds fall short;
    /// otherwise it deducts the cost and reports the level. The level is only read here, never
    /// written, so an item at level 3 is reported as 4 to both the achievement and collect
    /// managers.
    /// </summary>
    public bool CouldUpgradeItem(int _itemType)
    {
        if (ItemClassManager.m_pIns.IsMaxLevel(_itemType))
        {
            MyDebug.LogError(ItemLogic.ItemType.GetNameByType(_itemType) + " has been Max Level!!");
            return false;
        }

        CurrencyTypeValuePair[] currencyArr = ItemClassManager.m_pIns.GetCurrencyNeed4Upgrade(_itemType);
        if (!ExMethod.IsCurrencyEnough(GameRunningData.m_pIns.CurrencyInfoMap, currencyArr))
        {
            MyDebug.LogError("Currency Not Enough To Upgrade Item: " + ItemLogic.ItemType.GetNameByType(_itemType));
            return false;
        }

        // The cost is deducted only after both checks pass, so a refused upgrade never spends
        // anything.
        ExMethod.UseCurrency(GameRunningData.m_pIns.CurrencyInfoMap, currencyArr);

        int curItemLevel = ItemClassManager.m_pIns.GetCurLevel(_itemType);
        Singleton<AchieveCollectManager>.Instance.CheckEqualAndUpdateItem(AchieveType.Achieve_Upgrade_Prop, curItemLevel + 1);

        Singleton<CollectManager>.Instance.ItemUpgrade(ItemInfoMap[_itemType].ItemName, (ItemClassManager.m_pIns.GetCurLevel(_itemType) + 1).ToString());

        return true;
    }

    /// <summary>
    /// 获取当前可以升级的道具个数
    /// </summary>
    /// <returns>The could upgrade item number.</returns>
    public int GetCouldUpgradeItemNumber()
    {
        // Goes through the setter, so listeners first see 0 and then each running total.
        CouldUpgradeItemNumbers = 0;

        foreach (KeyValuePair<int, ItemInfo> itemInfoKV in ItemInfoMap)
        {
            // For example, if three of the nine items are affordable, the count ends at 3.
            CouldUpgradeItemNumbers += WhetherCouldUpgradeItem(itemInfoKV.Key) ? 1 : 0;
        }

        return CouldUpgradeItemNumbers;
    }

    /// <summary>
    /// 构造道具列表
    /// </summary>
    public Dictionary<int, ItemInfo> ItemInfoMap;

    /// <summary>
    /// Each call attaches another pair of anonymous handlers, and because the lambdas are not kept
    /// they cannot be removed later. Any gold or gem change then reruns the full recount. The
    /// dictionary must already contain GOLD and GEM entries, or the indexer throws.
    /// </summary>
    public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE, CurrencyTypeValuePair> _currencyInfoMap)
    {
        _currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange += (_currencyValue) => { GetCouldUpgradeItemNumber(); };
        _currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange += (_currencyValue) => { GetCouldUpgradeItemNumber(); };
    }
}

/// <summary>
/// 道具卡信息
/// </summary>
public struct ItemInfo
{
    /// <summary>
    /// ItemInfo is a value type, so an entry read from ItemInfoMap is a copy, and changing it does
    /// not alter the stored entry.
    /// </summary>
    public int CurItemType;
    public string ItemName;
    public ATLAS_TYPE AtlasType;
    public string SpriteName;

    public ItemInfo(int _type, string _itemName, ATLAS_TYPE _atlasType, string _spriteName)
    {
        CurItemType = _type;
        ItemName = _itemName;
        AtlasType = _atlasType;
        SpriteName = _spriteName;
    }
}
