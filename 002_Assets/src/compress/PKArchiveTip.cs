/*
 * Prompt about a saved tournament run: it writes the round into a label, records its visibility in
 * GameRunningData and routes continue or give-up to the PKEntrancePanelLogic given by Init.
 */
using UnityEngine;

public class PKArchiveTip : PanelAnimBase
{
    public UILabel ArchiveTxt;

    private PKEntrancePanelLogic pkEntrancePanelLogic;

    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        GameRunningData.m_pIns.ShowArchiveTip = _state;
    }

    public void ShowArchivePop(int _turn)
    {
        string turnStr = string.Empty;
        // The mapping runs in reverse: turn 1 shows 四 and turn 4 shows 一; any other value leaves
        // turnStr empty, so the label has no round numeral.
        switch (_turn)
        {
            case 1:
                turnStr = "四";
                break;
            case 2:
                turnStr = "三";
                break;
            case 3:
                turnStr = "二";
                break;
            case 4:
                turnStr = "一";
                break;
        }

        ArchiveTxt.SetText("（已保存的锦标赛进度\n第" + turnStr + "轮）");
        Show(true);
    }

    public void Invoke_ArchivePopContinue()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopContinue();
    }

    public void Invoke_ArchivePopGiveUp()
    {
        pkEntrancePanelLogic.Invoke_ArchivePopGiveUp();
    }
}
