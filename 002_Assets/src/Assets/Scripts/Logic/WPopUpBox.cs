/*
 * Binds the title, text and two buttons found by name in the window, and forwards each click to
 * OnClickConfirm or OnClickCancel.
 */
using System;
using UnityEngine;

// 通用弹出对话框（panPopUpBox）：标题、内容、确定/取消；按钮只回调，关闭由回调调用 Close
public class WPopUpBox : BaseWin
{
    public UI_Label _lblTitle;
    public UI_Label _lblDes;
    public UI_Label _lblConfirm;
    public UI_Label _lblCancel;
    public UI_Btn _btnConfirm;
    public UI_Btn _btnCancle;

    /// <summary>
    /// Kept across shows until replaced; a null action makes its button do nothing.
    /// </summary>
    public Action OnClickConfirm;
    public Action OnClickCancel;

    public override void InitData()
    {
        NWindow window = new NWindow(_t);
        _lblTitle = window.dic_Label["_lblTitle"];
        _lblDes = window.dic_Label["_lblDes"];
        _lblConfirm = window.dic_Label["_lblConfirm"];
        _lblCancel = window.dic_Label["_lblCancel"];
        _btnConfirm = window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
        _btnCancle = window.dic_Button["_btnCancle"];
        _btnCancle.OnClick += btnCancleOnClick;
    }

    /// <summary>
    /// Neither button hides the box, so a callback must call Close.
    /// </summary>
    public void Close()
    {
        _g.SetActive(false);
    }

    void btnConfirmOnClick(UI_Btn _btn)
    {
        if (OnClickConfirm != null)
        {
            OnClickConfirm();
        }
    }

    void btnCancleOnClick(UI_Btn _btn)
    {
        if (OnClickCancel != null)
        {
            OnClickCancel();
        }
    }
}
