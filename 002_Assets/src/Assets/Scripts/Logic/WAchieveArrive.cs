/*
 * Shows queued achievements one at a time. Each window update waits while one is shown, hides the
 * window when the queue is empty, or dequeues the next achievement and fills its title,
 * description and first reward. Confirm only clears curItem, so the next update moves on.
 */
using System.Collections.Generic;
using UnityEngine;

// 成就达成面板（panAchieveArrive）：依次显示排队的成就，全部确认后关闭
public class WAchieveArrive : BaseWin
{
    /// <summary>
    /// Callers enqueue here; items are shown in enqueue order.
    /// </summary>
    public Queue<AchieveItem> que_AchieveItems = new Queue<AchieveItem>();

    public UI_Label _lblTitle;
    public UI_Label _lblDes;
    public UI_Label _lblNum;
    public UI_Ico _icoReward;
    public UI_Btn _btnConfirm;

    private AchieveItem curItem;

    public override void InitData()
    {
        NWindow window = new NWindow(_t);
        _lblTitle = window.dic_Label["_lblTitle"];
        _lblDes = window.dic_Label["_lblDes"];
        _lblNum = window.dic_Label["_lblNum"];
        _icoReward = window.dic_Icon["_icoReward"];
        _btnConfirm = window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
    }

    public override void OnWindow_Update()
    {
        if (curItem != null)
        {
            return;
        }
        if (que_AchieveItems.Count == 0)
        {
            _g.SetActive(false);
            return;
        }
        curItem = que_AchieveItems.Dequeue();
        Achievement achieve = curItem.GetAchievement();
        _lblTitle.Text = EnumTool.GetDesc(achieve.TargetType);
        _lblDes.Text = achieve.Des;
        MailAwardIconTools.m_pIns.SetSprite(ref _icoReward._sp, achieve.Reward1Type, ATTACHICON_TYPE.MAIN);
        _lblNum.Text = "x" + achieve.Reward1Num;
    }

    void btnConfirmOnClick(UI_Btn _btn)
    {
        curItem = null;
    }
}
