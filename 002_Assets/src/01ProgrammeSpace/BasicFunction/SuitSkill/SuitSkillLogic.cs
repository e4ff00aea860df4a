/*
 * Holds suit skill hooks for a run, of which only the length-based heal changes any state.
 */
using UnityEngine;
using GameLogicNew;

public class SuitSkillLogic : MonoBehaviour
{
    public static SuitSkillLogic m_pIns = null;

    int lastHeal;

    int reviveCounts = 1;
    int mi = 1;
    void Awake()
    {
        m_pIns = this;
    }

    public bool UseSuitReviveSkill()
    {
        return false;
    }

    /// <summary>
    /// Heals 1 HP each time _length / mi reaches a new high. With mi 1, lengths 3, 3 and 5 heal at
    /// 3 and at 5 only.
    /// </summary>
    public void UseSuitHealHPSkill(int _length)
    {
        int _now = _length / mi;
        if (lastHeal < _now)
        {
            lastHeal = _now;
            RoleRunLogic.m_pIns.HealHP(1);
        }

    }

    public void Reset()
    {
    }
}
