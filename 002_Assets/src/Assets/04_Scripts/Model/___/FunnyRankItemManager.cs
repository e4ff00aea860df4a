/*
 * Keeps the parsed FunnyRankItem list and stamps one season ID onto every item, so the detail
 * panel can tell current-season entries from last season's.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;


public class FunnyRankItemManager : ItemManager<FunnyRankItem>
{
    public int SeasonID;

    public override void Init(JsonData _json, System.Action<IList<FunnyRankItem>> _callback = null)
    {
        base.Init(_json, _callback);
    }

    public void FillSeasonID(int _seasonID)
    {
        SeasonID = _seasonID;
        for (int i = 0; i < ItemLst.Count; i++)
        {
            ItemLst[i].CurSeasonID = SeasonID;
        }
    }

}
