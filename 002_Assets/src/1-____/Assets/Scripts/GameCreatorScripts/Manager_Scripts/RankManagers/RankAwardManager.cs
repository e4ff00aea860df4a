/*
 * Holds one season's award list with lookup by rank; FillSeasonID stamps the season on every item.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using LitJson;

public class RankAwardManager : ItemManager<RankAwardItem>
{
    public int SeasonID;

    public override void Init(JsonData _json, System.Action<IList<RankAwardItem>> _callback = null) {
        base.Init(_json, _callback);       
    }

    public void FillSeasonID(int _seasonID) {
        this.SeasonID = _seasonID;
        for (int i = 0; i < ItemLst.Count; i++) {
            ItemLst[i].CurSeasonID = SeasonID;
        }
    }

    /// <summary>
    /// 通过指定名次获取奖品
    /// </summary>
    /// <param name="_rank"></param>
    /// <returns></returns>
    public RankAwardItem GetAwardByRank(int _rank) {
        for (int i = 0; i < ItemLst.Count; i++) {
            if (ItemLst[i].Rank == _rank) {
                return ItemLst[i];
            }
        }
        // Returns the first item whose Rank matches, or null when none does.
        return null;
    }

    public void Clone(RankAwardManager _manager) {
        SeasonID = _manager.SeasonID;
        ItemLst.Clear();
        // Adds the source's item references in reverse order, so both managers share the same
        // items; GetAwardByRank does not depend on the order.
        for (int i = _manager.ItemLst.Count - 1; i >= 0; i--) {
            ItemLst.Add(_manager.ItemLst[i]);
        }
    }
}
