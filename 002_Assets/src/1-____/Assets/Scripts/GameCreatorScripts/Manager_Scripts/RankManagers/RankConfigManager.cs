/*
 * Reads the ranking-mode config once, in the private constructor, from the Resources asset
 * XML/RankSystem. The Config element's RDCR, RN2C and RC attributes become the difficulty rule
 * string, RoadNumberToChange and LimitReviveCount. Each Roads/Road element adds a map from its
 * Diff to shape types to road ID lists. GetRoadHardLevel maps a road count to a difficulty through
 * the rule string's three thresholds, and RndRoadID draws a random road ID from the list for that
 * difficulty and shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

public class RankConfigManager
{
    public static RankConfigManager Instance { get { return Singleton<RankConfigManager>.Instance; } }
    #region 构造
    private RankConfigManager() {
        if (HardLevelRoadMap == null) {
            HardLevelRoadMap = new Dictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>>();
            TextAsset ta = (TextAsset)Resources.Load("XML/RankSystem");

            XmlDocument doc = new XmlDocument();
            // With no resolver, the document cannot pull in external entities or DTDs.
            doc.XmlResolver = null;
            doc.LoadXml(ta.text);
            XmlElement configEle = (XmlElement)doc.SelectSingleNode("RankRoot/Config");
            RoadDiffChangeRuleParam = configEle.GetAttribute("RDCR");
            RoadNumberToChange = int.Parse(configEle.GetAttribute("RN2C"));
            LimitReviveCount = int.Parse(configEle.GetAttribute("RC"));

            XmlNodeList xmlList = doc.SelectNodes("RankRoot/Roads/Road");
            XmlElement singleEle = null;
            for (int i = 0; i < xmlList.Count; i++) {
                singleEle = (XmlElement)xmlList[i];
                RoadHardLevel hardLevel = ExMethod.Convert2EnumType<RoadHardLevel>(singleEle.GetAttribute("Diff"));
                IDictionary<RoadShapeType, IList<RoadID>> shapeTypeRoadMap = new Dictionary<RoadShapeType, IList<RoadID>>();
                XmlNodeList xmlList2 = xmlList[i].SelectNodes("Detail");
                XmlElement singleEle2 = null;
                for (int j = 0; j < xmlList2.Count; j++) {
                    singleEle2 = (XmlElement)xmlList2[j];
                    IList<RoadID> roadIDLst = new List<RoadID>();
                    // Track holds ';'-separated road names; empty pieces, such as one after a
                    // trailing ';', are skipped.
                    string[] trackArr = singleEle2.GetAttribute("Track").Split(';');
                    for (int k = 0; k < trackArr.Length; k++) {
                        if (!trackArr[k].Equals(string.Empty)) {
                            roadIDLst.Add(ExMethod.Convert2EnumType<RoadID>(trackArr[k]));
                        }
                    }
                    // Dictionary.Add throws if one Road has two Detail elements with the same
                    // ShapeType; the Add below does the same for two Roads with the same Diff.
                    shapeTypeRoadMap.Add(ExMethod.Convert2EnumType<RoadShapeType>(singleEle2.GetAttribute("ShapeType")), roadIDLst);
                }

                HardLevelRoadMap.Add(hardLevel, shapeTypeRoadMap);
            }
       
            //释放XML
            Resources.UnloadAsset(ta);            
        }
    }
    #endregion

    #region Xml表属性
    public IDictionary<RoadHardLevel, IDictionary<RoadShapeType, IList<RoadID>>> HardLevelRoadMap;

    public string RoadDiffChangeRuleParam{
        get;
        private set;
    }

    public int RoadNumberToChange
    {
        get;
        private set;
    }

    public int LimitReviveCount
    {
        get;
        private set;
    }
    #endregion

    #region 解析难度变迁规则
    private string[] _rdcrArr;
    /// <summary>
    /// The rule string is split once on first use and cached; it needs at least three numeric
    /// entries.
    /// </summary>
    private string[] rdcrArr {
        get {
            if (_rdcrArr == null) {
                _rdcrArr = RoadDiffChangeRuleParam.Split(';');
            }
            return _rdcrArr;
        }
    }

    public RoadHardLevel GetRoadHardLevel(int _roadNum) {
        //简单难度
        if (_roadNum < int.Parse(rdcrArr[0])) {
            return RoadHardLevel.ROAD_SIMPLE;

        }
        //中等难度
        if (_roadNum < int.Parse(rdcrArr[1])) {
            return RoadHardLevel.ROAD_NORMAL;
        }

        //困难难度
        if (_roadNum < int.Parse(rdcrArr[2])) {
            return RoadHardLevel.ROAD_HARD;
        }

        //高等难度
        return RoadHardLevel.ROAD_VERYHARD;
    }
    #endregion

    #region 获取TrackID
    public RoadID RndRoadID(int _roadNum, RoadShapeType _shapeType) {
        RoadHardLevel hardLevel = GetRoadHardLevel(_roadNum);
        int index = 0;
        try {
            // Random.Range with ints excludes the upper bound, giving 0 to Count-1. A missing
            // difficulty or shape throws; the inputs are logged and the exception is rethrown.
            index = UnityEngine.Random.Range(0, HardLevelRoadMap[hardLevel][_shapeType].Count);
        }
        catch (Exception) {
            Debug.Log("Index:" + index + "\t" + hardLevel + "\t" + _shapeType);
            Debug.LogError("生成道路出错!" + hardLevel + "难度中不包含" + _shapeType);
            throw;
        }
        
        return HardLevelRoadMap[hardLevel][_shapeType][index];
    }
    #endregion

    /// <summary>
    /// Renders the map as indented text, one line per shape with its road IDs joined by ';'.
    /// </summary>
    public override string ToString() {
        string result = string.Empty;
        foreach (var hardPair in HardLevelRoadMap) {
            result += hardPair.Key + ":\n";
            foreach (var shapePair in hardPair.Value) {
                result += "\t" + shapePair.Key + ":\n\t\t";
                for (int i = 0; i < shapePair.Value.Count; i++)
                {
                    result += shapePair.Value[i] + ";";
                }
                result += "\n";
            }
            result += "\n";
        }
        return result;
    }
}
