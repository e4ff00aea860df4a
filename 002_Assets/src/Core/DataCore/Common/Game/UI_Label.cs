/*
 * Wraps a text node's UILabel, adding one if missing, and exposes its text.
 */
using UnityEngine;

// 文本控件（_lbl 前缀）
public class UI_Label : UI_Con
{
    public UILabel _label;

    public UI_Label(Transform _tran) : base(_tran)
    {
        _label = Need<UILabel>(_g);
    }

    public string Text
    {
        get { return _label.text; }
        set { _label.text = value; }
    }
}
