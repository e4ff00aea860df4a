/*
 * Runs one chasing boss encounter as a status machine driven by the hero's distance to the boss
 * body moved by DeathControl. InitFirstStart loads the boss config and arms Distancer, and
 * FirstStart starts it. When Distancer passes its threshold, StartAppear spawns the boss ahead.
 * commonStatusLogic then moves it through MiddleAppear, Appear and NormalAppear as the gap closes,
 * sets the boss run speed from the hero's, and sends it away once Timer expires or an HP segment
 * is broken. BeAttack feeds ComputeDamage, which splits accumulated damage across the configured
 * HP segments, drops rewards and triggers fall, run-away or death. On the first appearance
 * LateUpdate flies the camera to the boss and back while the game is paused.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;

/// <summary>
/// Most state fields are serialized privately, so they show in the Inspector while only this class
/// can write them through private setters.
/// </summary>
public class BossLogic : MonoBehaviour
{
    /// <summary>
    /// Key into BossConfigInfo.ConfigInfoMap; set by init and passed back to the config for every
    /// reward roll.
    /// </summary>
    public ConfigBossType CurBType;
    public Animation Anim;
    public AudioClip BeAttackClip;
    public AudioClip DieClip;
    public AudioClip TauntClip;
    /// <summary>
    /// Anchor handed to ShowHPTip so each damage number appears at this transform.
    /// </summary>
    public Transform HPTrans;
    /// <summary>
    /// Index into ExRewardConditionLst of the next extra-reward damage threshold; it advances by
    /// one per extra drop and is reset to 0 by init.
    /// </summary>
    private int lastExRewardIndex = 0;

    /// <summary>
    /// Zero-based index of the HP segment that SumHurt has reached. It also selects which
    /// RunAwayTime and RunAwayDistance config values apply.
    /// </summary>
    [SerializeField]
    private int curPeriod = 0;
    public int CurPeriod
    {
        get { return curPeriod; }
        private set { curPeriod = value; }
    }

    /// <summary>
    /// Damage dealt inside the current segment, i.e. SumHurt minus the sizes of all earlier
    /// segments.
    /// </summary>
    [SerializeField]
    private int curPeriodHurt = 0;
    public int CurPeriodHurt
    {
        get { return curPeriodHurt; }
        private set { curPeriodHurt = value; }
    }

    /// <summary>
    /// Total damage since init; only ComputeDamage adds to it, and it can exceed AllHP on the
    /// killing hit.
    /// </summary>
    [SerializeField]
    private int sumHurt = 0;
    public int SumHurt
    {
        get { return sumHurt; }
        private set { sumHurt = value; }
    }

    /// <summary>
    /// Stay-on-screen counter: Appear resets it with the period's RunAwayTime, and Update advances
    /// it and starts the run-away when it passes Condition.
    /// </summary>
    [SerializeField]
    private Counter timer;
    public Counter Timer
    {
        get { return timer; }
        private set { timer = value; }
    }

    /// <summary>
    /// Gap counter between appearances: commonStatusLogic calls StartAppear once its value passes
    /// Condition; RunAway and InitFirstStart re-arm it with a randomized distance.
    /// </summary>
    [SerializeField]
    private Counter distancer;
    public Counter Distancer
    {
        get { return distancer; }
        private set { distancer = value; }
    }

    public void SetTutorialDistance()
    {
        // Puts the counter 20 below its threshold, so the boss appears as soon as the counter
        // gains a little more than 20.
        Distancer.CounterObj = Distancer.Condition - 20;
    }

    [SerializeField]
    private int curHP;
    public int CurHP
    {
        get { return curHP; }
        set
        {
            // Clamps at 0 so the HP bar never goes negative when the last hit overshoots; SumHurt
            // still records the full damage.
            if (value < 0)
            {
                value = 0;
            }
            curHP = value;
        }
    }

    /// <summary>
    /// Sum of all HP segments, computed once in init; the death check compares SumHurt against it.
    /// </summary>
    [SerializeField]
    private int allHP = 0;
    public int AllHP
    {
        get { return allHP; }
        private set { allHP = value; }
    }

    /// <summary>
    /// Number of HP segments in the config; CurPeriod stays below it.
    /// </summary>
    [SerializeField]
    private int periodCount = 0;
    public int PeriodCount
    {
        get { return periodCount; }
        private set { periodCount = value; }
    }

    [SerializeField]
    private BossStatus _bStatus;
    public BossStatus BStatus
    {
        get { return _bStatus; }
        set { _bStatus = value; }
    }
    /// <summary>
    /// Static, so it is shared by every instance; SwitchAnimPlay("Die") sets it to true and nothing
    /// here clears it.
    /// </summary>
    public static bool bossDeadth = false;

    /// <summary>
    /// Stages run in order StartAppear, MiddleAppear, Appear, NormalAppear, then StartRunAway,
    /// Dismiss; Dead ends the cycle. Values start at 1.
    /// </summary>
    public enum BossStatus
    {
        StartAppear = 1,
        MiddleAppear,
        Appear,
        NormalAppear,
        StartRunAway,
        Dismiss,    //整个Boss都不存在了
        Dead,
    }

    /// <summary>
    /// Builds each segment's share of AllHP, last segment first. For segments 100, 200 and 300
    /// (AllHP 600) the list is 0.5, 0.333, 0.167.
    /// </summary>
    public IList<float> GetSegmentPosLst()
    {
        IList<float> lst = new List<float>();
        for (int index = PeriodCount - 1; index >= 0; index--)
        {
            lst.Add(BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap[index] / AllHP);
        }

        return lst;
    }


    /// <summary>
    /// Config for the current boss; every property read goes through it, so any method other than
    /// init needs init to have run first.
    /// </summary>
    private BossInfo BossInfoObj;
    [SerializeField]
    private BossType curBossType;
    /// <summary>
    /// Counts Appear calls; only the first (value 0) plays the camera intro. InitFirstStart can
    /// preset it so a resumed fight skips the intro.
    /// </summary>
    private int appearCount = 0;
    #region 变量用途初始化
    //================================Animation Temp============================================
    //动画播放时间
    private readonly float timeLength = 1.2f;
    //有关相机动画的设置Info
    private bool cameraStartAnimFlag = false;
    //相机追回来的时间
    private readonly float restoreTimeLength = 0.7f;
    //还原相机动画开启标识
    private bool cameraRestoreAnimFlag = false;
    //记录playAnim开始之前的camera信息
    private bool storeInfoFlag = false;
    /// <summary>
    /// Camera position when the intro starts; both the restore target and the reference height for
    /// vertical moves.
    /// </summary>
    private Vector3 cameraOriPos;
    /// <summary>
    /// Fixed point the intro camera flies to, computed on the intro's first frame.
    /// </summary>
    private Vector3 cameraShouldPos;
    /// <summary>
    /// Stored with the other camera data, but the camera animations here rotate toward
    /// adjustCameraRot rather than back to this value.
    /// </summary>
    private Quaternion cameraOriRot;
    //Boss出现的时候对应的镜头偏移
    private readonly Vector3 adjustPos = new Vector3(0, 1, 0);
    //调整Camera的旋转角度信息
    private readonly Vector3 adjustCameraRot = new Vector3(-17f, 0, 0);
    /// <summary>
    /// Lerp factor per second: each frame moves the rotation a deltaTime * rate fraction of the
    /// remaining angle.
    /// </summary>
    private readonly float cameraRotRate = 3.0f;
    //调整Boss的旋转角度信息
    private readonly float bossRotRate = 9.0f;
    //适当调整相机y位置
    private readonly Vector3 adjustCameraPos = new Vector3(0, 0, 3f);
    //调整Death的偏移信息
    private Vector3 offsetPos;
    /// <summary>
    /// Squared distance from the previous restore frame; -1 marks that the restore has not taken
    /// its first step yet.
    /// </summary>
    private float lastSqlMagnitude = -1;
    //==================================================================================
    //星级目标
    private IDictionary<BossType, LEVEL_GOAL_TYPE> bossGoalMap = new Dictionary<BossType, LEVEL_GOAL_TYPE>()
    {
        {BossType.Wolf, LEVEL_GOAL_TYPE.DEFEAT_BOSS_WOLF},
        {BossType.Bald, LEVEL_GOAL_TYPE.DEFEAT_BOSS_QIANG},
        {BossType.Snake, LEVEL_GOAL_TYPE.DEFEAT_BOSS_SNAKE}
    };
    /// <summary>
    /// Coins granted by the death reward, kept so afterDie can show them in the coin buff
    /// animation.
    /// </summary>
    private int bossDropCoins;
    //================================================================================
    private List<GameObject> rewardLst = new List<GameObject>();

    //=================================================================================
    #endregion
    #region Boss出场动画相关的逻辑
    private void init(ConfigBossType _curBossType, BossType _bossType)
    {
        // init may run again for a new fight, so every piece of per-fight state below is rebuilt
        // instead of kept.
        if (BossInfoObj != null)
        {
            BossInfoObj = null;
        }
        curBossType = _bossType;
        CurBType = _curBossType;
        BossInfoObj = BossManager.m_pIns.BossConfigInfo.ConfigInfoMap[CurBType];
        // PeriodValueMap is keyed by segment index 0..Count-1, which ComputeDamage and
        // GetSegmentPosLst rely on.
        PeriodCount = BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap.Count;
        AllHP = 0;
        foreach (var item in BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap)
        {
            // Segment values are truncated to int before summing; with 150.7 and 200.4, AllHP is
            // 350.
            AllHP += (int)item.Value;
        }

        CurHP = AllHP;
        CurPeriod = 0;
        SumHurt = 0;
        lastExRewardIndex = 0;
        CurPeriodHurt = 0;
        // Fresh counters drop any progress left over from a previous fight.
        Timer = new Counter(0);
        Distancer = new Counter(0);
        // Starts as Dismiss, so the boss cannot be hit and shows no HP until Distancer triggers
        // StartAppear.
        BStatus = BossStatus.Dismiss;
        initAnim();
        // Boss attacks stay off until the boss reaches the Appear stage in commonStatusLogic.
        BossAttackInfoManager.m_pIns.StartCDCountFlag = false;
    }
    #endregion

    #region 逻辑处理
    /// <summary>
    /// Damage is ignored unless CanBeAttack allows it. The AVOID skill dodges 30 of 100 rolls
    /// (0–29), and a dodged hit deals no damage. The HURT skill also hits the hero when the roll is
    /// below HPPercent()*50; at 0.8 that is rolls 0–39, and the boss still takes the damage.
    /// </summary>
    public virtual void BeAttack(int inDamage)
    {
        if (CanBeAttack() == false)
        {
            return;
        }

        if (BossInfoObj.BSType == BossSkillType.AVOID)
        {
            int randomVal = UnityEngine.Random.Range(0, 100);
            if (randomVal < 30)
            {
                SoundController.m_pIns.PlaySound(BossViewLogic.m_pIns.AvoidClip, false);
                var avadeEffectObj = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.AvoidEffectType, false);
                // Parented to the boss so the dodge effect follows it while it runs.
                avadeEffectObj.transform.parent = transform;
                avadeEffectObj.transform.localPosition = new Vector3(0f, 1f, 0);
                avadeEffectObj.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
                //非正常攻击
                return;
            }
        }
        else if (BossInfoObj.BSType == BossSkillType.HURT)
        {
            int randomVal = UnityEngine.Random.Range(0, 100);
            if (randomVal < RoleRunLogic.m_pIns.HPPercent() * 50)
            {
                MyDebug.LogError("Hero Be Hurt Too This Time !!!!!");
                MyDebug.LogError("Play Effect And Sound For This!!!!");
                RoleRunLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER, 1);

                SoundController.m_pIns.PlaySound(BossViewLogic.m_pIns.HeroBeAttackClip, false);

                var heroAttackEffectObj = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.HeroBeAttackEffectType, false);
                heroAttackEffectObj.transform.parent = transform;
                heroAttackEffectObj.transform.localPosition = new Vector3(0f, 1.2f, -0.3f);
                heroAttackEffectObj.transform.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        else
        {
        }

        // Reached for every hit that was not dodged.
        ComputeDamage(inDamage);
    }
    /// <summary>
    /// Only the two on-screen stages accept hits; StartAppear and MiddleAppear do not, even though
    /// the boss is already visible.
    /// </summary>
    public virtual bool CanBeAttack()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return false;
        }

        if (BStatus == BossStatus.NormalAppear || BStatus == BossStatus.Appear)
        {
            return true;
        }

        return false;
    }
    /// <summary>
    /// Forces an approaching or on-screen boss to leave; does nothing if it is already leaving,
    /// gone or dead.
    /// </summary>
    public virtual void Revive()
    {
        if (BStatus != BossStatus.StartRunAway && BStatus != BossStatus.Dismiss && BStatus != BossStatus.Dead)
        {
            StartRunAway();
        }
    }
    /// <summary>
    /// Stopping Timer keeps Update from calling this again every frame. The boss then runs at
    /// double speed until it is 50 units ahead, where RunAway finishes the exit.
    /// </summary>
    public virtual void StartRunAway()
    {
        Timer.StopCount();
        BStatus = BossStatus.StartRunAway;
        BossViewLogic.m_pIns.PeriodShow(3);
    }
    /// <summary>
    /// Ends an appearance: re-arms Distancer with a fresh randomized distance for the current
    /// period, moves the body off-stage and enters Dismiss.
    /// </summary>
    public virtual void RunAway()
    {
        Distancer.Reset(getRunAwayDis());
        Distancer.StartCount();

        //中速音乐
        MusicController.m_pIns.PlayMusicByIndex(2);
        GameRunningData.m_pIns.UpdateMusicVolume(0.35f);

        DeathControl.m_pIns.MoveToFarAway();
        BStatus = BossStatus.Dismiss;
    }
    /// <summary>
    /// Starts the on-screen countdown with the current period's RunAwayTime, so later segments can
    /// stay for a different time.
    /// </summary>
    public virtual void Appear()
    {
        Timer.Reset(BossInfoObj.PropertyMap[BossPropertyType.RunAwayTime].PeriodValueMap[CurPeriod]);
        Timer.StartCount();

        BStatus = BossStatus.MiddleAppear;
        if (appearCount == 0)
        {
            // The first appearance gets the camera intro, which pauses the game; later ones only
            // show the period banner.
            CallBackCameraAnim();
        }
        else
        {
            BossViewLogic.m_pIns.PeriodShow(2);
        }
        appearCount++;

        //记录当前Boss出来的次数
        BossLogicManager.m_pIns.AddPlayCount(curBossType);
    }
    /// <summary>
    /// Pausing stops Update, but LateUpdate still runs the camera animation, so the fly-in plays
    /// over a frozen game.
    /// </summary>
    public void CallBackCameraAnim()
    {
        GameUIController.m_pIns.PauseGame(true);
        CameraFocus.BossAnimStart = true;
        playCameraSetAnim();
    }
    /// <summary>
    /// From NormalAppear the boss can be hit and keeps pace with the hero.
    /// </summary>
    public virtual void RealAppear()
    {
        BStatus = BossStatus.NormalAppear;
    }
    /// <summary>
    /// Called when the camera restore finishes; it unpauses the game and clears the flag set by
    /// CallBackCameraAnim.
    /// </summary>
    private void continueAppearLogic()
    {
        GameUIController.m_pIns.PauseGame(false);
        CameraFocus.BossAnimStart = false;
        BossViewLogic.m_pIns.PeriodShow(2);
    }
    #endregion

    #region 镜头动画逻辑
    /// <summary>
    /// The flag is consumed by LateUpdate each frame until cameraRestoreAnim clears it.
    /// </summary>
    private void playCameraResetAnim()
    {
        cameraRestoreAnimFlag = true;
        DeathControl.m_pIns.HideObstacles(false);
    }
    /// <summary>
    /// Obstacles are hidden while the camera flies out and are shown again when it flies back.
    /// </summary>
    private void playCameraSetAnim()
    {
        cameraStartAnimFlag = true;
        DeathControl.m_pIns.HideObstacles(true);
    }
    /// <summary>
    /// Clears any half-finished camera animation left from an earlier fight.
    /// </summary>
    private void initAnim()
    {
        cameraStartAnimFlag = false;
        cameraRestoreAnimFlag = false;
        storeInfoFlag = false;
        CameraFocus.BossAnimStart = false;
    }
    /// <summary>
    /// On its first frame it stores the camera's start pose and a fixed target offset by the
    /// boss–hero gap plus adjustments, at boss height plus 1. Each frame it moves tempDis.magnitude
    /// / 1.2 per second along tempDis. For a 12-unit gap that is 10 units per second, so the trip
    /// takes about 1.2 s.
    /// </summary>
    private void cameraAnim()
    {
        Transform cameraTrans = CameraController.m_pIns.transform;
        Vector3 tempDis;
        if (storeInfoFlag == false)
        {
            offsetPos = CameraFocus.m_pIns.OffsetPos;
            tempDis = DeathControl.m_pIns.transform.position - RoleControl.m_pIns.transform.position + adjustCameraPos + offsetPos;
            cameraOriPos = cameraTrans.position;
            cameraShouldPos = cameraOriPos + tempDis;
            cameraShouldPos.y = DeathControl.m_pIns.transform.position.y + adjustPos.y;
            cameraOriRot = cameraTrans.localRotation;
            storeInfoFlag = true;
        }
        else
        {
            // The direction is recomputed every frame from the current boss and hero positions,
            // but the destination stays fixed.
            tempDis = DeathControl.m_pIns.transform.position - RoleControl.m_pIns.transform.position + adjustCameraPos + offsetPos;
        }

        // Vertical component always runs from the stored camera height to boss height plus 1,
        // replacing the y from the positions.
        tempDis.y = DeathControl.m_pIns.transform.position.y - cameraOriPos.y + adjustPos.y;
        Vector3 direction = tempDis.normalized;
        float tempSpeed = tempDis.magnitude / timeLength;
        Vector3 range = direction * Time.deltaTime * tempSpeed;
        Vector3 remainDis = cameraShouldPos - cameraTrans.position;

        // Snaps when this frame's step would reach or pass the target, so the camera never
        // overshoots.
        if (range.sqrMagnitude >= remainDis.sqrMagnitude)
        {
            cameraTrans.position = cameraShouldPos;
            cameraStartAnimFlag = false;
            storeInfoFlag = false;
            // The tutorial branch loops the Appear clip and schedules no restore; the camera
            // returns only when playCameraResetAnim runs, for example through
            // CallBackCameraResetAnim.
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
                //播放教学的BOSS动画！！！！！
                GameUIController.m_pIns.PauseGame(true);
                Debug.LogError("TODO:\t\t追上了Boss的提示对话教学！！！！！！！！！！！！！！！！！！！！！！！！你追上了大坏蛋。。。");
                SwitchAnimPlay("TutorialAppear");
            }
            else
            {
                // The normal branch plays Appear, whose Invoke reaches playCameraAndRunAnim and
                // starts the restore.
                playBossShowAnim();
            }
        }
        else
        {
            cameraTrans.position += range;
        }

        // Pitches the camera toward −17°, and turns the boss to the camera's heading shifted by
        // 180° so it faces the camera.
        cameraTrans.localRotation = Quaternion.Lerp(cameraTrans.localRotation, Quaternion.Euler(adjustCameraRot), Time.deltaTime * cameraRotRate);
        Quaternion tmpRot = Quaternion.Euler(cameraTrans.localEulerAngles + new Vector3(0, -180, 0));
        transform.localRotation = Quaternion.Lerp(transform.localRotation, tmpRot, Time.deltaTime * bossRotRate);
    }
    /// <summary>
    /// Moves the camera back with the same per-second speed rule. It stops once the squared
    /// distance to cameraOriPos + offsetPos stops shrinking or fits within one step, then snaps to
    /// cameraOriPos.
    /// </summary>
    private void cameraRestoreAnim()
    {
        Transform cameraTrans = CameraController.m_pIns.transform;
        Vector3 tempDir = RoleControl.m_pIns.transform.position - DeathControl.m_pIns.transform.position - adjustCameraPos;
        tempDir.y = cameraOriPos.y - DeathControl.m_pIns.transform.position.y - adjustPos.y;
        Vector3 direction = tempDir.normalized;
        float tempSpeed = tempDir.magnitude / timeLength;
        Vector3 range = direction * Time.deltaTime * tempSpeed;

        Vector3 dis = cameraOriPos - cameraTrans.position + offsetPos;
        float sqlMagnitude = dis.sqrMagnitude;

        // First frame: there is no earlier distance to compare yet, so it only records one and
        // takes a step.
        if (lastSqlMagnitude < 0)
        {
            lastSqlMagnitude = sqlMagnitude;
            cameraTrans.position += range;
        }
        else if (sqlMagnitude < lastSqlMagnitude && sqlMagnitude > range.sqrMagnitude)
        {
            cameraTrans.position += range;
            lastSqlMagnitude = sqlMagnitude;
        }
        else
        {
            cameraTrans.position = cameraOriPos;
            cameraRestoreAnimFlag = false;
            continueAppearLogic();
            lastSqlMagnitude = -1;
        }

        cameraTrans.localRotation = Quaternion.Lerp(cameraTrans.localRotation, Quaternion.Euler(adjustCameraRot), Time.deltaTime * cameraRotRate);
        // Without the 180° offset the boss turns back to the camera's heading, undoing the
        // face-to-camera turn from the intro.
        Quaternion tmpRot = Quaternion.Euler(cameraTrans.localEulerAngles);
        transform.localRotation = Quaternion.Lerp(transform.localRotation, tmpRot, Time.deltaTime * bossRotRate);
    }
    /// <summary>
    /// Has no pause check, which is what lets the intro animations run while Update is frozen; the
    /// HP bar is refreshed alongside them.
    /// </summary>
    private void LateUpdate()
    {
        //镜头动画！！！！
        if (cameraStartAnimFlag)
        {
            cameraAnim();
            refreshHP();
        }
        if (cameraRestoreAnimFlag)
        {
            cameraRestoreAnim();
            refreshHP();
        }
    }
    public void CallBackCameraResetAnim()
    {
        playCameraResetAnim();
        SwitchAnimPlay("Escape");
    }
    /// <summary>
    /// Reaching the boss counts toward the level's star goal for this boss type.
    /// </summary>
    private void playBossShowAnim()
    {
        SwitchAnimPlay("Appear");
        LevelStatistic.m_pIns.UpdateCurLevelTarget(bossGoalMap[curBossType]);
    }
    #endregion

    #region 开启Boss的一个大状态
    /// <summary>
    /// Stopping Distancer keeps commonStatusLogic from spawning again every frame. The boss spawns
    /// on the next left road segment ahead of the hero, playing its run loop.
    /// </summary>
    public virtual void StartAppear()
    {
        Distancer.StopCount();

        //紧张音乐
        MusicController.m_pIns.PlayMusicByIndex(3);
        GameRunningData.m_pIns.UpdateMusicVolume(0.6f);

        Transform spawnPos = SceneBuilder.m_pIns.m_NextLeftRoad.m_Obj.transform;

        DeathControl.m_pIns.SpawnAtPosition(spawnPos);
        SwitchAnimPlay("Escape");
        BStatus = BossStatus.StartAppear;
        BossViewLogic.m_pIns.ResetPeriod1Flag();
    }
    #endregion

    #region Update 逻辑
    /// <summary>
    /// Order matters. Pause skips everything, time in the air hides HP and freezes Timer, and stray
    /// rewards are still cleaned up after death. Dead skips all remaining status logic.
    /// </summary>
    private void Update()
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        if (BStatus == BossStatus.Dismiss)
        {
            BossViewLogic.m_pIns.HideHP();
        }

        if (FlyControl.m_pIns.BeInAir)
        {
            BossViewLogic.m_pIns.HideHP();
            return;
        }

        collectReward();

        if (BStatus == BossStatus.Dead)
        {
            return;
        }

        // Dead has already returned above, so the else branch runs only for Dismiss.
        if (BStatus != BossStatus.Dead && BStatus != BossStatus.Dismiss)
        {
            refreshHP();
        }
        else
        {
            BossViewLogic.m_pIns.HideHP();
        }

        //最大距离 走
        if (Timer != null)
        {
            // Timer advances only here, so paused or airborne frames do not count toward the stay
            // time.
            Timer.Update(Time.deltaTime);
            // After StartRunAway stops the Timer, this check is not supposed to fire again for the
            // same appearance.
            if (Timer.CountEnd == false && Timer.CounterObj > Timer.Condition)
            {
                StartRunAway();
            }
        }

        commonStatusLogic();
    }
    /// <summary>
    /// Distance gates: within 38 ends StartAppear, within 32 enables boss attacks, and within 12
    /// makes it hittable; 50 or more while leaving dismisses it. While approaching, the boss runs
    /// at 0.6× hero speed so the hero catches up. Once in NormalAppear it runs at 1.4× when closer
    /// than 12, and at hero speed otherwise.
    /// </summary>
    private void commonStatusLogic()
    {
        if (Distancer != null && Distancer.CountEnd == false && Distancer.CounterObj > Distancer.Condition)
        {
            StartAppear();
        }

        if (BStatus == BossStatus.StartAppear)
        {
            DeathControl.m_pIns.m_runSpeed = 0.6f * RoleControl.m_pIns.m_runSpeed;
            float Dis = Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position);
            if (Dis <= 38)
            {
                Appear();
            }
        }
        else if (BStatus == BossStatus.MiddleAppear)
        {
            DeathControl.m_pIns.m_runSpeed = 0.6f * RoleControl.m_pIns.m_runSpeed;
            float Dis = Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position);
            if (Dis <= 32)
            {
                // Boss attack cooldown only counts from this stage until the boss runs away.
                BStatus = BossStatus.Appear;
                //开始计时攻击
                BossAttackInfoManager.m_pIns.StartCDCountFlag = true;
            }
        }
        else if (BStatus == BossStatus.Appear)
        {
            DeathControl.m_pIns.m_runSpeed = 0.6f * RoleControl.m_pIns.m_runSpeed;
            float Dis = Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position);
            if (Dis <= 12)
            {
                RealAppear();
            }
        }
        else if (BStatus == BossStatus.NormalAppear)
        {
            float Dis = Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position);
            if (Dis <= 12)
            {
                DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed * 1.4f;
            }
            else
            {
                DeathControl.m_pIns.m_runSpeed = RoleControl.m_pIns.m_runSpeed;
            }
        }
        else if (BStatus == BossStatus.StartRunAway)
        {
            // Double speed opens the 50-unit gap quickly whatever the hero does.
            DeathControl.m_pIns.m_runSpeed = 2f * RoleControl.m_pIns.m_runSpeed;
            float Dis = Vector3.Distance(DeathControl.m_pIns.transform.position, RoleControl.m_pIns.transform.position);
            if (Dis >= 50)
            {
                RunAway();
                //关闭攻击
                BossAttackInfoManager.m_pIns.StartCDCountFlag = false;
            }
        }
        else if (BStatus == BossStatus.Dismiss)
        {
        }
    }
    /// <summary>
    /// Randomizes the period's base distance by ±50%: a base of 200 gives 100 to 300.
    /// </summary>
    private float getRunAwayDis()
    {
        float tValue = BossInfoObj.PropertyMap[BossPropertyType.RunAwayDistance].PeriodValueMap[CurPeriod];
        return tValue + tValue * UnityEngine.Random.Range(-0.5f, 0.5f);
    }

    #endregion
    #region 初始化的若干逻辑
    /// <summary>
    /// Must precede FirstStart: it loads config, destroys leftover rewards and arms Distancer
    /// without starting it.
    /// </summary>
    public virtual void InitFirstStart(ConfigBossType _curBossType, BossType _bossType, int _appearCount = 0)
    {
        init(_curBossType, _bossType);

        //初始化奖励列表
        initRewardLst();

        appearCount = _appearCount;

        Distancer.Reset(getRunAwayDis());
        // Re-enables the boss body's controller for the new fight.
        DeathControl.m_pIns.ActiveController();
    }
    public virtual void FirstStart()
    {
        Distancer.StartCount();
    }
    #endregion

    #region 奖励逻辑


    /// <summary>
    /// Ordinary-hit drop. The prefab index is the reward enum value minus one, so RewardPrefabLst
    /// must follow DetailRewardType order from value 1. Coin value is _hurt / 5 + 1 in integer
    /// math: 23 damage gives 5.
    /// </summary>
    public virtual void DropReward(int _hurt)
    {
        float tmpValue1 = UnityEngine.Random.Range(0, 100);
        float tmpValue2 = UnityEngine.Random.Range(0, 100);
        KeyValuePair<DetailRewardType, int> dropReward = BossManager.m_pIns.BossConfigInfo.DropReward(CurBType, RewardType.CommonReward, tmpValue1, tmpValue2);
        if (dropReward.Key == DetailRewardType.None)
        {
            MyDebug.LogError("Drop Nothing !!!!");
            return;
        }

        GameObject rewardPrefab = BossLogicManager.m_pIns.RewardPrefabLst[(int)dropReward.Key - 1];
        GameObject rewardObj = GameObject.Instantiate(rewardPrefab) as GameObject;
        // Spawns 1.5 units below the manager's position, where the boss is drawn.
        rewardObj.transform.position = BossLogicManager.m_pIns.transform.position -
            new Vector3(0, 1.5f, 0);

        if (dropReward.Key == DetailRewardType.BigBigBigCoin ||
            dropReward.Key == DetailRewardType.BigBigCoin ||
            dropReward.Key == DetailRewardType.BigCoin ||
            dropReward.Key == DetailRewardType.Coin)
        {
            rewardObj.GetComponent<DropCoin>().m_Value = _hurt / 5 + 1;
            rewardObj.SendMessage("SetState", DropCoinState.Coin_Wait);
        }

        // Tracked so collectReward can destroy it once the hero has passed it.
        rewardLst.Add(rewardObj);
    }
    /// <summary>
    /// Configured drop for falls, extra thresholds and death; the value comes from config instead
    /// of from damage. The death reward spawns nothing and credits coins straight to the hero.
    /// </summary>
    public virtual void DropReward(RewardType _rewardType)
    {
        float tmpValue1 = UnityEngine.Random.Range(0, 100);
        float tmpValue2 = UnityEngine.Random.Range(0, 100);
        KeyValuePair<DetailRewardType, int> dropReward = BossManager.m_pIns.BossConfigInfo.DropReward(CurBType, _rewardType, tmpValue1, tmpValue2);
        if (dropReward.Key == DetailRewardType.None)
        {
            MyDebug.LogError("Drop Nothing !!!!");
            return;
        }

        BossViewLogic.m_pIns.PlayDropRewardSound();
        GameObject rewardPrefab = BossLogicManager.m_pIns.RewardPrefabLst[(int)dropReward.Key - 1];

        // Fall and extra rewards become pickups; a drop that is neither coin nor gem spawns with
        // its prefab defaults.
        if (_rewardType != RewardType.DeathReward)
        {
            GameObject rewardObj = GameObject.Instantiate(rewardPrefab) as GameObject;
            rewardObj.transform.position = BossLogicManager.m_pIns.transform.position -
                new Vector3(0, 1.5f, 0);

            if (dropReward.Key == DetailRewardType.BigBigBigCoin ||
                dropReward.Key == DetailRewardType.BigBigCoin ||
                dropReward.Key == DetailRewardType.BigCoin ||
                dropReward.Key == DetailRewardType.Coin)
            {
                rewardObj.GetComponent<DropCoin>().m_Value = dropReward.Value;
                rewardObj.SendMessage("SetState", DropCoinState.Coin_Wait);
            }
            else if (dropReward.Key == DetailRewardType.BigBigBigGem ||
                dropReward.Key == DetailRewardType.BigBigGem ||
                dropReward.Key == DetailRewardType.BigGem ||
                dropReward.Key == DetailRewardType.Gem)
            {
                rewardObj.GetComponent<DropGem>().m_Value = dropReward.Value;
                rewardObj.SendMessage("SetState", DropGemState.Gem_Wait);
            }
            rewardLst.Add(rewardObj);
        }
        else
        {
            // Stored so afterDie can show the same amount in the coin buff animation.
            bossDropCoins = dropReward.Value;
            RoleRunLogic.m_pIns.AddCoin(bossDropCoins);
            SoundController.m_pIns.PlaySoundByName("Boss Coin", false);
            GameObject bossEff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BOSSCOIN, false);
            bossEff.transform.parent = BossLogicManager.m_pIns.transform;
            bossEff.transform.localPosition = new Vector3(0, -1.7f, 0);
            // Parenting and then detaching positions the effect relative to the boss while leaving
            // it fixed in the world afterwards.
            bossEff.transform.parent = null;

            SoundController.m_pIns.PlaySoundByName("Coins", false);
            GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_GET_COIN, transform.position, Quaternion.identity, false);
            // The pickup effect is handed back to the factory after 0.2 s.
            EffectFactory.m_pInstance.RecycleEffectObj(effectObj, 0.2f);
        }
    }
    /// <summary>
    /// Drops list entries whose objects are already destroyed, and destroys pickups more than 24
    /// units behind the hero on z. index-- re-checks the slot that RemoveAt shifted down.
    /// </summary>
    private void collectReward()
    {
        for (int index = 0; index < rewardLst.Count; index++)
        {
            if (rewardLst[index] == null)
            {
                rewardLst.RemoveAt(index);
                index--;
            }
            else if (rewardLst[index].transform.position.z < RoleControl.m_pIns.transform.position.z - 24)
            {
                GameObject destroyItem = rewardLst[index];
                GameObject.Destroy(destroyItem);
                rewardLst.RemoveAt(index);

                index--;
            }
        }
    }
    /// <summary>
    /// Destroys every reward left from a previous fight and leaves the list empty.
    /// </summary>
    private void initRewardLst()
    {
        for (int index = 0; index < rewardLst.Count; index++)
        {
            if (rewardLst[index] == null)
            {
                rewardLst.RemoveAt(index);
                index--;
            }
            else
            {
                GameObject destroyItem = rewardLst[index];
                GameObject.Destroy(destroyItem);
                rewardLst.RemoveAt(index);

                index--;
            }
        }
    }
    #endregion

    #region BeenAttack

    public void PlayAttackAnim()
    {
        SwitchAnimPlay("Attack");
    }

    /// <summary>
    /// Damage is jittered by up to ±(inDamage/10+3), made non-negative, then raised by 2. For 50,
    /// the offset is −8 to 7 (int Range excludes the top), giving 44 to 59. For 0 the result is 2
    /// to 5, so every hit deals at least 2.
    /// </summary>
    public virtual void ComputeDamage(int inDamage)
    {
        BossAttackInfoManager.m_pIns.OutCallAttack();
        int subNum = inDamage / 10 + 3;
        inDamage += UnityEngine.Random.Range(-1 * subNum, subNum);
        if (inDamage < 0)
        {
            inDamage *= -1;
        }
        inDamage += 2;
        SumHurt += inDamage;
        CurHP -= inDamage;
        refreshHP();

        //显示伤害TIP
        BossViewLogic.m_pIns.ShowHPTip(HPTrans, inDamage.ToString());

        // tempPeriod counts the segments subtracted before subHP goes negative, minus one. With
        // segments 100/200/300 and SumHurt 150, it subtracts 100 and then 200 and stops at period
        // 1. Exactly 100 also yields period 1, because 0 still passes the check.
        float subHP = SumHurt;
        int tempPeriod = -1;
        for (int index = 0; index < BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap.Count; index++)
        {
            if (subHP >= 0)
            {
                subHP -= BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap[index];
                tempPeriod += 1;
            }
            else
            {
                break;
            }
        }

        // Compared before CurPeriod is overwritten; a change means this hit broke a segment.
        bool reFresh = CurPeriod != tempPeriod;
        CurPeriod = tempPeriod >= PeriodCount ? PeriodCount - 1 : tempPeriod;

        float tmpTotalHurt = 0;
        for (int index = 0; index < CurPeriod; index++)
        {
            tmpTotalHurt += BossInfoObj.PropertyMap[BossPropertyType.HP].PeriodValueMap[index];
        }
        // SumHurt 150 in period 1 gives 150 − 100 = 50.
        CurPeriodHurt = (SumHurt - (int)tmpTotalHurt);

        // Breaking a segment or the whole bar takes priority, and that hit gets no ordinary drop.
        if (reFresh || SumHurt >= AllHP)
        {
            if (SumHurt >= AllHP)
            {
                DropReward(RewardType.DeathReward);
                GameObject goldParticle = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DropDieRewardEffectType, false);
                goldParticle.transform.parent = BossLogicManager.m_pIns.transform;
                goldParticle.transform.localPosition = new Vector3(0, 0, -2);
                goldParticle.transform.localRotation = Quaternion.Euler(new Vector3(0, -45, -10));

                // Dead makes Update return right after reward cleanup, and CanBeAttack refuses
                // further hits.
                BStatus = BossStatus.Dead;
                Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Kill_Boss);
                Debug.Log("kill boss!!!");

                DeathControl.m_pIns.PlayDeadAnim();
                SwitchAnimPlay("Die");

                //Boss死亡之后开始播出守卫
                BossLogicManager.m_pIns.isBossTime = false;

                // 能播出守卫砸死了Boss
                ChestMonsterLogicManager.m_pIns.ChanageChestMonsterInfo(0);
            }
            else
            {
                // Each broken segment knocks the boss down and sends it away; it returns in a
                // later appearance using the new period's values.
                DropReward(RewardType.FallReward);

                StartRunAway();
                DeathControl.m_pIns.PlayInjureAnim();
                SwitchAnimPlay("Fall");

                GameObject goldParticle = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DropNormalRewardEffectType, false);
                goldParticle.transform.parent = BossLogicManager.m_pIns.transform;
                goldParticle.transform.localPosition = Vector3.zero;
                goldParticle.transform.localRotation = Quaternion.identity;
            }
        }
        else
        {
            // At most one threshold is passed per hit, in list order. A big hit past two
            // thresholds pays the second on a later hit.
            if (BossInfoObj.ExConditionInfo.ExRewardConditionLst.Count > lastExRewardIndex &&
                SumHurt >= (int)BossInfoObj.ExConditionInfo.ExRewardConditionLst[lastExRewardIndex])
            {
                lastExRewardIndex += 1;
                DropReward(RewardType.ExReward);
                GameObject goldParticle = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DropNormalRewardEffectType, false);
                goldParticle.transform.parent = BossLogicManager.m_pIns.transform;
                goldParticle.transform.localPosition = Vector3.zero;
                goldParticle.transform.localRotation = Quaternion.identity;
            }
            else
            {
                DropReward(inDamage);
            }
            DeathControl.m_pIns.PlayHurtAnim();
            SwitchAnimPlay("Hurt");
        }
    }

    /// <summary>
    /// Bar fill is CurHP / AllHP, and the scale shrinks with z-distance to the camera: 24 units
    /// away gives 12/24 = 0.5.
    /// </summary>
    private void refreshHP()
    {
        float dis = DeathControl.m_pIns.transform.position.z -
            CameraController.m_pIns.transform.position.z;
        BossLogicManager.m_pIns.ShowHP(CurHP * 1f / AllHP, 12 / dis);
    }

    /// <summary>
    /// Once-only clips invoke a follow-up after clip length / speed, usually back to the Escape
    /// loop: a 1.8 s clip at 1.2 speed waits 1.5 s. Invoke uses scaled time, so under the death
    /// slow-motion the wait lasts four times longer in real time.
    /// </summary>
    public void SwitchAnimPlay(string _animName)
    {
        if (_animName.Equals("Hurt"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            Invoke("playRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);

            SoundController.m_pIns.PlaySound(BeAttackClip, false);

            var beAttackEffectObj = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.BeAttackEffectType, false);
            beAttackEffectObj.transform.parent = BossLogicManager.m_pIns.transform;
            beAttackEffectObj.transform.localPosition = new Vector3(0f, 0.35f, 0);
            beAttackEffectObj.transform.localRotation = Quaternion.Euler(new Vector3(150f, 0, 0f));
        }
        else if (_animName.Equals("Die"))
        {
            // The current scale is saved so ResetTimeScale can return to it after the 0.25× slow
            // motion.
            oriTimeScale = Time.timeScale;
            Time.timeScale = TimeScale;
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);
            // A pending return to Escape from an earlier Hurt or Attack would otherwise cut the
            // death clip short.
            CancelInvoke("playRunAnim");
            Invoke("afterDie", Anim[_animName].clip.length / Anim[_animName].speed);

            BossViewLogic.m_pIns.HideAllBossIcon();

            SoundController.m_pIns.PlaySound(DieClip, false);

            var dieEffectObj = EffectFactory.m_pInstance.CreateEffect(BossViewLogic.m_pIns.DieEffectType, false);
            dieEffectObj.transform.parent = BossLogicManager.m_pIns.transform;
            dieEffectObj.transform.localPosition = new Vector3(0f, 0.7f, -0.65f);
            GameObject.Destroy(dieEffectObj, 1.5f);
            bossDeadth = true;
        }
        else if (_animName.Equals("Fall"))
        {
            // A fall reuses the Die clip but afterwards resumes running instead of calling
            // afterDie.
            Anim["Die"].speed = animationSpeed;
            Anim["Die"].wrapMode = WrapMode.Once;
            Anim.CrossFade("Die");
            Invoke("playRunAnim", Anim["Die"].clip.length / Anim["Die"].speed);
        }
        else if (_animName.Equals("Escape"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Loop;
            Anim.CrossFade(_animName);
        }
        else if (_animName.Equals("Appear"))
        {
            Anim[_animName].speed = animationSpeed;
            Anim[_animName].wrapMode = WrapMode.Once;
            Anim.CrossFade(_animName);

            // When the taunt finishes, playCameraAndRunAnim returns the camera and resumes
            // running.
            Invoke("playCameraAndRunAnim", Anim[_animName].clip.length / Anim[_animName].speed);

            SoundController.m_pIns.PlaySound(TauntClip, false);
        }
        else if (_animName.Equals("TutorialAppear"))
        {
            Anim["Appear"].speed = animationSpeed;
            Anim["Appear"].wrapMode = WrapMode.Loop;
            Anim.CrossFade("Appear");

            //增加动画时间和动作的同步
            AnimationEvent animEvent = new AnimationEvent();
            animEvent.time = 1;
            animEvent.functionName = "playAccompanySound";
            Anim["Appear"].clip.AddEvent(animEvent);
        }
        else if (_animName.Equals("Attack"))
        {
            Anim["Attack"].speed = animationSpeed;
            Anim["Attack"].wrapMode = WrapMode.Once;
            Anim.CrossFade("Attack");
            Invoke("playRunAnim", Anim["Attack"].clip.length / Anim["Attack"].speed);
        }
        else if (_animName.Equals("Jump"))
        {
            Anim["Jump"].speed = animationSpeed;
            Anim["Jump"].wrapMode = WrapMode.Once;
            Anim.CrossFade("Jump");
            Invoke("playRunAnim", Anim["Jump"].clip.length / Anim["Jump"].speed);
        }
    }

    private void playAccompanySound()
    {
        SoundController.m_pIns.PlaySound(TauntClip, false);
    }
    private void playRunAnim()
    {
        SwitchAnimPlay("Escape");
    }
    private void playCameraAndRunAnim()
    {
        SwitchAnimPlay("Escape");
        playCameraResetAnim();
    }
    /// <summary>
    /// Runs after the death clip: it clears the stage, shows the coin animation, drops back to the
    /// mid-tempo music and restores time scale.
    /// </summary>
    private void afterDie()
    {
        DeathControl.m_pIns.MoveToFarAway();
        MainPanelLogic.m_pIns.BossCoinBuffAnim(bossDropCoins);

        //中速音乐
        MusicController.m_pIns.PlayMusicByIndex(2);
        GameRunningData.m_pIns.UpdateMusicVolume(0.35f);

        ResetTimeScale();
    }
    #endregion
    #region 播放动画快慢控制
    /// <summary>
    /// Shared playback speed for every clip here; also the divisor in each Invoke delay.
    /// </summary>
    private float animationSpeed = 1.2f;
    /// <summary>
    /// Starts at 1.0, so ResetTimeScale sets normal speed even when no death has run.
    /// </summary>
    private float oriTimeScale = 1.0f;
    /// <summary>
    /// Slow-motion factor applied while the death clip plays.
    /// </summary>
    public readonly float TimeScale = 0.25f;
    public void ResetTimeScale()
    {
        Time.timeScale = oriTimeScale;
    }
    /// <summary>
    /// Restores time scale if the object is destroyed mid-death, so the slow motion does not carry
    /// over.
    /// </summary>
    private void OnDestroy()
    {
        ResetTimeScale();
    }
    #endregion
}
