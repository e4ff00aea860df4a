/*
 * Shows activity banners and hides expired ones. After the base class fills cacheMap, only active
 * views are bound back to this manager. Recycle deactivates a view, then calls RefreshShow.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActivityViewManager : ViewManager<ActivityItem, ActivityViewItem>
{
    public static ActivityViewManager m_pIns = null;

    public ActivityViewManager()
    {
    }

    void Awake()
    {
        m_pIns = this;
    }

    public override void ShowMailInfo(IList<ActivityItem> _lst)
    {
        base.ShowMailInfo(_lst);

        foreach (var currentPair in cacheMap)
        {
            if (currentPair.Value.gameObject.activeSelf)
            {
                currentPair.Value.BindManager(this);
            }
        }
    }

    public void Recycle(ActivityViewItem _item)
    {
        _item.gameObject.SetActive(false);

        RefreshShow();
    }
}
