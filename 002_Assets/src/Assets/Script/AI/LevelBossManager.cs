/*
 * Steps a boss level through None, Wait, Warning and Fight. Reset loads the level config and
 * enters Wait only in level mode with a boss goal. Update, called each frame, moves to Warning
 * once run length reaches the appear distance, then to Fight after two unpaused seconds, and
 * creates the boss. Broadcast messages end the appear phase and, on death, schedule finishLevel
 * through InvokeManager. EndGame undoes all of this and is also Reset's first step.
 */
using UnityEngine;

// 关卡Boss流程：Boss关卡跑到 LevelBossAppearDis 时预警，随后创建Boss(CharTpl + LevelBossConfig)；
// Boss出场完毕开始Boss计时，Boss死亡后关卡胜利。炸弹/导弹血量取自当前关卡配置。
public class LevelBossManager
{
    public static LevelBossManager Instance { get { return Singleton<LevelBossManager>.Instance; } }

    private const string CHAR_TPL_PATH = "Prefabs/Other/CharTpl";
    private const float WARNING_TIME = 2f;
    private const float FINISH_DELAY = 1f;

    private enum BossState { None, Wait, Warning, Fight }

    private BossState state = BossState.None;
    private float warningTimer;
    private LevelConfig levelConfig;

    private LevelBossManager()
    {
        Broadcast.BroadcastMsg.Instance.AddListener(LEVEL_BOSS_MSG.LEVEL_BOSS_APPEAR_END.ToString(), onBossAppearEnd);
        Broadcast.BroadcastMsg.Instance.AddListener(LEVEL_BOSS_MSG.LEVEL_BOSS_DIE.ToString(), onBossDie);
    }

    public Character CurLevelBoss { get; private set; }
    public int CurBombHP { get; private set; }
    public int CurMissileHP { get; private set; }
    /// <summary>
    /// True from the warning until the boss finishes appearing or None resets it.
    /// </summary>
    public bool BanGamePause { get; private set; }

    public void None()
    {
        state = BossState.None;
        BanGamePause = false;
    }

    public void Reset()
    {
        EndGame();
        levelConfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        // With no config the state stays None, as EndGame just set it, and bomb and missile HP
        // keep their previous values.
        if (levelConfig == null) return;
        CurBombHP = levelConfig.BombHP;
        CurMissileHP = levelConfig.MissileHP;
        if (Singleton<GameModeControl>.Instance.IsInLevelMode() && levelConfig.MajorGoal.IsBoss())
        {
            state = BossState.Wait;
        }
    }

    public void PreLoad()
    {
        // Only a pending boss fight preloads the character template and the boss model.
        if (state != BossState.Wait) return;
        PoolManager.Instance.InitResource(CHAR_TPL_PATH);
        PoolManager.Instance.InitResource("Prefabs/LevelBoss/" + DataManager.LevelBossDatas[levelBossId()].ModelName);
    }

    public void Update()
    {
        if (state != BossState.Wait && state != BossState.Warning) return;
        // While paused, neither the distance check nor the warning timer advances.
        if (GameUIController.m_pIns.m_PauseGame) return;

        if (state == BossState.Wait)
        {
            if (RoleRunLogic.m_pIns.CurStatisticsInfo.Length >= levelConfig.LevelBossAppearDis)
            {
                state = BossState.Warning;
                warningTimer = 0f;
                BanGamePause = true;
                MainPanelLogic.m_pIns.PlayLevelBossWarnAnim();
            }
        }
        else
        {
            warningTimer += Time.deltaTime;
            if (warningTimer >= WARNING_TIME)
            {
                state = BossState.Fight;
                CameraFocus.m_pIns.SetBossLevelFocus();
                // The literals -1, 0 and 20 reach Character.Init as current health, x position and
                // weapon HP; the appear animation is played and preload is off.
                CreateLevelBoss(levelBossId(), -1, levelConfig.LevelBossHealths, levelConfig.LevelBossAIId, null, true, 0f, false, 20);
            }
        }
    }

    public void CreateLevelBoss(int _levelBossId, int _curHealth, string _healths, int _AIId, string _operaterModelName,
        bool _playAppear, float _posX, bool _preload, int _weaponHP)
    {
        GameObject obj = PoolManager.Instance.BorrowResource(CHAR_TPL_PATH, true);
        CurLevelBoss = obj.GetComponent<Character>();
        // The boss starts FOLLOW_DISTANCE (15) units ahead of the player in z, the same gap
        // MoveBehaviorBase keeps.
        obj.transform.position = new Vector3(_posX, 0f, RoleControl.m_pIns.transform.position.z + MoveBehaviorBase.FOLLOW_DISTANCE);
        CurLevelBoss.Init(DataManager.LevelBossDatas[_levelBossId], _curHealth, _healths, _AIId, _operaterModelName, _playAppear, _posX, _preload, _weaponHP);
    }

    // 结束游戏时归还Boss资源
    public void EndGame()
    {
        // Drops a finish still pending from an earlier boss death, so it cannot end a later run.
        Singleton<InvokeManager>.Instance.CancelInvoke(finishLevel);
        if (CurLevelBoss != null)
        {
            CurLevelBoss.CancelInvoke();
            // The pooled object is returned only while its animation controller still belongs to
            // this boss.
            if (CurLevelBoss.AnimaCtrl != null && CurLevelBoss.AnimaCtrl.Character == CurLevelBoss)
            {
                CurLevelBoss.ReturnResource();
            }
            CurLevelBoss = null;
        }
        None();
    }

    private int levelBossId()
    {
        // The boss id comes from the first entry of the level's AI list, so that list must hold at
        // least one entry.
        return DataManager.GetLevelBossAIList(levelConfig.LevelBossAIId)[0].LevelBossId;
    }

    private void onBossAppearEnd()
    {
        if (state != BossState.Fight) return;
        BanGamePause = false;
        LevelStatistic.m_pIns.UpdateCurLevelTarget(levelConfig.MajorGoal, 0);
    }

    private void onBossDie()
    {
        // Leaving Fight first turns a repeated death message into a no-op, so finishLevel is
        // scheduled once, one second later.
        if (state != BossState.Fight) return;
        state = BossState.None;
        Singleton<InvokeManager>.Instance.Invoke(FINISH_DELAY, finishLevel);
    }

    private void finishLevel()
    {
        Singleton<LevelFinishLogic>.Instance.RoleBossDeadLogic(false);
        LevelStatistic.m_pIns.StopTimingBeat();
    }
}
