/*
 * Builds list rows by cloning _prefab under a parent, wraps each clone in a UI_Item and records it
 * in ls_Items. RePosition asks UIGrid to lay the rows out.
 */
using System.Collections.Generic;
using UnityEngine;

// 列表控件（_gri 前缀）：用 _prefab 生成列表项并由 UIGrid 排列
public class UI_Grid : UI_Con
{
    public GameObject _prefab;
    public List<UI_Item> ls_Items;

    UIGrid grid;

    public UI_Grid(Transform _tran) : base(_tran)
    {
        grid = Need<UIGrid>(_g);
    }

    public UI_Item AddChild(Transform _parent)
    {
        GameObject obj = NGUITools.AddChild(_parent.gameObject, _prefab);
        obj.SetActive(true);
        UI_Item item = new UI_Item(obj.transform);
        // ls_Items is created on the first add, so it stays null until a row exists.
        if (ls_Items == null)
        {
            ls_Items = new List<UI_Item>();
        }
        ls_Items.Add(item);
        return item;
    }

    public T AddChild<T>(Transform _parent) where T : UI_Item
    {
        return (T)AddChild(_parent);
    }

    public List<T> AddChild<T>(int _count) where T : UI_Item
    {
        List<T> items = new List<T>();
        for (int i = 0; i < _count; i++)
        {
            // Rows added by count are placed under the grid's own node.
            items.Add(AddChild<T>(_t));
        }
        return items;
    }

    public void RePosition()
    {
        grid.Reposition();
    }
}
