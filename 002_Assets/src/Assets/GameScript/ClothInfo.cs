/*
 * Looks up Cloth rows from the "CSV/Cloth" table, shared through a singleton. The table is parsed
 * on first access and then kept, and every lookup is a linear scan over it.
 */
using System;
using System.Collections.Generic;

public class ClothInfo
{
    public static ClothInfo Instance { get { return Singleton<ClothInfo>.Instance; } }
    IList<Cloth> _clothConfigLst;
    IList<Cloth> clothConfigLst {
        get {
            if (null == _clothConfigLst) {
                _clothConfigLst = CSVTools.LoadAndAnalyse<Cloth>("CSV/Cloth");
            }
            return _clothConfigLst;
        }
    }

    /// <summary>
    /// Scans from the last row, so when several rows share a ChipType the last one wins; throws if
    /// none match.
    /// </summary>
    public Cloth GetClothInfo(ChipType _type)
    {
        for (int i = clothConfigLst.Count - 1; i >= 0; i--) {
            if (clothConfigLst[i].ClothType ==  _type) {
                return clothConfigLst[i];
            }
        }
        throw new Exception("No Item Type:\t" + _type);
    }

    /// <summary>
    /// Matches role and suit index, and returns null instead of throwing; SuitButtonItem hides its
    /// slot on that null.
    /// </summary>
    public Cloth GetClothInfo(int _hero, CLOTH_INDEX_TYPE _clothType)
    {
        for (int i = clothConfigLst.Count - 1; i >= 0; i--) {
            if (clothConfigLst[i].RoleTypeName == _hero
                && clothConfigLst[i].SuitIndex == _clothType.GetSuitIndex())
            {
                return clothConfigLst[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Keeps CSV row order and returns an empty list for a role with no rows.
    /// </summary>
    public List<Cloth> GetClothByRole(int _hero)
    {
        List<Cloth> resultCloth = new List<Cloth>();
        for (int i = 0; i < clothConfigLst.Count; i++) {
            if (clothConfigLst[i].RoleTypeName == _hero) {
                resultCloth.Add(clothConfigLst[i]);
            }
        }
        return resultCloth;
    }
}
