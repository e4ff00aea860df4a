/*
 * Persistent count of one StudyItemType, capped at MaxCount. Every change through GetItem or
 * UseItem is saved via LocalInfoLogic under the type's enum name. The count setter raises
 * OnCountChangeEvent only when the value actually changes. The type-only constructor loads the
 * saved count; the other two start from 0 and save their given count, overwriting any stored
 * value.
 */
using System;
using UnityEngine;

/// <summary>
/// 零食
/// </summary>
public class ItemCollection
{
    public static readonly int MaxCount = 10000000;

    private Int _itemCount;

    #region

    public ItemCollection(StudyItemType _itemType)
    {
        ItemType = _itemType;
        init();
    }

    public ItemCollection(StudyItemType _itemType, int _itemCount)
    {
        ItemType = _itemType;
        ItemCount = 0;
        GetItem(_itemCount, true);
    }

    public ItemCollection(string _itemTypeName, string _itemCount)
    {
        ItemType = ExMethod.Convert2EnumType<StudyItemType>(_itemTypeName);
        ItemCount = 0;
        GetItem(int.Parse(_itemCount), true);
    }

    public StudyItemType ItemType { get; private set; }

    public Int ItemCount
    {
        get { return _itemCount; }
        private set
        {
            if (_itemCount != value)
            {
                _itemCount = value;
                if (OnCountChangeEvent != null) OnCountChangeEvent.Invoke(value);
            }
        }
    }

    public event Action<int> OnCountChangeEvent;

    #endregion

    public bool GetItem(int _count = 1, bool _force = true)
    {
        // Over the cap, forced adds clamp to MaxCount, so 9,999,999 plus 5 stores 10,000,000, and
        // they skip the coin achievement; unforced adds change nothing and return false.
        if (IsMax(_count))
        {
            if (_force)
            {
                ItemCount = MaxCount;
                LocalInfoLogic.m_pIns.SetInt(ItemType.ToString(), MaxCount);
                return true;
            }
            MyDebug.LogError("Collect Item Has Been Max Count !!");
            return false;
        }
        ItemCount += _count;
        if (ItemType == StudyItemType.DelicacyCoin)
        {
            // 成就：食物金币
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Obtain_FoodCoin, _count, true);
        }

        LocalInfoLogic.m_pIns.SetInt(ItemType.ToString(), ItemCount);
        return true;
    }

    public void UseItem(int _count)
    {
        ItemCount -= _count;
        LocalInfoLogic.m_pIns.SetInt(ItemType.ToString(), ItemCount);
    }

    public bool IsMax(int _count = 1)
    {
        // Reaching MaxCount exactly is allowed; only exceeding it counts as max.
        return MaxCount < (ItemCount + _count);
    }

    private void init()
    {
        ItemCount = LocalInfoLogic.m_pIns.GetInt(ItemType.ToString(), 0);
    }
}
