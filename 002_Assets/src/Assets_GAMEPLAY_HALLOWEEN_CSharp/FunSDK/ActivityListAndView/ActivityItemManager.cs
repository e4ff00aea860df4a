/*
 * Activity-list manager whose private constructor and Init only defer to
 * ItemManager<ActivityItem>.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;

public class ActivityItemManager : ItemManager<ActivityItem>
{
    private ActivityItemManager()
    {
    }

    public override void Init(JsonData _json, Action<IList<ActivityItem>> _callback = null)
    {
        base.Init(_json, _callback);
    }
}
