/*
 * Icon selection panel; confirming brings back whichever panel UILogic restores last.
 */
using UnityEngine;

public class IconSelectPanel : BaseWin
{
    public static IconSelectPanel m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }

    public void Invoke_Confirm()
    {
        UILogic.m_pIns.BringLastPanelIn();
    }
}
