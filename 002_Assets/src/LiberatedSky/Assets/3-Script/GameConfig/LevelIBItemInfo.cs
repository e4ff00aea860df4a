/*
 * Loads the in-level item config rows from a CSV on first use and looks a row up by item type.
 */
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 关卡内道具道具
/// </summary>
public enum LEVEL_IB_ITEM {
    /// <summary>
    /// LevelIBItemManager loops from EX_HP to EX_SCORE by value, so EX_HP must stay first and
    /// EX_SCORE last.
    /// </summary>
    EX_HP = 0,
    EX_COIN,
    EX_SCORE,
}


public class LevelIBItemInfo {
    private IList<LevelIBItemConfig> _levelIBItemConfigLst;

    public LevelIBItemInfo() {
        
    }

    private IList<LevelIBItemConfig> levelIBItemConfigLst {
        get {
            if (_levelIBItemConfigLst == null) {
                _levelIBItemConfigLst = CSVTools.LoadAndAnalyse<LevelIBItemConfig>("CSV/LevelIBItemConfig");
            }
            return _levelIBItemConfigLst;
        }
    }

    public LevelIBItemConfig GetLevelInfo(LEVEL_IB_ITEM _itemType) {
        // Scans from the end, so when two rows share a type the later row wins. A missing type
        // throws.
        for (int i = levelIBItemConfigLst.Count - 1; i >= 0; i--) {
            if (levelIBItemConfigLst[i].LevelItemType == _itemType) {
                return levelIBItemConfigLst[i];
            }
        }
        throw new Exception("No Item Type:\t" + _itemType);
    }
}
