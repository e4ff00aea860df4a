/*
 * A list row that builds its own NWindow over its node for looking up child controls.
 */
using UnityEngine;

// 列表项（UI_Grid 生成）：自己的控件表、绑定的数据与序号
public class UI_Item : UI_Con
{
    public NWindow _window;
    public object _data;
    public int _num;

    public UI_Item(Transform _tran) : base(_tran)
    {
        _window = new NWindow(_tran);
    }
}
