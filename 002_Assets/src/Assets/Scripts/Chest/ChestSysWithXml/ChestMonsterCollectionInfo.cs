/*
 * Tallies counts per StudyItemType. CollectionItem adds to any earlier count, starting from 0, so
 * calls with 3 and 2 leave 5; Reset empties the map.
 */
using System.Collections.Generic;

// 宝箱怪一次出场中收集到的物品及数量
public class ChestMonsterCollectionInfo
{
    public IDictionary<StudyItemType, int> CollectionMap { get; private set; }

    public ChestMonsterCollectionInfo()
    {
        CollectionMap = new Dictionary<StudyItemType, int>();
    }

    public void CollectionItem(StudyItemType _itemType, int _count)
    {
        int _cur;
        CollectionMap.TryGetValue(_itemType, out _cur);
        CollectionMap[_itemType] = _cur + _count;
    }

    public void Reset()
    {
        CollectionMap.Clear();
    }
}
