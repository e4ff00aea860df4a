/*
 * Applies a study-item buff to a rival NPC by looking up an action keyed by buff type. Coin buffs
 * add to the NPC's gold, and score buffs add to its bonus score through PKLogic.UpdateScore.
 */
using System;
using System.Collections.Generic;

public class PKSI4NPCManager {

    private IDictionary<BuffType, Action<PKCurNPC, float>> buffAffectMap;

    public PKSI4NPCManager() {
        buffAffectMap = new Dictionary<BuffType, Action<PKCurNPC, float>> {
            {
                BuffType.COIN_NUM,
                (_npc, _param) => {
                    _npc.CurStatisticsInfo.Gold += (int)_param;
                }
            },
            {
                BuffType.SCORE_NUM,
                (_npc, _param) => {
                    PKLogic.m_pIns.UpdateScore(_npc.NPCType4ThisTurn, (int)_param);
                }
            }
        };
    }

    public void GiveNPCBuff(PKCurNPC _npc, StudyItems _buffInfo) {
        // Only COIN_NUM and SCORE_NUM have actions, and each truncates the float BValue to int.
        buffAffectMap.GetValueByKey<BuffType, Action<PKCurNPC, float>>(_buffInfo.BType, null)(_npc, _buffInfo.BValue);
    }
}
