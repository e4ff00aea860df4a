/*
 * Wraps an image node's UISprite and keeps its size as first read, so that Snap() can fit later
 * sprites back into that frame.
 */
using UnityEngine;

// 图片控件（_ico 前缀）
public class UI_Ico : UI_Con
{
    public UISprite _sp;

    // 控件在预制体里的框大小，Snap() 按它适配
    Vector2 frameSize;

    public UI_Ico(Transform _tran) : base(_tran)
    {
        _sp = Need<UISprite>(_g);
        // Captured in the constructor, before any SetIcon or SetSize call, so it holds the
        // prefab's size.
        frameSize = new Vector2(_sp.width, _sp.height);
    }

    public void SetIcon(string _spriteName)
    {
        _sp.spriteName = _spriteName;
    }

    public void SetIcon(ATLAS_TYPE _atlas, string _spriteName, bool _changeSize = true)
    {
        _sp.SetSpriteDynamic(_atlas, _spriteName, _changeSize);
    }

    public void SetSize(int _width, int _height)
    {
        _sp.width = _width;
        _sp.height = _height;
    }

    public void Snap()
    {
        _sp.Snap(frameSize);
    }

    public void Snap(Vector2 _frameSize, float _percent)
    {
        _sp.Snap(_frameSize, _percent);
    }
}
