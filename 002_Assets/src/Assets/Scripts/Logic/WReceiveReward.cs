/*
 * Lists the static ls_Items rewards in a grid, reusing rows made on earlier refreshes and hiding
 * spare ones. On confirm it hides itself and runs ConfirmCallBack once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// 成就奖励领取面板（panReceiveReward）：列出 ls_Items 的奖励，确定后关闭并回调 ConfirmCallBack
public class WReceiveReward : BaseWin
{
    public static List<ZRow<ChipType, int>> ls_Items;
    public static Action ConfirmCallBack;

    public UI_Grid _griItems;
    public UI_Btn _btnConfirm;
    public GameObject Item_Reward;

    private List<UI_Item> ls_Shows = new List<UI_Item>();

    public override void InitData()
    {
        NWindow window = new NWindow(_t);
        _griItems = window.dic_Grid["_griItems"];
        // Set before any AddChild, so new rows are made from Item_Reward.
        _griItems._prefab = Item_Reward;
        _btnConfirm = window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
    }

    public override void OnWindow_Refresh()
    {
        int count = ls_Items == null ? 0 : ls_Items.Count;
        for (int i = 0; i < count; i++)
        {
            // A row is added only when the pool runs out; 3 rewards after 1 shown add rows 1 and
            // 2.
            if (i == ls_Shows.Count)
            {
                ls_Shows.Add(_griItems.AddChild(_griItems._t));
            }
            UI_Item item = ls_Shows[i];
            item.Active = true;
            item._data = ls_Items[i];
            UI_Ico _icoIcon = item._window.dic_Icon["_icoIcon"];
            MailAwardIconTools.m_pIns.SetSprite(ref _icoIcon._sp, ls_Items[i].K, ATTACHICON_TYPE.MAIN);
            item._window.dic_Label["_lblNum"].Text = "x" + ls_Items[i].V;
        }
        // Rows beyond the list are hidden, not destroyed; a null list hides them all.
        for (int i = count; i < ls_Shows.Count; i++)
        {
            ls_Shows[i].Active = false;
        }
        // Lays the grid out again after rows are shown or hidden.
        _griItems.RePosition();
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
