/*
 * Scene singleton, set in Awake, that applies a speed-change zone to the player. StartAccelerate
 * saves the run speed into SpeedBack, sets the zone speed and records the run length at start.
 * Each unpaused frame checks whether ZDistance more has been run; StopAccelerate then restores
 * SpeedBack and unlocks SpeedManager. Accelerate and decelerate zones share this path and differ
 * only in which counters they bump.
 */
using UnityEngine;

public class AccelerateTrickLogic : MonoBehaviour
{
    public static AccelerateTrickLogic m_pIns = null;

    public bool BInAccelerateState;

    public float SpeedBack
    {
        get;
        private set;
    }

    public float DisWhenAccelerate;
    public float ZDistance;

    public bool InDashWhenStart = true;

    void Awake()
    {
        m_pIns = this;
    }

    public void RestoreSpeed()
    {
        if (BInAccelerateState)
        {
            StopAccelerate();
        }
    }

    public void StartAccelerate(float _zSpeed, float _zDistance, float _speedFactor)
    {
        // Entering a zone while one is active first restores the saved speed, so SpeedBack below
        // holds the speed from before the previous zone.
        if (BInAccelerateState)
        {
            RoleControl.m_pIns.m_runSpeed = SpeedBack;
            //解锁
            SpeedManager.m_pIns.UnLockSpeed();
        }

        // Any bounce speed change is undone before this one is applied.
        BounceTrickLogic.m_pIns.RestoreSpeed();

        ZDistance = _zDistance;
        // Both branches set the zone speed; only the non-dash branch also locks SpeedManager with
        // the factor.
        if (RoleControl.m_pIns.m_bDash)
        {
            InDashWhenStart = true;
            SpeedBack = RoleControl.m_pIns.m_runSpeed;
            RoleControl.m_pIns.m_runSpeed = _zSpeed;
        }
        else
        {
            InDashWhenStart = false;
            SpeedBack = RoleControl.m_pIns.m_runSpeed;
            RoleControl.m_pIns.m_runSpeed = _zSpeed;
            //龙卷风增速
            SpeedManager.m_pIns.LockSpeed(_speedFactor);
        }

        BInAccelerateState = true;
        RoleControl.m_pIns.BInAccelerateState = true;

        RoleControl.m_pIns.ShowAcceEff();

        // Example: starting at run length 120 with ZDistance 30, checkEndThisAccelerate stops the
        // zone once the length reaches 150.
        DisWhenAccelerate = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
    }

    public void StartAccelerate(AccelerateTrick _accelerateTrick)
    {
        StartAccelerate(_accelerateTrick.ZSpeed, _accelerateTrick.ZDistance, _accelerateTrick.SpeedFactor);

        AchieveCollectManager.Instance.UpdateItem(AchieveType.Achieve_Trigger_Accelerate);
        GameRunningData.m_pIns.CurAchieveStatis.TriggerAccelerate++;
    }

    public void StartDecelerate(DecelerateTrick _decelerateTrick)
    {
        //普通加速/减速状态
        StartAccelerate(_decelerateTrick.ZSpeed, _decelerateTrick.ZDistance, _decelerateTrick.SpeedFactor);

        AchieveCollectManager.Instance.UpdateItem(AchieveType.Achieve_Trigger_Decelerate);
        GameRunningData.m_pIns.CurAchieveStatis.TriggerDecelerate++;
    }

    public void StopAccelerate()
    {
        RoleControl.m_pIns.m_runSpeed = SpeedBack;
        InDashWhenStart = true;

        //解锁
        SpeedManager.m_pIns.UnLockSpeed();

        BInAccelerateState = false;
        RoleControl.m_pIns.BInAccelerateState = false;

        RoleControl.m_pIns.HideAcceEff();
    }

    // Update is called once per frame
    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        checkEndThisAccelerate();
    }

    private void checkEndThisAccelerate()
    {
        if (BInAccelerateState &&
            DisWhenAccelerate + ZDistance <= RoleRunLogic.m_pIns.CurStatisticsInfo.Length)
        {
            StopAccelerate();
        }
    }

    //Reset
    public void Reset()
    {
        // Unlike StopAccelerate, this clears state without restoring the run speed or hiding the
        // effect.
        InDashWhenStart = true;

        SpeedManager.m_pIns.UnLockSpeed();

        BInAccelerateState = false;
        RoleControl.m_pIns.BInAccelerateState = false;

        SpeedBack = 0;
        DisWhenAccelerate = 0;
    }
}
