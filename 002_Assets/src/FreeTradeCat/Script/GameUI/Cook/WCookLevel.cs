/*
 * Shows the cooking level and experience progress from the run data, measured against the level
 * table, and the confirm button returns to the previous panel.
 */
using UnityEngine;

public class WCookLevel : BaseWin 
{
    public UI_Ico _icoBar;
    public UI_Label _lblCurLevel;
    public UI_Btn _btnConfirm;
    public UI_Label _lblExp;
    public UI_Label _lblLevelNum;

    public override void InitData()
    {
        NWindow _window = new NWindow(_t);
        _icoBar = _window.dic_Icon["_icoBar"];
        _lblCurLevel = _window.dic_Label["_lblCurLevel"];
        _lblExp = _window.dic_Label["_lblExp"];
        _lblLevelNum = _window.dic_Label["_lblLevelNum"];
        
        _btnConfirm = _window.dic_Button["_btnConfirm"];
        _btnConfirm.OnClick += btnConfirmOnClick;
    }

    public override void OnWindow_Refresh()
    {
        int curLevel = Singleton<CookRunDataManager>.Instance.CookLevel;
        int curExp = Singleton<CookRunDataManager>.Instance.CookExp;
        // needExp is read before the max-level check, so the level table must also hold an entry
        // for the top level.
        int needExp = Singleton<CookConfigDataManager>.Instance.CookLvDataMap[curLevel].NeedExp;
        _lblCurLevel.Text = "当前厨艺等级: " + curLevel;
        _lblLevelNum.Text = curLevel.ToString();
        // The top level is the one equal to the table's count. Below it, the bar fills as
        // curExp/needExp, so 30 of 120 gives 0.25. At the top level the bar is left as it is and a
        // max-level message replaces the numbers.
        if (curLevel != Singleton<CookConfigDataManager>.Instance.CookLvDataMap.Count)
        {
            _icoBar._sp.fillAmount = ((float)curExp / needExp);
            _lblExp.Text = string.Format("{0}/{1}", curExp, needExp);
        }
        else
        {
            _lblExp.Text = "当前已达到最高级";
        }
    }

    void btnConfirmOnClick(UI_Btn btn)
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
