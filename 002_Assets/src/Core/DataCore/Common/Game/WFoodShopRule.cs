/*
 * Rules window for the food shop; its only control is a return button that goes back to the
 * previous panel.
 */
using UnityEngine;

public class WFoodShopRule : BaseWin
{
    public UI_Btn _btnReturn;
    public override void InitData()
    {
        NWindow window = new NWindow(_t);

        _btnReturn = window.dic_Button["_btnReturn"];
        _btnReturn.OnClick += this.btnReturnOnClick;
    }

    public override void OnWindow_Create()
    {

    }
    public override void OnWindow_Refresh()
    {

    }
    //返回
    void btnReturnOnClick(UI_Btn btn)
    {
        // Goes back to the previous panel.
        UILogic.m_pIns.BringLastPanelIn();
    }
}
