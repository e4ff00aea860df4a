/*
 * PK exit confirmation: Show records visibility in GameRunningData.HaveShowExit, and the OK and NO
 * buttons call the PKEntrancePanelLogic stored by Init, which must run first.
 */
using UnityEngine;

public class PKExitTip : PanelAnimBase
{
    private PKEntrancePanelLogic pkEntrancePanelLogic;

    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        GameRunningData.m_pIns.HaveShowExit = _state;
    }

    public void Invoke_ExitPKPopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopOK();
    }

    public void Invoke_ExitPKPopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitPKPopNO();
    }
}
