/*
 * Turns a suit into the list of pendant names that HeroSuitManager attaches to the character. Rows
 * come from "CSV/ClothPendentInfo", parsed lazily on first use. A suit's row is found either
 * directly by ChipType or by role and suit index through ClothInfo. The sixteen pendant columns of
 * that row are then reduced to the non-empty ones.
 */
using System;
using System.Collections.Generic;

public class ClothPendentInfoManager
{
    IList<ClothPendentInfo> _clothPendentInfoLst;
    /// <summary>
    /// Loaded once on first access; the manager itself is reached through
    /// Singleton&lt;ClothPendentInfoManager&gt;.
    /// </summary>
    IList<ClothPendentInfo> clothPendentInfoLst {
        get {
            if (null == _clothPendentInfoLst) {
                _clothPendentInfoLst = CSVTools.LoadAndAnalyse<ClothPendentInfo>("CSV/ClothPendentInfo");
            }
            return _clothPendentInfoLst;
        }
    }

    /// <summary>
    /// The last matching row wins, and an unknown ChipType throws rather than returning null.
    /// </summary>
    private ClothPendentInfo getClothPendentInfo(ChipType _type)
    {
        for (int i = clothPendentInfoLst.Count - 1; i >= 0; i--) {
            if (clothPendentInfoLst[i].ClothType ==  _type) {
                return clothPendentInfoLst[i];
            }
        }
        throw new Exception("No Item Type:\t" + _type);
    }

    /// <summary>
    /// Columns are read in order from 1 to 16 and blanks are dropped. The result keeps the column
    /// order but not the positions: a row with only columns 2 and 5 filled yields a two-item list.
    /// </summary>
    public IList<string> GetClothPendentSprList(ChipType _type)
    {
        IList<string> sprList = new List<string>();
        ClothPendentInfo temp = getClothPendentInfo(_type);
        // A lone "\r" counts as empty, since a carriage return can remain in a column at the end
        // of a CSV line with Windows line endings.
        if (!string.IsNullOrEmpty(temp.PendentInfo1) && !temp.PendentInfo1.Equals("\r"))
            sprList.Add(temp.PendentInfo1);

        if (!string.IsNullOrEmpty(temp.PendentInfo2) && !temp.PendentInfo2.Equals("\r"))
            sprList.Add(temp.PendentInfo2);

        if (!string.IsNullOrEmpty(temp.PendentInfo3) && !temp.PendentInfo3.Equals("\r"))
            sprList.Add(temp.PendentInfo3);

        if (!string.IsNullOrEmpty(temp.PendentInfo4) && !temp.PendentInfo4.Equals("\r"))
            sprList.Add(temp.PendentInfo4);

        if (!string.IsNullOrEmpty(temp.PendentInfo5) && !temp.PendentInfo5.Equals("\r"))
            sprList.Add(temp.PendentInfo5);

        if (!string.IsNullOrEmpty(temp.PendentInfo6) && !temp.PendentInfo6.Equals("\r"))
            sprList.Add(temp.PendentInfo6);

        if (!string.IsNullOrEmpty(temp.PendentInfo7) && !temp.PendentInfo7.Equals("\r"))
            sprList.Add(temp.PendentInfo7);

        if (!string.IsNullOrEmpty(temp.PendentInfo8) && !temp.PendentInfo8.Equals("\r"))
            sprList.Add(temp.PendentInfo8);

        if (!string.IsNullOrEmpty(temp.PendentInfo9) && !temp.PendentInfo9.Equals("\r"))
            sprList.Add(temp.PendentInfo9);

        if (!string.IsNullOrEmpty(temp.PendentInfo10) && !temp.PendentInfo10.Equals("\r"))
            sprList.Add(temp.PendentInfo10);

        if (!string.IsNullOrEmpty(temp.PendentInfo11) && !temp.PendentInfo11.Equals("\r"))
            sprList.Add(temp.PendentInfo11);

        if (!string.IsNullOrEmpty(temp.PendentInfo12) && !temp.PendentInfo12.Equals("\r"))
            sprList.Add(temp.PendentInfo12);

        if (!string.IsNullOrEmpty(temp.PendentInfo13) && !temp.PendentInfo13.Equals("\r"))
            sprList.Add(temp.PendentInfo13);

        if (!string.IsNullOrEmpty(temp.PendentInfo14) && !temp.PendentInfo14.Equals("\r"))
            sprList.Add(temp.PendentInfo14);

        if (!string.IsNullOrEmpty(temp.PendentInfo15) && !temp.PendentInfo15.Equals("\r"))
            sprList.Add(temp.PendentInfo15);

        if (!string.IsNullOrEmpty(temp.PendentInfo16) && !temp.PendentInfo16.Equals("\r"))
            sprList.Add(temp.PendentInfo16);

        return sprList;
    }

    /// <summary>
    /// Requires a Cloth row for this role and suit, because ClothInfo returns null otherwise and
    /// reading ClothType from it then throws. HeroSuitManager.ChangeSuit returns before calling
    /// this for FIRST or 0.
    /// </summary>
    public IList<string> GetClothPendentSprList(int _role, CLOTH_INDEX_TYPE _clothType)
    {
        var cloth = Singleton<ClothInfo>.Instance.GetClothInfo(_role, _clothType);
        var chipType = cloth.ClothType;
        return GetClothPendentSprList(chipType);
    }
}
