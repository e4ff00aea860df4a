/*
 * Forwards a call on this component to the open-box panel's ShowAward.
 */
using UnityEngine;
using LitJson;

public class CardAnimControl : MonoBehaviour
{
    public void Invoke_ShowAward()
    {
        OpenBoxPanelLogic.m_pIns.ShowAward();
    }
}
