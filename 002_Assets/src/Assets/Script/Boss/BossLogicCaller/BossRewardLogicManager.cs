/*
 * Publishes itself as m_pIns in Awake and hands out a randomly chosen BossRewardLogic from its
 * list, after pointing that entry's Trans at the given transform.
 */
using UnityEngine;
using System.Collections.Generic;

public class BossRewardLogicManager : MonoBehaviour
{
    public List<BossRewardLogic> BossRewardLogicObjLst;

    void Awake()
    {
        m_pIns = this;
    }

    public BossRewardLogic GetBossRewardLogicObj(Transform _trans, object _param = null)
    {
        // The int overload of Range excludes Count, so any entry in the list can be picked.
        BossRewardLogic ins = BossRewardLogicObjLst[UnityEngine.Random.Range(0, BossRewardLogicObjLst.Count)];
        ins.Trans = _trans;
        return ins;
    }

    public static BossRewardLogicManager m_pIns = null;
}
