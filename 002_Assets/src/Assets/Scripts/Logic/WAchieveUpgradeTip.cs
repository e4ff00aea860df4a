/*
 * Shows AchieveManager's current stage on refresh. On confirm it hides itself and runs
 * ConfirmCallBack once.
 */
using System;
using UnityEngine;

// 成就等级提升面板（panAchieveUpgradeTip）：显示当前成就等级，确定后关闭并回调 ConfirmCallBack
public class WAchieveUpgradeTip : BaseWin
{
    /// <summary>
    /// Static and set by the caller before showing. It is cleared before the call, so the callback
    /// can set a new one.
    /// </summary>
    public static Action ConfirmCallBack;

    public UI_Label _lblLevel;
    public UI_Btn _btnConfirm;

    public override void InitData()
    {
        NWindow window = new NWindow(_t);
        _lblLevel = window.dic_Label["_lblLevel"];
        _btnConfirm = window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
    }

    public override void OnWindow_Refresh()
    {
        _lblLevel.Text = Singleton<AchieveManager>.Instance.CurStage.ToString();
    }

    void btnConfirmOnClick(UI_Btn _btn)
    {
        _g.SetActive(false);
        Action callBack = ConfirmCallBack;
        ConfirmCallBack = null;
        if (callBack != null)
        {
            callBack();
        }
    }
}
