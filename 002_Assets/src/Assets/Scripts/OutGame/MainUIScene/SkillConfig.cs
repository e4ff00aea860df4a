/*
 * Builds SkillMap once, in the constructor, from the XML text asset at Resources/XML/Skills. Each
 * Skills/SkillUnit element gives a SkillUnit from its SkillType, Name and Desc attributes. It also
 * gets a level-to-value map from its Skill children's LV and EV attributes. The asset is unloaded
 * after parsing.
 */
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// 技能配置表
/// </summary>
public class SkillConfig
{
    public IDictionary<SkillType, SkillUnit> SkillMap;

    #region MyRegion

    public SkillConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        SkillMap = new Dictionary<SkillType, SkillUnit>();
        var textAsset = (TextAsset)Resources.Load("XML/Skills");
        var xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);
        var selectNodes = xmlDocument.SelectNodes("Skills/SkillUnit");
        XmlElement xmlElem = null;
        for (var i = 0; i < selectNodes.Count; i++)
        {
            xmlElem = (XmlElement)selectNodes[i];
            var skillUnit = new SkillUnit(xmlElem.GetAttributeValue("SkillType", string.Empty),
                xmlElem.GetAttributeValue("Name", string.Empty),
                xmlElem.GetAttributeValue("Desc", string.Empty));

            var levelEVMap = new Dictionary<int, float>();

            var childs = xmlElem.SelectNodes("Skill");
            XmlElement subElem = null;
            for (var j = 0; j < childs.Count; j++)
            {
                subElem = (XmlElement)childs[j];
                // EV is parsed with the invariant culture, so "1.5" reads the same on any locale;
                // a repeated LV within one unit throws from Dictionary.Add.
                levelEVMap.Add(
                    int.Parse(subElem.GetAttributeValue("LV", string.Empty)),
                     float.Parse(subElem.GetAttributeValue("EV", string.Empty), System.Globalization.CultureInfo.InvariantCulture));
            }
            skillUnit.SetLevelEVMap(levelEVMap);
            // A second unit with the same SkillType also throws here.
            SkillMap.Add(skillUnit.CurSkillType, skillUnit);
        }
        Resources.UnloadAsset(textAsset);
    }

    #endregion
}
