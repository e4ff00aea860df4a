/*
 * Holds lantern-activity settings that the shop panel reads through the singleton: the indices of
 * gift slots that can be exchanged only once, a running lantern count, and the activity page
 * address that the panel opens in a web view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LanternLogic
{
    private LanternLogic()
    {
        // Index 4 is used as a position in the shop panel's GiftItemInLanternShop array, so that
        // array needs at least five entries.
        ExOneTimesGift = new List<int>{4};
    }

    public struct RoleSuitNum
    {
        public int RoleNum;
        public CLOTH_INDEX_TYPE SuitNum;
        public int LanternNeed;
        public RoleSuitNum(int _r, CLOTH_INDEX_TYPE _s, int _lanternNeed)
        {
            RoleNum = _r;
            SuitNum = _s;
            LanternNeed = _lanternNeed;
        }
    }
    public int curRuningLanternNums;

    public IList<int> ExOneTimesGift;

    public string LanternActivityUrl { get; private set; }
    public void SetLanternActivityUrl(string _lanternUrl)
    {
        LanternActivityUrl = _lanternUrl;
    }
}
