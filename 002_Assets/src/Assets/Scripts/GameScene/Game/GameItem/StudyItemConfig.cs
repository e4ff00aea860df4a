/*
 * Loads the StudyItems table from "CSV/StudyItems" once at construction and indexes its rows by
 * SIType for lookup through ExMethod.GetValueByKey.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StudyItemConfig {

    private IDictionary<StudyItemType, StudyItems> StudyItemConfigInfoMap;

    public StudyItemConfig()
    {
        StudyItemConfigInfoMap = new Dictionary<StudyItemType, StudyItems>();
        IList<StudyItems> _studyItemLst = CSVTools.LoadAndAnalyse<StudyItems>("CSV/StudyItems");
        for (int i = 0; i < _studyItemLst.Count; i++)
        {
            // Dictionary.Add throws on a repeated SIType, so the table must list each type at most
            // once.
            StudyItemConfigInfoMap.Add(_studyItemLst[i].SIType, _studyItemLst[i]);
        }
    }

    public StudyItems GetStudyItemConfigInfo(StudyItemType _studyItemType)
    {
        StudyItems _tempInfo = ExMethod.GetValueByKey<StudyItemType, StudyItems>(StudyItemConfigInfoMap, _studyItemType);
        return _tempInfo;
    }
}
