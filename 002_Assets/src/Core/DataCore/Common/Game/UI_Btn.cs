/*
 * Wraps a button node and makes sure it has a UISprite, an NGUIButton and a BoxCollider. A click
 * plays the button sound when AddEffect is set, then raises OnClick.
 */
using System;
using UnityEngine;

// 按钮控件（_btn 前缀）：点击经 NGUIButton 的 onClick 进来；同一个按钮以最后包装它的 UI_Btn 为准
public class UI_Btn : UI_Con
{
    public NGUIButton _Btn;
    public UISprite _sp;
    public int _num;
    public int ID;
    public object _data;
    // 点击音效
    public bool AddEffect = true;

    public event Action<UI_Btn> OnClick;

    public UI_Btn(Transform _tran) : base(_tran)
    {
        _sp = Need<UISprite>(_g);
        _Btn = Need<NGUIButton>(_g);
        Need<BoxCollider>(_g);
        EventDelegate.Set(_Btn.onClick, click);
    }

    void click()
    {
        if (AddEffect)
        {
            SoundController.m_pIns.PlaySoundByName("Button", false);
        }
        if (OnClick != null)
        {
            OnClick(this);
        }
    }

    public void SetIcon(string _spriteName)
    {
        // Changes only the normal-state sprite. The other button states keep their sprites.
        _Btn.normalSprite = _spriteName;
    }
}
