/*
 * Loads the VIP table and the VIP item table from CSV files once, in the constructor, and answers
 * lookups over them. Levels are found by linear scans, and award rows are grouped by level into a
 * dictionary keyed by item type.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Vip管理器
/// </summary>
public class VipManager
{
    /// <summary>
    /// Vip列表
    /// </summary>
    private IList<Vip> vipLst;
    /// <summary>
    /// VipItems列表
    /// </summary>
    private IList<VipItems> vipItemsLst;

    private VipManager()
    {
        //获取VIP列表
        vipLst = CSVTools.LoadAndAnalyse<Vip>("CSV/VIP");
        //获取VIP Items列表
        vipItemsLst = CSVTools.LoadAndAnalyse<VipItems>("CSV/VIP_Items");
    }

    /// <summary>
    /// 通过等级获取Vip
    /// </summary>
    public Vip GetVipByLevel(int _level)
    {
        for (int i = 0; i < vipLst.Count; i++)
        {
            if (vipLst[i].CurVipLevel == _level)
            {
                return vipLst[i];
            }
        }

        // An unknown level gives a new default Vip instead of null.
        return new Vip();
    }

    /// <summary>
    /// 获取最大VIP等级
    /// </summary>
    public int GetMaxVipLevel()
    {
        // This equals the top level only when levels run from 0 to Count-1 without gaps.
        return vipLst.Count - 1;
    }

    /// <summary>
    /// 根据VIP信息获取奖励
    /// </summary>
    public IDictionary<ChipType, int> GetVipAward(Vip _vip)
    {
        IDictionary<ChipType, int> _rst = new Dictionary<ChipType, int>();
        for (int i = 0; i < vipItemsLst.Count; i++)
        {
            if (vipItemsLst[i].Index == _vip.CurVipLevel)
            {
                // Each row whose Index matches the level adds one entry; two rows with the same
                // ItemType for one level make Add throw.
                _rst.Add(vipItemsLst[i].ItemType, vipItemsLst[i].ItemCount);
            }
        }
        return _rst;
    }
}
