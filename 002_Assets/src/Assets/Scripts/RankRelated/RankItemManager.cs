/*
 * Keeps the loaded rank entries together with one season ID. FillSeasonID stores that ID and
 * writes it into every entry, replacing any season_id that RankItem.Init parsed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class RankItemManager : ItemManager<RankItem>
{
    public int SeasonID;                //赛季ID

    public override void Init(JsonData _json, Action<IList<RankItem>> _callback = null)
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
