/*
 * Animation event hook that forwards to AcceptFirstAward on the open-box panel singleton.
 */
using UnityEngine;

public class BoxAnimControl : MonoBehaviour 
{
    /// <summary>
    /// 材料奖励从下方拿起到上方
    /// </summary>
    public void Invoke_acceptFirstAward()
    {
        OpenBoxPanelLogic.m_pIns.AcceptFirstAward();
    }
}
