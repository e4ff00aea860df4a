/*
 * Drives a chest monster through each appearance. PrepareChestMonsterStart draws a random
 * distance, and DriveStartAppear counts run distance until the monster spawns. DriveUpdate, called
 * each frame with the player's and the monster's positions, steps through StartAppear,
 * ConstantRate, SlowDownRate and StartRunAway on per-state timers, then dismisses the monster once
 * the gap is large enough. Attacks during the three running states lower HP, and ChestMonsterDead
 * pays out once. The two static flags are shared by every instance.
 */
using System.Collections.Generic;
using UnityEngine;

// 宝箱怪逻辑(挂在宝箱怪模型上)：跑过随机距离后出场，先匀速、再降速、最后加速逃跑；
// 途中收集配置的金币/道具，被打死或被主角撞到时把收集到的东西和死亡奖励交给主角
public class ChestMonsterLogic : MonoBehaviour
{
    /// <summary>
    /// Set on death, so a second kill path in the same appearance pays nothing.
    /// </summary>
    public static bool ChestDead;
    public static bool IsChestMonsterTime;

    public Transform Root;
    public Animation Anim;

    public ChestMonsterState CurState { get; set; }
    public ChestMonsterStatisticsInfo CurStatisticsInfo { get; private set; }
    public ChestMonsterCollectionInfo CurCollectionInfo { get; private set; }
    public SI4ChestManager SI4ChestManager { get; private set; }

    private ChestMonsterLogicManager manager;
    private ChestMonsterInfo info;
    private int curHP;
    private bool waitAppear;
    private float appearDistance;
    private float runDistance;
    /// <summary>
    /// stateTimer restarts on each state change; appearTimer counts from the appearance and times
    /// the Razz animations.
    /// </summary>
    private float stateTimer;
    private float appearTimer;
    private int razzIndex;
    private bool paused;

    private void Awake()
    {
        CurStatisticsInfo = new ChestMonsterStatisticsInfo();
        CurCollectionInfo = new ChestMonsterCollectionInfo();
        SI4ChestManager = new SI4ChestManager(this);
        CurState = ChestMonsterState.Dismiss;
    }

    public void Init(ChestMonsterLogicManager _manager, ChestMonsterInfo _info)
    {
        manager = _manager;
        info = _info;
        // curHP is filled from the config only here.
        curHP = _info.HP;
    }

    // 准备下一次出场：出场距离在配置区间内随机
    public void PrepareChestMonsterStart()
    {
        ChestDead = false;
        CurState = ChestMonsterState.Dismiss;
        waitAppear = true;
        runDistance = 0f;
        // Float Random.Range can return either end, so a range of 100 to 300 gives any distance
        // from 100 through 300.
        appearDistance = Random.Range(info.RangeDis2Show.Key, info.RangeDis2Show.Value);
        razzIndex = 0;
    }

    /// <summary>
    /// Unlike RecoveryChestMonsterItem, this clears ChestDead and puts a Dead monster back to
    /// Dismiss.
    /// </summary>
    public void Reset()
    {
        CancelInvoke();
        ChestDead = false;
        IsChestMonsterTime = false;
        waitAppear = false;
        CurState = ChestMonsterState.Dismiss;
        ChestMonsterViewLogic.m_pIns.HideHP();
    }

    public void PauseGame(bool _state)
    {
        paused = _state;
    }

    public void DriveStartAppear(float _deltaDistance)
    {
        // Distance run while paused, during boss time or after spawning is not counted.
        if (!waitAppear || paused || BossLogicManager.m_pIns.isBossTime) return;
        runDistance += _deltaDistance;
        if (runDistance < appearDistance) return;

        waitAppear = false;
        IsChestMonsterTime = true;
        CurState = ChestMonsterState.StartAppear;
        stateTimer = 0f;
        appearTimer = 0f;
        manager.CurChestMonsterControl.SpawnAtPosition();
        // Held still while Appear plays; ConstantRate then matches the player's speed.
        manager.CurChestMonsterControl.RunSpeed = 0f;
        SwitchAnimPlay("Appear");
    }

    public void DriveUpdate(Vector3 _rolePos, Vector3 _chestPos)
    {
        if (paused || CurState == ChestMonsterState.Dismiss || CurState == ChestMonsterState.Dead) return;

        float roleSpeed = RoleControl.m_pIns.m_runSpeed;
        stateTimer += Time.deltaTime;
        appearTimer += Time.deltaTime;
        if (CurState == ChestMonsterState.StartAppear)
        {
            // Without an Appear clip, clipLength is -1, so this check passes on the first update.
            if (stateTimer >= clipLength("Appear"))
            {
                changeState(ChestMonsterState.ConstantRate);
            }
        }
        else if (CurState == ChestMonsterState.ConstantRate)
        {
            manager.CurChestMonsterControl.RunSpeed = roleSpeed;
            if (stateTimer >= info.ConstantTime) changeState(ChestMonsterState.SlowDownRate);
        }
        else if (CurState == ChestMonsterState.SlowDownRate)
        {
            manager.CurChestMonsterControl.RunSpeed = roleSpeed * info.SlowDownRate;
            if (stateTimer >= info.SlowDownTime) startRunAway(_chestPos);
        }
        else if (CurState == ChestMonsterState.StartRunAway)
        {
            manager.CurChestMonsterControl.RunSpeed = roleSpeed * 2f;
            // At twice the player's speed the gap grows until it reaches StartRunDistance, and
            // then the monster leaves.
            if (Vector3.Distance(_rolePos, _chestPos) >= info.StartRunDistance) dismiss();
        }

        // At most one Razz plays per update; with RazzTimeLst 2 and 5, they play 2 s and 5 s after
        // appearing. A smaller value listed after a larger one fires on the next update.
        if (razzIndex < info.RazzTimeLst.Count && appearTimer >= info.RazzTimeLst[razzIndex])
        {
            razzIndex++;
            SwitchAnimPlay("Razz");
        }

        // Skipped when dismiss has just run in this update.
        if (CurState != ChestMonsterState.Dismiss)
        {
            ChestMonsterViewLogic.m_pIns.SetHPPos(Root.position + new Vector3(0f, 2f, 0f));
            // The bar shrinks with camera distance: 24 units away gives 12 / 24 = 0.5, and at 1
            // unit or closer it stays 12.
            float dis = System.Math.Max(1f, _chestPos.z - CameraController.m_pIns.transform.position.z);
            ChestMonsterViewLogic.m_pIns.ShowHP(curHP * 1f / info.HP, 12f / dis);
        }
    }

    private void changeState(ChestMonsterState _state)
    {
        CurState = _state;
        stateTimer = 0f;
    }

    // 开始逃跑：沿途掉落金币
    private void startRunAway(Vector3 _chestPos)
    {
        changeState(ChestMonsterState.StartRunAway);
        // Coins use only the first extra-reward prefab; with none, no coins drop.
        if (manager.ExRewardPrefabLst.Count == 0) return;
        for (int i = 0; i < info.DropCoinsNumWhenStartRun; i++)
        {
            DropItemAnim coin = (DropItemAnim)Instantiate(manager.ExRewardPrefabLst[0]);
            coin.transform.position = _chestPos;
            // Each coin lands further back in z: with DeltaDisBetweenCoins 0.5, the offsets are 0,
            // -0.5 and -1.
            coin.PlayDeadAnim(_chestPos, new Vector3(0f, -0.5f, -i * info.DeltaDisBetweenCoins), true, info.EachCoinValue);
        }
    }

    private void dismiss()
    {
        CurState = ChestMonsterState.Dismiss;
        IsChestMonsterTime = false;
        ChestMonsterViewLogic.m_pIns.HideHP();
        manager.CurChestMonsterControl.MoveToFarAway();
    }

    public void BeAttack(int _damage)
    {
        // Hits during StartAppear, Dismiss or Dead are ignored.
        if (CurState != ChestMonsterState.ConstantRate && CurState != ChestMonsterState.SlowDownRate && CurState != ChestMonsterState.StartRunAway) return;

        curHP -= _damage;
        SoundController.m_pIns.PlaySoundByName("Hit", false);
        if (curHP <= 0)
        {
            curHP = 0;
            ChestMonsterDead();
        }
        else
        {
            SwitchAnimPlay("Hurt");
        }
    }

    // 被打死或被主角撞到：收集的金币宝石和可掉落物品、死亡奖励都归主角
    public void ChestMonsterDead()
    {
        // Stops a second payout when a hit and a collision both land.
        if (ChestDead) return;
        ChestDead = true;
        IsChestMonsterTime = false;
        CurState = ChestMonsterState.Dead;
        ChestMonsterViewLogic.m_pIns.HideHP();

        RoleRunLogic.m_pIns.AddCoin(CurStatisticsInfo.Gold);
        RoleRunLogic.m_pIns.AddGem(CurStatisticsInfo.Gem);
        RoleRunLogic.m_pIns.UpdateScore(CurStatisticsInfo.Score);
        foreach (KeyValuePair<StudyItemType, int> pair in CurCollectionInfo.CollectionMap)
        {
            // Collected items pay out only for types listed in DropRewardType; the dead-drop
            // reward below is always given.
            if (info.DropRewardType.Contains(pair.Key)) giveReward(pair.Key, pair.Value);
        }
        giveReward(info.DeadDropReward.Key, info.DeadDropReward.Value);
        SoundController.m_pIns.PlaySoundByName("Coins", false);

        // Cancels a pending switch back to Run so it cannot replace Die, and Die itself schedules
        // none.
        CancelInvoke("playRunAnim");
        SwitchAnimPlay("Die");
        // With no Die clip, the length -1 is raised to 0, so afterDie runs almost at once.
        Invoke("afterDie", System.Math.Max(0f, clipLength("Die")));
    }

    private void giveReward(StudyItemType _type, int _count)
    {
        if (_type == StudyItemType.Coin) RoleRunLogic.m_pIns.AddCoin(_count);
        else if (_type == StudyItemType.Gem) RoleRunLogic.m_pIns.AddGem(_count);
        else GameRunningData.m_pIns.CollectionManager.CollectItem(_type, _count);
    }

    private void afterDie()
    {
        manager.CurChestMonsterControl.MoveToFarAway();
    }

    // 结算/退出/主角死亡时收回宝箱怪：不再出场，隐藏血条
    public void RecoveryChestMonsterItem()
    {
        // This also cancels a pending afterDie and a pending Run switch.
        CancelInvoke();
        waitAppear = false;
        // A dead monster stays Dead, so DriveUpdate and BeAttack keep ignoring it.
        if (CurState != ChestMonsterState.Dead) CurState = ChestMonsterState.Dismiss;
        IsChestMonsterTime = false;
        ChestMonsterViewLogic.m_pIns.HideHP();
    }

    public bool DestCollectTypeHasCoin()
    {
        // False until Init has supplied a config.
        return info != null && info.DestCollectType.Contains(StudyItemType.Coin);
    }

    public bool DestCollectTyoeHasStudyItemType(StudyItemType _type)
    {
        return info != null && info.DestCollectType.Contains(_type);
    }

    // 播放动作，非跑动动作播完后回到跑动 "Run"
    public void SwitchAnimPlay(string _animName)
    {
        // A missing clip gives -1, and nothing plays.
        float length = clipLength(_animName);
        if (length < 0f) return;
        Anim.CrossFade(_animName, 0.1f);
        if (_animName != "Run" && _animName != "Die")
        {
            CancelInvoke("playRunAnim");
            // Only the latest schedule survives: Hurt (0.5 s) at 0 then Razz (1 s) at 0.3 returns
            // to Run at 1.3 s.
            Invoke("playRunAnim", length);
        }
    }

    private void playRunAnim()
    {
        SwitchAnimPlay("Run");
    }

    // 动作时长，没有该动作时为 -1
    private float clipLength(string _animName)
    {
        AnimationClip clip = Anim != null ? Anim.GetClip(_animName) : null;
        return clip != null ? clip.length : -1f;
    }
}
