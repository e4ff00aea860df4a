/*
 * Keeps per-type item counts in memory, seeded from local storage under each StudyItemType name.
 * UseItem and AddItem write a changed count back under that same name. Adds are capped at
 * MaxCount.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class StudyItemMap{

    public static readonly int MaxCount = 999;

    private IDictionary<StudyItemType, int> studyItemCountMap;
    public StudyItemMap()
    {
        studyItemCountMap = new Dictionary<StudyItemType, int>();
        loadLocalItemCountInfo();
    }

    private void loadLocalItemCountInfo()
    {
        // Every enum name is loaded, so the map starts with one entry per type, defaulting to 0
        // when nothing is stored.
        string[] _sItemArray = Enum.GetNames(typeof(StudyItemType));
        for (int i = 0; i < _sItemArray.Length; i++)
        {
            StudyItemType _sIType = ExMethod.Convert2EnumType<StudyItemType>(_sItemArray[i]);
            studyItemCountMap.Add(_sIType, LocalInfoLogic.m_pIns.GetInt(_sItemArray[i], 0));
        }
    }

    public int GetItemCount(StudyItemType _studyItemType)
    {
        return ExMethod.GetValueByKey<StudyItemType, int>(studyItemCountMap, _studyItemType);
    }

    public bool UseItem(StudyItemType _studyItemType, int _countUse = 1)
    {
        // Spends only when the full amount is available: with 3 held, UseItem(t, 5) logs an error
        // and returns false, leaving 3.
        if (GetItemCount(_studyItemType) >= _countUse)
        {
            studyItemCountMap[_studyItemType] -= _countUse;
            LocalInfoLogic.m_pIns.SetInt(_studyItemType.ToString(), studyItemCountMap[_studyItemType]);
            return true;
        }
        else
        {
            MyDebug.LogError("Study Item "+_studyItemType.ToString()+" Not Enough!!");
            return false;
        }
    }

    public bool AddItem(StudyItemType _studyItemType, int _itemCount = 1, bool _forceGet = true)
    {
        if (studyItemCountMap.ContainsKey(_studyItemType))
        {
            // Past the cap it either clamps or refuses: with 995 held and 10 added, _forceGet true
            // stores 999 and returns true; false logs, returns false and keeps 995.
            if (studyItemCountMap[_studyItemType] + _itemCount <= MaxCount)
            {
                studyItemCountMap[_studyItemType] += _itemCount;
                LocalInfoLogic.m_pIns.SetInt(_studyItemType.ToString(), studyItemCountMap[_studyItemType]);
                return true;
            }
            else
            {
                if (_forceGet)
                {
                    studyItemCountMap[_studyItemType] = MaxCount;
                    LocalInfoLogic.m_pIns.SetInt(_studyItemType.ToString(), MaxCount);
                    return true;
                }
                else
                {
                    MyDebug.LogError("Cur Study Item of This Type Has Been Max Count!!");
                    return false;
                }
            }
        }
        else
        {
            // Reached only for a type missing from the map; the count is stored without a MaxCount
            // check and without a local-storage write.
            studyItemCountMap.Add(_studyItemType, _itemCount);
            return true;
        }
    }
}
