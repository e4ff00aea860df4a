/*
 * Tallies collected study items per item type. In PK mode, each collection also pushes a fruit
 * count or a number count to the main panel's NPC score, depending on whether the active theme is
 * GROPE or COUNTTING.
 */
using System.Collections.Generic;

[System.Serializable]
public class PKItemCollectionManager {

    public IDictionary<StudyItemType,Int> CollectionMap { get; private set; }

    public PKItemCollectionManager() {
        CollectionMap = new Dictionary<StudyItemType, Int>();
    }

    /// <summary>
    /// Adds to an existing tally or starts a new one. The score refresh that follows reads the
    /// collection stored under PKLogic.m_pIns.NPCType, which need not be this instance, and other
    /// themes refresh nothing.
    /// </summary>
    public void CollectItem(StudyItemType _itemType, int _count) {
        if (CollectionMap.ContainsKey(_itemType)) {
            CollectionMap[_itemType] += _count;
        } else {
            CollectionMap.Add(_itemType, (Int)_count);
        }

        if (Singleton<GameModeControl>.Instance.IsInPKMode()) {
            if (PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.GROPE) {
                MainPanelLogic.m_pIns.UpdateNPCScore(
                    StudyItemTool.GetCollectedFruitNum(PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType].CurCollectionInfo.CollectionMap)
                );
            } else if (PKLogic.m_pIns.PKProgressInfoObj.CurThemeID == (int)PKThemeType.COUNTTING) {
                MainPanelLogic.m_pIns.UpdateNPCScore(
                    StudyItemTool.GetCollectedNumerNum(PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType].CurCollectionInfo.CollectionMap)
                );
            }
        }
    }

    public override string ToString() {
        string _str = string.Empty;
        foreach (var _kvp in CollectionMap) {
            _str += _kvp.Key.ToString() + " = " + _kvp.Value + "\t\t";
        }
        return _str;
    }

    /// <summary>
    /// Empties all tallies; PKLogic.NPCReset calls this for every rival when a PK run starts.
    /// </summary>
    public void Reset() {
        CollectionMap.Clear();
    }

}
