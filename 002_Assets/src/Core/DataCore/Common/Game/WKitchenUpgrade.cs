/*
 * Kitchenware upgrade panel. InitData finds its labels and buttons by name and wires up the
 * clicks, and OnWindow_Refresh fills the labels from the cook data. The upgrade click charges the
 * price in the data's currency, raises the level and returns to the previous panel.
 */
using UnityEngine;

// 厨房升级界面(panKitchenUpgrade)：下一级厨具的名称、制作时间减少的百分比和升级价格；满级时只显示当前厨具
public class WKitchenUpgrade : BaseWin
{
    public UI_Label _lblPanName;
    public UI_Label _lblTime;
    public UI_Label _lblPrice;
    public UI_Btn _btnUpgrade;
    public UI_Btn _btnReturn;

    public override void InitData()
    {
        NWindow window = new NWindow(_t);

        // For names missing from the prefab, NWindow supplies empty placeholder controls, so these
        // lookups do not fail.
        _lblPanName = window.dic_Label["_lblPanName"];
        _lblTime = window.dic_Label["_lblTime"];
        _lblPrice = window.dic_Label["_lblPrice"];

        _btnUpgrade = window.dic_Button["_btnUpgrade"];
        _btnUpgrade.OnClick += this.btnUpgradeOnClick;
        _btnReturn = window.dic_Button["_btnReturn"];
        _btnReturn.OnClick += this.btnReturnOnClick;
    }

    public override void OnWindow_Refresh()
    {
        ICookLocalData cookRunDataManager = Singleton<CookRunDataManager>.Instance;
        _lblPanName.Text = cookRunDataManager.GetNextKWareLevel();
        _lblTime.Text = "制作美食的时间减少" + cookRunDataManager.GetNextLevelDesTime() + "%";
        _lblPrice.Text = cookRunDataManager.GetPrice() + EnumTool.GetDesc(cookRunDataManager.GetChipType());
        _lblTime.Active = _lblPrice.Active = _btnUpgrade.Active = !cookRunDataManager.IsKwareMaxLv;
    }

    //升级：按价格扣金币或宝石，不够时弹出不足提示；升级后回到厨房
    void btnUpgradeOnClick(UI_Btn btn)
    {
        ICookLocalData cookRunDataManager = Singleton<CookRunDataManager>.Instance;
        ChipType chipType = cookRunDataManager.GetChipType();
        int price = cookRunDataManager.GetPrice();
        // Only Coin and Gem are checked. When the check fails, the method returns without charging
        // or upgrading.
        if ((chipType == ChipType.Coin && !ExMethod.IsCoinEnough(GameRunningData.m_pIns.CurrencyInfoMap, price))
            || (chipType == ChipType.Gem && !ExMethod.IsGemEnough(GameRunningData.m_pIns.CurrencyInfoMap, price)))
        {
            return;
        }
        // price was read before UpgradeKwareLevel, so the amount charged is the price of the level
        // being bought.
        GameRunningData.m_pIns.CurrencyInfoMap[(chipType == ChipType.Coin ? CURRENCY_TYPE.GOLD : CURRENCY_TYPE.GEM)].UseCurrency(price);
        cookRunDataManager.UpgradeKwareLevel();
        UILogic.m_pIns.BringLastPanelIn();
    }

    //返回
    void btnReturnOnClick(UI_Btn btn)
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
