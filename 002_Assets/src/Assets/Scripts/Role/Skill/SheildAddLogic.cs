/*
 * Runs the ShieldAdd skill's countdown: when the TimeCounter set by InitTimer fires, it asks
 * RoleRunLogic to use an ICPShield item with the skill value. The expected order is InitTimer,
 * StartTimer, DriverTimer each frame, then FinishTimer. Start and finish do nothing unless the
 * role has ShieldAdd, and ticks stop while the game is paused.
 */
using GameLogicNew.ItemLogic;
using UnityEngine;

public class SheildAddLogic
{
    private TimeCounter curSkillTimer;
    private TimeCounter cacheSkillTimer;

    public void InitTimer(ShieldAdd _shieldAdd)
    {
        var tSkillEV = _shieldAdd.SkillEV;
        if (curSkillTimer == null)
        {
            if (cacheSkillTimer == null)
            {
                // The timer gets the full value while the item call truncates it, so 2.7 becomes
                // 2.
                curSkillTimer = new TimeCounter(tSkillEV, () => { RoleRunLogic.m_pIns.UseItem(ItemType.ICPShield, -1, (int)tSkillEV); });
            }
            else
            {
                curSkillTimer = cacheSkillTimer.Reset(tSkillEV, () => { RoleRunLogic.m_pIns.UseItem(ItemType.ICPShield, -1, (int)tSkillEV); });
                cacheSkillTimer = null;
            }
        }
        else
        {
            curSkillTimer = curSkillTimer.Reset(tSkillEV, () => { RoleRunLogic.m_pIns.UseItem(ItemType.ICPShield, -1, (int)tSkillEV); });
        }
    }

    public void StartTimer()
    {
        if (!RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ShieldAdd)) return;
        if (curSkillTimer != null) curSkillTimer.StartTick();
    }

    public void DriverTimer()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        if (curSkillTimer != null)
        {
            curSkillTimer.Tick(Time.deltaTime);
        }
    }

    public void FinishTimer()
    {
        if (!RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ShieldAdd)) return;
        if (curSkillTimer != null)
        {
            // The finished timer is kept so the next InitTimer resets it rather than allocating a
            // new one.
            cacheSkillTimer = curSkillTimer;
            cacheSkillTimer.FinishTick();
            curSkillTimer = null;
        }
    }

    public float OnShieldRunning()
    {
        return ((AddHpSecond)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.AddHpSecond)).SkillEV;
    }

    public void OnShieldEnd()
    {
        // Restarts the current timer, so the shield comes round again.
        StartTimer(); //第二次
    }

    public void FinishCurSheild()
    {
        FinishTimer();
    }
}
