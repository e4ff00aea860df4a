/*
 * Loads the LevelOrnament CSV rows on the first lookup and returns the row whose LevelID matches
 * the requested level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelOrnamentInfo
{
    private IList<LevelOrnament> _levelOrnamentConfigLst;

    public LevelOrnamentInfo()
    {
    }

    private IList<LevelOrnament> levelOrnamentConfigLst
    {
        get
        {
            if (_levelOrnamentConfigLst == null)
            {
                _levelOrnamentConfigLst = CSVTools.LoadAndAnalyse<LevelOrnament>("CSV/LevelOrnament");
            }
            return _levelOrnamentConfigLst;
        }
    }

    public LevelOrnament GetOrnamentInfo(int _levelId)
    {
        // Searches from the end, so with duplicate LevelIDs the last row wins; returns null when
        // no row matches.
        for (int _i = levelOrnamentConfigLst.Count - 1; _i >= 0; _i--)
        {
            if (levelOrnamentConfigLst[_i].LevelID == _levelId)
            {
                return levelOrnamentConfigLst[_i];
            }
        }
        return null;
    }
}
