/*
 * Maps a suit index to the upgrade level stored for its star grade in "CSV/ClothStarLevel",
 * loading that table on first use.
 */
using System;
using System.Collections.Generic;

public class ClothStarLevelInfo
{
    public static ClothStarLevelInfo Instance { get { return Singleton<ClothStarLevelInfo>.Instance; } }
    public ClothStarLevelInfo()
    {
    }

    IList<ClothStarLevel> _clothStarLevelLst;
    IList<ClothStarLevel> clothStarLevelLst {
        get {
            if (null == _clothStarLevelLst) {
                _clothStarLevelLst = CSVTools.LoadAndAnalyse<ClothStarLevel>("CSV/ClothStarLevel");
            }
            return _clothStarLevelLst;
        }
    }

    /// <summary>
    /// Only SECOND, THIRD and FOURTH have a grade letter. FIRST or any other value makes the
    /// dictionary indexer in getUpdateLevel throw KeyNotFoundException.
    /// </summary>
    private static readonly IDictionary<CLOTH_INDEX_TYPE, string> clothStarMap = new Dictionary<CLOTH_INDEX_TYPE, string>
    {
        {CLOTH_INDEX_TYPE.SECOND, "B"},
        {CLOTH_INDEX_TYPE.THIRD, "A"},
        {CLOTH_INDEX_TYPE.FOURTH, "S"},
    };

    /// <summary>
    /// Scans from the end for the row whose ClothStart equals the grade letter, so the last such
    /// row wins; throws if none match.
    /// </summary>
    public int getUpdateLevel(CLOTH_INDEX_TYPE _type)
    {
        for (int i = clothStarLevelLst.Count - 1; i >= 0; i--) {
            if (clothStarLevelLst[i].ClothStart.Equals(clothStarMap[_type])) {
                return clothStarLevelLst[i].UpdateLevel;
            }
        }
        throw new Exception("No Cloth Type:\t" + _type);
    }
}
