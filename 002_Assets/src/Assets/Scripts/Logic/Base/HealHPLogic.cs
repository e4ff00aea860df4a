/*
 * Heals the player one HP per timer period while the AddHpSecond skill is active. The period is
 * that skill's SkillEV. Call order is InitHealTimer, then StartHealTimer, then DriveHealTimer
 * every frame, then EndHealHPTimer or FinishHealHPTimer. FinishHealHPTimer keeps the stopped timer
 * in cacheSkillTimer, so the next InitHealTimer reuses it through Reset instead of allocating a
 * new one.
 */
using UnityEngine;

public class HealHPLogic
{
    private TimeCounter curSkillTimer;
    private TimeCounter cacheSkillTimer;

    public HealHPLogic()
    {
    }

    public void InitHealTimer()
    {
        // The explicit cast throws if the returned skill is not an AddHpSecond.
        float timerLen = ((AddHpSecond)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.AddHpSecond)).SkillEV;
        if (null == curSkillTimer)
        {
            if (null == cacheSkillTimer)
            {
                curSkillTimer = new TimeCounter(timerLen, healHP);
            }
            else
            {
                curSkillTimer = cacheSkillTimer.Reset(timerLen, healHP);
                cacheSkillTimer = null;
            }
        }
        else
        {
            curSkillTimer = curSkillTimer.Reset(timerLen, healHP);
        }
    }

    public void StartHealTimer()
    {
        if (curSkillTimer != null)
        {
            curSkillTimer.StartTick();
        }
    }

    public void DriveHealTimer()
    {
        // No time passes while the game is paused.
        if (GameUIController.m_pIns.m_PauseGame) { return; }
        if (curSkillTimer != null)
        {
            curSkillTimer.Tick(Time.deltaTime);
        }
    }

    private void healHP()
    {
        // Healing is skipped at full HP.
        if (!RoleRunLogic.m_pIns.IsMaxHP())
            RoleRunLogic.m_pIns.HealHP(1);
    }

    public void EndHealHPTimer()
    {
        if (curSkillTimer != null)
        {
            curSkillTimer.FinishTick();
        }
    }

    public void FinishHealHPTimer()
    {
        if (curSkillTimer != null)
        {
            cacheSkillTimer = curSkillTimer;
            cacheSkillTimer.FinishTick();
            curSkillTimer = null;
        }
    }
}
