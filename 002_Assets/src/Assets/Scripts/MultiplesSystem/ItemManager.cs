/*
 * Keeps items built from a JSON array: Init rebuilds the list with one new T per element, each
 * parsing its own element, and GetItemByID scans that list.
 */
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// 物品管理器
/// </summary>
/// <typeparam name="T"></typeparam>
public abstract class ItemManager<T> where T : Item, new()
{
    public IList<T> ItemLst = new List<T>();

    #region

    public T GetItemByID(int _id)
    {
        for (var i = 0; i < ItemLst.Count; i++)
        {
            if (ItemLst[i].ID == _id)
            {
                return ItemLst[i];
            }
        }
        // No match returns null; with duplicate IDs the first in the list wins.
        return default(T);
    }

    #endregion

    protected ItemManager()
    {
    }

    #region

    public virtual void Init(JsonData _jsonData, Action<IList<T>> _callback = null)
    {
        ItemLst.Clear();
        // Null or empty input leaves the list cleared, and the callback is not called.
        if (_jsonData == null || _jsonData.Equals(string.Empty))
        {
            return;
        }
        for (var i = 0; i < _jsonData.Count; i++)
        {
            var tJD = _jsonData[i];
            var tMailItem = new T();
            tMailItem.Init(tJD);
            ItemLst.Add(tMailItem);
        }
        if (_callback != null) _callback.Invoke(ItemLst);
    }

    #endregion
}
