/*
 * Bundles one rival NPC's state for a turn: its type, pooled GameObject, level and configuration,
 * plus the statistics and item collection. Each new instance starts these fresh, and PKLogic later
 * resets and scores them.
 */
using UnityEngine;

[System.Serializable]
public class PKCurNPC {

    public int NPCLevel;

    public PKCurNPC(PKNPCType _type, GameObject _obj, int _level) {
        NPCType4ThisTurn = _type;
        NPC4ThisTurn = _obj;
        NPCLevel = _level;
        CurStatisticsInfo = new PKStatisticsInfo(0, 0, 0, 0, 0);
        CurCollectionInfo = new PKItemCollectionManager();
    }

    public PKNPCType NPCType4ThisTurn { get; private set; }
    public GameObject NPC4ThisTurn { get; private set; }
    public NPCProperty CurProperty { get; private set; }
    public NPCSetting CurSetting { get; private set; }
    public PKStatisticsInfo CurStatisticsInfo { get; private set; }
    public PKItemCollectionManager CurCollectionInfo { get; private set; }

    /// <summary>
    /// Only drops the reference. PKLogic.RecycleNPC(PKCurNPC) first returns the GameObject to its
    /// pool and then calls this, so a second recycle finds null and is skipped.
    /// </summary>
    public void RecycleNPC() {
        NPC4ThisTurn = null;
    }

    public void SetPropertyInfo(NPCProperty _info) {
        CurProperty = _info;
    }

    public void SetSettingInfo(NPCSetting _info) {
        CurSetting = _info;
    }

    public void SetStatisticsInfo(PKStatisticsInfo _info) {
        CurStatisticsInfo = _info;
    }

    public void SetCollectionInfo(PKItemCollectionManager _info) {
        CurCollectionInfo = _info;
    }

}
