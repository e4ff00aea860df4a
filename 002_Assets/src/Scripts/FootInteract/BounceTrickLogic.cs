/*
 * Runs a bounce-trap jump on the player. StartBounce backs up and overrides the run speed and
 * locks SpeedManager unless the player is dashing, then fires a jump and arms a timer. Update
 * advances that timer on unpaused frames and calls StopBounce when it expires, which restores the
 * backup only if one was taken; InDashWhenStart records whether SpeedBack holds a valid backup.
 */
using UnityEngine;

public class BounceTrickLogic : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other scripts reach the component through it.
    /// </summary>
    public static BounceTrickLogic m_pIns = null;

    public bool BInBounceState = false;

    /// <summary>
    /// Zero means no bounce is being timed, and checkEndThisBounce then does nothing.
    /// </summary>
    private float BounceTimeLength = 0f;

    private float timer = 0f;

    public float SpeedBack { get; private set; }
    //进行弹跳陷阱时是否在冲刺状态
    public bool InDashWhenStart = true;

    /// <summary>
    /// 恢复速度
    /// </summary>
    public void RestoreSpeed()
    {
        //被反弹呢~
        if (BInBounceState)
        {
            // BounceTimeLength stays set here, so the timer still calls StopBounce again when it
            // runs out; that later call skips the speed restore because InDashWhenStart is now
            // true.
            StopBounce();
        }
    }
    /// <summary>
    /// 跳转的时候给速度竖直方向赋值，一段时间后还原
    /// </summary>
    /// <param name="_zSpeed">Z轴方向速度</param>
    /// <param name="_yHeight">Y轴方向距离</param>
    /// <param name="_speedFactor">速度系数</param>
    public void StartBounce(float _zSpeed, float _yHeight, float _speedFactor)
    {
        //陷阱太多了，可能在一个陷阱中，再触发另一个，会使得恢复时的速度不对，这里进行处理
        if (BInBounceState && !InDashWhenStart)
        {
            // Undo the running bounce first, otherwise the backup below would store that bounce's
            // speed and write it back at the end.
            RoleControl.m_pIns.m_runSpeed = SpeedBack;
            //解锁速度7
            SpeedManager.m_pIns.UnLockSpeed();
            RoleControl.m_pIns.m_characterState = CharacterState.Running;
        }

        //防止出现加减速同时触发的情况
        AccelerateTrickLogic.m_pIns.RestoreSpeed();

        if (RoleControl.m_pIns.m_bDash)
        {
            InDashWhenStart = true;
        }
        else
        {
            //备份速度~
            InDashWhenStart = false;
            SpeedBack = RoleControl.m_pIns.m_runSpeed;
            RoleControl.m_pIns.m_runSpeed = _zSpeed;
            //锁定速度7
            SpeedManager.m_pIns.LockSpeed(_speedFactor);
        }
        // If GetTimeLength returns 0.4 s for the height, the bounce lasts 0.8 s; resetting timer
        // restarts the count even mid-bounce.
        BounceTimeLength = RoleControl.m_pIns.GetTimeLength(_yHeight) * 2;
        RoleControl.m_pIns.ActiveJump();
        timer = 0f;
        BInBounceState = true;

        RoleControl.m_pIns.ChangeRoleGravity(30);//时间太短跳的有些缓慢，必须特异的修改下落速度
    }

    public void StartBounce(BounceTrick _bounceTrick)
    {
        

        if (GameRunningData.m_pIns.BounceRowType != ROW_TYPE.OLD)
        {
            RoleControl.m_pIns.EndBounce();
        }


        // Row-changing trampolines reset SpeedManager.speed to 1, steer along the trap's forward
        // axis and, when CanChangeRow is false, block sideways input.
        if (_bounceTrick.RowType != ROW_TYPE.OLD)
        {
            SpeedManager.m_pIns.speed = 1;
            RoleControl.m_pIns.MoveDirection = _bounceTrick.transform.forward.normalized;
            GameRunningData.m_pIns.BounceRowType = _bounceTrick._rowType;
            if (!_bounceTrick.CanChangeRow)
            {
                RoleControl.m_pIns.CanHorizontalMove = false;
            }
        }
        StartBounce(_bounceTrick.ZSpeed, _bounceTrick.YHeight, _bounceTrick.SpeedFactor);

        //跳蹦床成就的计数
        if (_bounceTrick.name.Split('(')[0] != "JumpingCastle")
        {
            // Split('(')[0] drops a name suffix such as "(Clone)", so copies of JumpingCastle are
            // also kept out of the achievement count.
            Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Trigger_Bounce);
            GameRunningData.m_pIns.CurAchieveStatis.TriggerBounce++;
        }

        SoundController.m_pIns.PlaySoundByName("Eatfruit", false);
        GameRunningData.m_pIns.BounceTiming = 0f;

    }

    public void StopBounce()
    {
        //恢复速度
        if (!InDashWhenStart)
        {
            RoleControl.m_pIns.m_runSpeed = SpeedBack;
        }
        // Setting the flag makes repeated calls without a new StartBounce skip the restore.
        InDashWhenStart = true;
        //解锁速度7
        SpeedManager.m_pIns.UnLockSpeed();
        RoleControl.m_pIns.m_characterState = CharacterState.Running;
        BInBounceState = false;
    }

    private void Awake()
    {
        m_pIns = this;
    }

    void Update()
    {
        if(GameUIController.m_pIns.m_PauseGame)
        {
            return ;
        }
        checkEndThisBounce();
    }

    /// <summary>
    /// 检查结束这个通道的弹跳
    /// </summary>
    private void checkEndThisBounce()
    {
        if (BounceTimeLength > 0)
        {
            // Strict comparison: the bounce ends on the first unpaused frame after timer exceeds
            // the length.
            if (timer > BounceTimeLength)
            {
                StopBounce();
                timer = 0f;
                BounceTimeLength = 0f;
            }
            else
            {
                timer += Time.deltaTime;
            }

        }
    }

    public void Reset()
    {
        // Setting the flag first makes StopBounce skip the speed restore while still unlocking
        // speed and setting Running.
        InDashWhenStart = true;
        StopBounce();
        BInBounceState = false;
        SpeedBack = 0f;
        BounceTimeLength = 0f;
        timer = 0f;
    }

}
