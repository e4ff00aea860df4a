/*
 * Keeps two views of collected items. One is a persistent ItemCollection for every StudyItemType,
 * loaded from local storage when the manager is constructed. The other is a running map of counts
 * gathered during the current run. CollectItem only adds to the running map and drives
 * achievements and PK score. SumbitAndSave2Local merges the running counts into the persistent
 * ones and then clears them. Unlock checks, IsEnough, UseItem and GetItem all work on the
 * persistent collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 零食收集管理器
/// </summary>
public class ItemCollectionManager
{
    #region

    public IDictionary<StudyItemType, ItemCollection> PersistantCollectionMap { get; private set; }

    public IDictionary<StudyItemType, Int> RunningCollectionMap { get; private set; }

    private void init()
    {
        PersistantCollectionMap = new Dictionary<StudyItemType, ItemCollection>();
        RunningCollectionMap = new Dictionary<StudyItemType, Int>();

        var names = Enum.GetNames(typeof (StudyItemType));
        for (var i = 0; i < names.Length; i++)
        {
            var ct = ExMethod.Convert2EnumType<StudyItemType>(names[i]);
            PersistantCollectionMap.Add(ct, new ItemCollection(ct));
        }
    }

    #endregion

    public ItemCollectionManager()
    {
        init();
    }

    /// <summary>
    /// 收集
    /// </summary>
    public void CollectItem(StudyItemType _itemType, int _count)
    {
        if (RunningCollectionMap.ContainsKey(_itemType))
        {
            RunningCollectionMap[_itemType] += _count;
        }
        else
        {
            RunningCollectionMap.Add(_itemType, _count);
        }

        // This depends on enum declaration order: every type declared between APPLE_GOLDEN and
        // WATERMELON_HALF, inclusive, counts as a fruit.
        if (_itemType >= StudyItemType.APPLE_GOLDEN && _itemType <= StudyItemType.WATERMELON_HALF)
        {
            // 成就：收集任意水果（种类不重复）
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Collect_Number);
        }

        if (Singleton<GameModeControl>.Instance.IsInPKMode())
        {
            // The score is recomputed from the running map of GameRunningData's CollectionManager,
            // which reflects this call only when that is this instance.
            if (PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.GROPE)
            {
                MainPanelLogic.m_pIns.UpdatePlayerScore(StudyItemTool.GetCollectedFruitNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap));
            }
            else if (PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.COUNTTING)
            {
                MainPanelLogic.m_pIns.UpdatePlayerScore(StudyItemTool.GetCollectedNumerNum(GameRunningData.m_pIns.CollectionManager.RunningCollectionMap));
            }
        }
    }

    /// <summary>
    /// 结算运行中的，并保存到本地
    /// </summary>
    public void SumbitAndSave2Local()
    {
        foreach (var pair in RunningCollectionMap)
        {
            // Each merge saves that type locally and clamps at MaxCount; types absent from the
            // persistent map get a new collection, whose constructor overwrites any stored count.
            if (PersistantCollectionMap.ContainsKey(pair.Key))
            {
                PersistantCollectionMap[pair.Key].GetItem(pair.Value, true);
            }
            else
            {
                PersistantCollectionMap.Add(pair.Key, new ItemCollection(pair.Key, pair.Value));
            }
        }
        // Clearing keeps a second submit from adding the same counts again.
        RunningCollectionMap.Clear();
    }

    /// <summary>
    /// 检验是否能解锁
    /// </summary>
    public bool CanUnLockHeroByChips(KeyValuePair<StudyItemType, int> _condition)
    {
        return CanUnLockHeroByChips(_condition.Key, _condition.Value);
    }

    public bool CanUnLockHeroByChips(StudyItemType _type, int _count)
    {
        // Types without a collection return false.
        return PersistantCollectionMap.ContainsKey(_type) && PersistantCollectionMap[_type].ItemCount >= _count;
    }

    /// <summary>
    /// 使用
    /// </summary>
    public void UseItem(StudyItemType _type, int _count)
    {
        // Indexes directly, so a type with no collection throws KeyNotFoundException, unlike the
        // checks.
        PersistantCollectionMap[_type].UseItem(_count);
    }

    public void UseItem(UnlockChipInfo _chipInfo)
    {
        UseItem(_chipInfo.CType, _chipInfo.CCount);
    }

    /// <summary>
    /// 获得
    /// </summary>
    public void GetItem(StudyItemType _type, int _count)
    {
        if (PersistantCollectionMap.ContainsKey(_type))
        {
            PersistantCollectionMap[_type].GetItem(_count, true);
        }
        else
        {
            PersistantCollectionMap.Add(_type, new ItemCollection(_type, _count));
        }
    }

    /// <summary>
    /// 是否足够
    /// </summary>
    /// <param name="_itemType"></param>
    /// <param name="_condition"></param>
    /// <returns></returns>
    public bool IsEnough(StudyItemType _itemType, int _condition)
    {
        // Same test as CanUnLockHeroByChips(type, count).
        return PersistantCollectionMap.ContainsKey(_itemType) ? (PersistantCollectionMap[_itemType].ItemCount >= _condition) : false;
    }
}
