/*
 * Indexes the named UI nodes under a window root. The constructor walks the whole hierarchy once
 * and files each node, by name prefix, into one of five tables, and each table wraps the node in
 * its control type. Looking up a name that was not found creates an empty child of the root with
 * that name, so the lookup still returns a control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 窗口的具名控件表：按名字前缀收集根节点下的子孙（_con/_ico/_lbl/_btn/_gri），同名取最先找到的。
// 取一个预制体里没有的名字时，在根节点下补一个同名的空控件（缺失预制体的占位）。
public class NWindow
{
    public class Table<T> : Dictionary<string, T> where T : UI_Con
    {
        Transform root;
        Func<Transform, T> make;

        public Table(Transform _root, Func<Transform, T> _make)
        {
            root = _root;
            make = _make;
        }

        /// <summary>
        /// The new keyword hides Dictionary's indexer, so this lazy creation applies only through a
        /// Table reference. Through a Dictionary reference, a missing key throws.
        /// </summary>
        public new T this[string _name]
        {
            get
            {
                T item;
                if (!TryGetValue(_name, out item))
                {
                    GameObject obj = new GameObject(_name);
                    obj.transform.parent = root;
                    obj.transform.localPosition = Vector3.zero;
                    obj.transform.localScale = Vector3.one;
                    item = Put(obj.transform);
                }
                return item;
            }
        }

        public T Put(Transform _tran)
        {
            T item;
            // Entries are keyed by node name, so a later node with the same name is ignored and
            // the first wrapper is returned.
            if (!TryGetValue(_tran.name, out item))
            {
                item = make(_tran);
                Add(_tran.name, item);
            }
            return item;
        }
    }

    public Table<UI_Con> dic_Obj;
    public Table<UI_Ico> dic_Icon;
    public Table<UI_Label> dic_Label;
    public Table<UI_Btn> dic_Button;
    public Table<UI_Grid> dic_Grid;

    public NWindow(Transform _root)
    {
        dic_Obj = new Table<UI_Con>(_root, t => new UI_Con(t));
        dic_Icon = new Table<UI_Ico>(_root, t => new UI_Ico(t));
        dic_Label = new Table<UI_Label>(_root, t => new UI_Label(t));
        dic_Button = new Table<UI_Btn>(_root, t => new UI_Btn(t));
        dic_Grid = new Table<UI_Grid>(_root, t => new UI_Grid(t));
        collect(_root);
    }

    void collect(Transform _parent)
    {
        for (int i = 0; i < _parent.childCount; i++)
        {
            Transform child = _parent.GetChild(i);
            string name = child.name;
            if (name.StartsWith("_con")) dic_Obj.Put(child);
            else if (name.StartsWith("_ico")) dic_Icon.Put(child);
            else if (name.StartsWith("_lbl")) dic_Label.Put(child);
            else if (name.StartsWith("_btn")) dic_Button.Put(child);
            else if (name.StartsWith("_gri")) dic_Grid.Put(child);
            // Children of a prefixed node are searched as well, so named controls nested inside
            // another named control are also collected.
            collect(child);
        }
    }
}
