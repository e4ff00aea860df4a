/*
 * Applies a pickup's buff to the hero by looking up its type in a map of actions: coin count goes
 * to AddCoin and score to UpdateScore, with BValue truncated to int.
 */
using System;
using System.Collections.Generic;

// 主角拾取物的Buff：金币数 / 分数(与 PKSI4NPCManager 对NPC的处理相同)
public class SI4HeroManager
{
    public static readonly SI4HeroManager m_pIns = new SI4HeroManager();

    private IDictionary<BuffType, Action<float>> buffAffectMap;

    private SI4HeroManager()
    {
        buffAffectMap = new Dictionary<BuffType, Action<float>> {
            { BuffType.COIN_NUM, (_param) => { RoleRunLogic.m_pIns.AddCoin((int)_param); } },
            { BuffType.SCORE_NUM, (_param) => { RoleRunLogic.m_pIns.UpdateScore((int)_param); } }
        };
    }

    public void GiveHeroBuff(StudyItems _buffInfo)
    {
        // Types outside the map throw KeyNotFoundException.
        buffAffectMap[_buffInfo.BType](_buffInfo.BValue);
    }
}
