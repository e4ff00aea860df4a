/*
 * Loads the per-level NPC settings from the CSV resource "CSV/LevelNPCConfig" on first access and
 * keeps them. IsNPCLevel is the non-throwing check; call it before GetNPCInfoByLevel, which throws
 * for a level with no row.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;

public class LevelNPCConfigManager
{
    //NPC Logic
    private IList<LevelNPCConfig> levelNPCConfigLst;

    private LevelNPCConfigManager()
    {
    }

    public IList<LevelNPCConfig> LevelNPCConfigLst 
    {
        get
        {
            if(null == levelNPCConfigLst)
            {
                levelNPCConfigLst = CSVTools.LoadAndAnalyse<LevelNPCConfig>("CSV/LevelNPCConfig");
            }
            return levelNPCConfigLst;
        }
    }

    /// <summary>
    /// Returns the first row with a matching LevelID, so a duplicated level ID resolves to the
    /// earlier row.
    /// </summary>
    public LevelNPCConfig GetNPCInfoByLevel(int _levelId)
    {
        for (int index = 0; index < LevelNPCConfigLst.Count; index++)
        {
            if (LevelNPCConfigLst[index].LevelID == _levelId)
            {
                return LevelNPCConfigLst[index];
            }
        }
        throw new Exception("Not NPC Level or No NPC Info 4 Level:\t" + _levelId);
    }

    public bool IsNPCLevel(int _levelId)
    {
        for (int index = 0; index < LevelNPCConfigLst.Count; index++)
        {
            if (LevelNPCConfigLst[index].LevelID == _levelId)
            {
                return true;
            }
        }
        return false;
    }
}
