/*
 * Ranking list view; Awake exposes the instance through m_pIns for other panels.
 */
using UnityEngine;

public class RankViewManager : ViewManager<RankItem,RankViewItem>
{
    public static RankViewManager m_pIns = null;

    private void Awake()
    {
        m_pIns = this;
    }
}
