/*
 * Switches an NPC to a trick's run speed and puts its old speed back once that NPC's statistics
 * length has grown by ZDistance. StartAccelerate stores the current RunSpeed in SpeedBack and
 * locks the speed manager's factor unless the NPC was already dashing. Update checks the distance
 * on every unpaused frame and calls StopAccelerate, which restores the speed and unlocks.
 * Acceleration and deceleration tricks take the same path with their own values.
 */
using UnityEngine;

// NPC 踩到加速/减速机关：改变跑速并锁定速度倍率，跑过 ZDistance 距离后恢复(同主角的 AccelerateTrickLogic)
public class NPCAccelerateTrickLogic : MonoBehaviour
{
    public PKControl CurCtrl;
    public bool BInAccelerateState;

    public float SpeedBack
    {
        get;
        private set;
    }

    public float DisWhenAccelerate;
    public float ZDistance;
    public bool InDashWhenStart = true;

    private float curLength
    {
        get { return PKLogic.m_pIns.CurNPCMap[CurCtrl.CurNPCType].CurStatisticsInfo.Length; }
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
        // A second trick before the first ends puts the saved speed back and releases the lock
        // first, so SpeedBack below captures the pre-trick speed rather than the first trick's.
        if (BInAccelerateState)
        {
            CurCtrl.RunSpeed = SpeedBack;
            CurCtrl.CurSpeedManager.UnLockSpeed();
        }

        CurCtrl.CurBounceLogic.RestoreSpeed();

        ZDistance = _zDistance;
        SpeedBack = CurCtrl.RunSpeed;
        CurCtrl.RunSpeed = _zSpeed;
        InDashWhenStart = CurCtrl.BeInDash;
        if (!InDashWhenStart)
        {
            CurCtrl.CurSpeedManager.LockSpeed(_speedFactor);
        }

        BInAccelerateState = true;
        CurCtrl.BInAccelerateState = true;
        // Distance counts from here: starting at length 120 with ZDistance 30 ends once length
        // reaches 150.
        DisWhenAccelerate = curLength;
    }

    public void StartAccelerate(AccelerateTrick _accelerateTrick)
    {
        StartAccelerate(_accelerateTrick.ZSpeed, _accelerateTrick.ZDistance, _accelerateTrick.SpeedFactor);
    }

    public void StartDecelerate(DecelerateTrick _decelerateTrick)
    {
        StartAccelerate(_decelerateTrick.ZSpeed, _decelerateTrick.ZDistance, _decelerateTrick.SpeedFactor);
    }

    public void StopAccelerate()
    {
        CurCtrl.RunSpeed = SpeedBack;
        InDashWhenStart = true;
        CurCtrl.CurSpeedManager.UnLockSpeed();

        BInAccelerateState = false;
        CurCtrl.BInAccelerateState = false;
    }

    void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        if (BInAccelerateState && DisWhenAccelerate + ZDistance <= curLength)
        {
            StopAccelerate();
        }
    }

    public void Reset()
    {
        // Unlike StopAccelerate, this leaves RunSpeed untouched and clears SpeedBack.
        InDashWhenStart = true;
        CurCtrl.CurSpeedManager.UnLockSpeed();

        BInAccelerateState = false;
        CurCtrl.BInAccelerateState = false;

        SpeedBack = 0;
        DisWhenAccelerate = 0;
    }
}
