/*
 * Holds the rolled contents and level progress of a paid box of one type, and persists them in
 * local storage under keys built from the box type's name. The constructor loads the stored
 * values, and setting CurLevelProgress stores the new level and rolls fresh contents and ranges.
 * The map setters serialize entries as "key:value;" text and save it. The map getters parse that
 * text lazily and cache the result. CurPayBoxInfoManager creates one instance for gold and one for
 * jewel boxes on first access.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CurPayBoxInfo
{
    protected BOX_TYPE curBoxType;

    public CurPayBoxInfo(BOX_TYPE _boxType)
    {
        curBoxType = _boxType;

        // If nothing is stored yet, progress starts at 1 and both content strings start empty,
        // which parse to empty maps.
        curLevelProgress = LocalInfoLogic.m_pIns.GetInt(curBoxType.ToString() + "LvProgress", 1);
        contentStr = LocalInfoLogic.m_pIns.GetString(curBoxType.ToString() + "LvContent", string.Empty);
       
        contentRangeStr = LocalInfoLogic.m_pIns.GetString(curBoxType.ToString() + "LvContentRange", string.Empty);
    }

    private int curLevelProgress;
    public int CurLevelProgress
    {
        get
        {
            return curLevelProgress;
        }
        set
        {
            curLevelProgress = value;
            LocalInfoLogic.m_pIns.SetInt(curBoxType.ToString() + "LvProgress", curLevelProgress);

            // A new level re-rolls both maps, and their setters persist the results. Assigning the
            // same level again still rolls new contents.
            PayBoxRewards curPayBox = Singleton<BoxContentManager>.Instance.GetOnePayBox(curBoxType, curLevelProgress);
            BoxContentMap = Singleton<BoxContentManager>.Instance.RndPayBoxContent(curPayBox);
            BoxContentRangeMap = Singleton<BoxContentManager>.Instance.GetPayBoxContentRange(curPayBox);
        }
    }

    private string contentStr;
    public string ContentStr
    {
        get
        {
            return contentStr;
        }
        set
        {
            contentStr = value;
            LocalInfoLogic.m_pIns.SetString(curBoxType.ToString() + "LvContent", contentStr);
        }
    }
    private IDictionary<ChipType, int> boxContentMap;
    public IDictionary<ChipType, int> BoxContentMap
    {
        get
        {
            // The map is parsed once and then cached. Assigning ContentStr directly afterwards
            // does not change the cached map; assigning BoxContentMap updates both.
            if(boxContentMap == null)
            {
                boxContentMap = new Dictionary<ChipType, int>();
                // For example, "A:3;B:5;" splits into "A:3", "B:5" and a trailing empty entry,
                // which the next check skips.
                string[] tempArray = ContentStr.Split(";".ToCharArray());
                string[] strArray = null;
                for(int i = 0; i < tempArray.Length; i++)
                {
                    if(tempArray[i].Equals(string.Empty))
                    {
                        continue;
                    }
                    strArray = tempArray[i].Split(":".ToCharArray());
                    // Entries without exactly one colon are skipped silently.
                    if(strArray.Length != 2)
                    {
                        continue;
                    }
                    // Dictionary.Add throws on a repeated key, and int.Parse throws on a count
                    // that is not numeric.
                    boxContentMap.Add(ExMethod.Convert2EnumType<ChipType>(strArray[0]), int.Parse(strArray[1]));
                }
            }
            return boxContentMap;
        }
        set
        {
            boxContentMap = value;

            // Builds text the getter can read back. A map {A:3, B:5} becomes "A:3;B:5;".
            string tempStr = string.Empty;
            foreach(KeyValuePair<ChipType, int> _pair in value)
            {
                tempStr += (_pair.Key +":" + _pair.Value + ";");
            }
            ContentStr = tempStr;
        }
    }

    private string contentRangeStr;
    public string ContentRangeStr
    {
        get{
            return contentRangeStr;
        }
        set{
            contentRangeStr = value;
            LocalInfoLogic.m_pIns.SetString(curBoxType.ToString() + "LvContentRange", contentRangeStr);
        }
    }
    private IDictionary<ChipType, string> boxContentRangeMap;
    public IDictionary<ChipType, string> BoxContentRangeMap
    {
        get
        {
            // Parsed the same way as BoxContentMap, but the value after the colon is kept as text.
            if (boxContentRangeMap == null)
            {
                boxContentRangeMap = new Dictionary<ChipType, string>();
                string[] tempArray = ContentRangeStr.Split(";".ToCharArray());
                string[] strArray = null;
                for (int i = 0; i < tempArray.Length; i++)
                {
                    if (tempArray[i].Equals(string.Empty))
                    {
                        continue;
                    }
                    strArray = tempArray[i].Split(":".ToCharArray());
                    if (strArray.Length != 2)
                    {
                        continue;
                    }
                    boxContentRangeMap.Add(ExMethod.Convert2EnumType<ChipType>(strArray[0]), strArray[1] + "");
                }
            }
            return boxContentRangeMap;
        }
        set
        {
            boxContentRangeMap = value;

            string tempStr = string.Empty;
            foreach (KeyValuePair<ChipType, string> _pair in value)
            {
                tempStr += (_pair.Key + ":" + _pair.Value + ";");
            }
            ContentRangeStr = tempStr;
        }
    }
}

public class CurPayBoxInfoManager : MonoBehaviour
{
    private CurPayBoxInfo goldPayBoxInfo;
    public CurPayBoxInfo GoldPayBoxInfo
    {
        get
        {
            if(goldPayBoxInfo == null)
            {
                goldPayBoxInfo = new CurPayBoxInfo(BOX_TYPE.GOLD);
            }
            return goldPayBoxInfo;
        }
    }
    private CurPayBoxInfo gemPayBoxInfo;
    public CurPayBoxInfo GemPayBoxInfo
    {
        get
        {
            if (gemPayBoxInfo == null)
            {
                gemPayBoxInfo = new CurPayBoxInfo(BOX_TYPE.JEWEL);
            }
            return gemPayBoxInfo;
        }
    }

    private CurPayBoxInfoManager()
    {

    }

    /// <summary>
    /// Any type other than GOLD re-rolls the jewel box. Only the contents map is replaced; the
    /// range map and the stored progress stay unchanged.
    /// </summary>
    public void ClearPayBoxInfo(BOX_TYPE _type)
    {
        if(_type == BOX_TYPE.GOLD)
        {
            GoldPayBoxInfo.BoxContentMap = Singleton<BoxContentManager>.Instance.RndPayBoxContent(BOX_TYPE.GOLD, (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress);
        }
        else
        {
            GemPayBoxInfo.BoxContentMap = Singleton<BoxContentManager>.Instance.RndPayBoxContent(BOX_TYPE.JEWEL, (int)Singleton<LevelRunningInfoManager>.Instance.LevelProgress);
        }
    }
}
