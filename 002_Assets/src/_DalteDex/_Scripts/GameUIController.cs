/*
 * Runs the life cycle of a play session as a scene-wide singleton, from starting a run through
 * death, revive and ending, and applies the server's remote switches. A run starts in
 * _invoke_StartGame, which resets the subsystems through RestartGame and leaves the game paused.
 * RealStartGame then sets up the camera and countdown and unpauses. Level mode enters earlier
 * through Invoke_StartLevelGame, which preloads level assets and finishes the UI in a coroutine
 * once asset unloading completes. Deaths go through EnterDeath, which schedules the resurrect
 * prompt or the PK result. While the component is enabled, it listens to ServerControl events and
 * keeps the allow-play flag in LocalInfoLogic.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameUIController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so whichever instance awoke last is the one other scripts and the
	/// update-prompt callbacks reach.
	/// </summary>
	public static GameUIController m_pIns = null;
	/// <summary>
	/// Backing field for m_PauseGame. Writing it through the property keeps the road-side and chest
	/// monsters in step with the pause state.
	/// </summary>
	private bool _PauseGame = false;

	/// <summary>
	/// EnterDeath records this in PK mode, and pkGameOverTip reads it to choose the result panel
	/// and to decide whether the player beat the NPC.
	/// </summary>
	public PKEND_TYPE CurPKGameEndType = PKEND_TYPE.PlayerDeath;

	public bool m_PauseGame
	{
		get { return _PauseGame; }
		// Only PauseGame writes this. RoadSideMonsterManager is skipped when it has no instance,
		// but ChestMonsterLogicManager.m_pIns is called without a check, so it has to exist before
		// the first pause.
		private set
		{
			if (RoadSideMonsterManager.m_pIns != null)
			{
				RoadSideMonsterManager.m_pIns.Pause(value);
			}

			_PauseGame = value;

			ChestMonsterLogicManager.m_pIns.PauseGame(value);
		}
	}

	/// <summary>
	/// 游戏结束关门效果
	/// </summary>
	public Transform DoorEffectRoot;

	void Awake()
	{
		m_pIns = this;
		Screen.sleepTimeout = 0;
		Input.multiTouchEnabled = false;

		// Restores the allow-play flag saved by the allowPlayGame setter. The default of 1 means
		// play is allowed when nothing has been stored yet.
		_allowPlayGame = LocalInfoLogic.m_pIns.GetInt("AllowPlayGame", 1) == 1;
	}
	
	/// <summary>
	/// Score work runs only while unpaused. The main panel is driven every frame, paused or not,
	/// whenever it exists.
	/// </summary>
	void Update()
	{
		if (m_PauseGame == false)
		{
			ComputeScore(false);			
		}

		if (MainPanelLogic.m_pIns != null)
		{
			MainPanelLogic.m_pIns.DriveUpdate();
		}
	}

	/// <summary>
	/// Pauses both the property's listeners and the speed manager. Every pause, including those in
	/// ResetGame, RestartGame and Revive, also starts Resources.UnloadUnusedAssets.
	/// </summary>
	public void PauseGame(bool bPause)
	{
		m_PauseGame = bPause;
		SpeedManager.m_pIns.Pause(m_PauseGame);
		if (bPause)
		{
			//卸载动态资源
			Resources.UnloadUnusedAssets();
		}
	}

    /// <summary>
    /// Tears down the current run: effects, roads, NPCs, pooled objects, camera and boss state,
    /// chest monsters and the level extras flags.
    /// </summary>
    public void EndGame()
    {
        Singleton<NRoleFoodEffMgr>.Instance.ClearFoodEffect();
        
        // Clearing this re-arms ComputeScore(true), which returns early once the flag is set, so
        // the next run's score can be submitted again.
        Singleton<GameRunningInfo>.Instance.IsScoreComputed = false;
        if (Singleton<ScenStartController>.Instance.CurSceneStartObj != null)
        {
            Singleton<ScenStartController>.Instance.CurSceneStartObj.gameObject.SetActive(false);
        }
        SceneBuilder.m_pIns.ClearAllRoads();
        Singleton<LevelNPCLogic>.Instance.Reset();
        
        // The pool is destroyed before UnloadUnusedAssets runs, so its objects are already gone
        // when unloading starts.
        PoolManager.Instance.Destroy();
        Resources.UnloadUnusedAssets();
        RoleControl.m_pIns.RestoreRadius();
        CameraFocus.m_pIns.RestoreBossLevelFocus();
        CameraFocus.m_pIns.RestoreFOV();
        Singleton<BounceTrickManager>.Instance.Reset();

        //销毁Boss资源
        LevelBossManager.Instance.EndGame();
        //重置怪物兔子管理器
        ChestMonsterLogicManager.m_pIns.Reset();

        RestartLevelGame();
        ConditionController.m_pIns.SetRoleLightController(false);
        GameRunningData.m_pIns.SuperReviveFlag = false;
    }
	/// <summary>
	/// Puts the role, speed, camera, input and UI back to their initial state and leaves the game
	/// paused through PauseGame(true). Unlike RestartGame, it builds no road and does not start the
	/// role running.
	/// </summary>
	public void ResetGame()
	{
		CountDownLogic.m_pIns.Reset();
        GameRunningData.m_pIns.SuperReviveFlag = false;

		RoleRunLogic.m_pIns.SetEnableSorbCoin(false);   // 关闭磁铁
	    FlyControl.m_pIns.Init();
		RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
		InitTips();					//Tips
        PauseGame(true);
        DeathControl.m_pIns.Reset();
        TouchScreenInput.m_pIns.Reset();
		AudioManager.m_pIns.SetPause(false);
		CameraFocus.m_pIns.ResetToInit();

		SwitchRoleTextureLogic.m_pIns.Reset();
	    BossViewLogic.m_pIns.HideHP();
        if (MudTrpLogic.m_pIns != null)
        {
            MudTrpLogic.m_pIns.ResetMud();
        }
    }

	/// <summary>
	/// Private; only _invoke_StartGame calls it, always with true. It resets the subsystems and
	/// pauses before the first road is created. The game stays paused until RealStartGame calls
	/// PauseGame(false).
	/// </summary>
	private void RestartGame(bool _useBeginItem = true)
    {
        CameraFocus.m_pIns.Init();
		FlyControl.m_pIns.Init();
        RoleControl.m_pIns.Reset();
        SpeedManager.m_pIns.Reset(true);
		InitTips();					//Tips

		MainPanelLogic.m_pIns.SumDeltaScore = 0;
		MainPanelLogic.m_pIns.InitItemBtn();
		PauseGame(true);        
        //创建道路
        SceneBuilder.m_pIns.CreateFirstRoad();      
        DeathControl.m_pIns.Reset();
        // Marks touch input as started rather than resetting it as ResetGame does.
        TouchScreenInput.m_pIns.m_bStart = true;
        AudioManager.m_pIns.SetPause(false);

        // The begin-item flag given here decides whether pre-run items apply when the role starts.
        RoleRunLogic.m_pIns.GameStart(_useBeginItem);

		RoadSideMonsterManager.m_pIns.Reset();

		GameRunningData.m_pIns.CollectionManager.RunningCollectionMap.Clear();

		RoleControl.m_pIns.ChangeRoleMoveBehavior(RoleMoveType.Foward);

		Singleton<RoadFollowPointManager>.Instance.Reset();

		ChestMonsterLogicManager.m_pIns.Reset();

        ConditionController.m_pIns.SetRoleLightController(true);

        GameRunningData.m_pIns.SuperReviveFlag = false;
    }

    /// <summary>
    /// Called only from RealStartGame, which passes true outside level mode, so GameRealStart runs
    /// here only for non-level runs. The opening camera animation is skipped while the role is in
    /// the paper-plane state.
    /// </summary>
    private void CameraSet(bool _useBeginItem)
    {
        if (_useBeginItem)
        {
            RoleRunLogic.m_pIns.GameRealStart(true);
        }
        if (RoleRunLogic.m_pIns.IBPaperPlane == false)
        {
            CameraFocus.m_pIns.StartAnim_Begin(); //开始动画播放
        }
    }

	//游戏开始
	public void _invoke_StartGame()
	{
		RoleControl.m_pIns.Init();
        Singleton<ScenStartController>.Instance.Init(SceneBuilder.m_pIns.FirstRoadType, RoleControl.m_pIns.InitSceneStart);
		GameRunningData.m_pIns.InRunning = true;
        Singleton<FunnyRankData>.Instance.InitGame();


        MainPanelLogic.m_pIns.PreInit();

		CameraFocus.GameStartTruly = false;


        // Any Coin components found under the role's transform are handed to MySceneManager for
        // recycling. The loop counts down over a copy of the component array.
        Coin[] coinScripts = RoleControl.m_pIns.transform.GetComponentsInChildren<Coin>();
        for (int i = coinScripts.Length - 1; i >= 0; i--)
        {
            MySceneManager.m_pIns.RecycleGameObject(coinScripts[i].gameObject);
        }
		if(!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        	RoleRunLogic.m_pIns.PlayHeroSound( HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetAppearSoundName());
        GameRunningData.m_pIns.CurAchieveStatis.Reset();

        RestartGame(true);

        List<int> chestMonsterIds = new List<int>();
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            // ChestMonsterStrs is a ';'-separated id list. Empty entries are skipped, so "3;;7;"
            // gives ids 3 and 7. int.Parse throws on any entry that is not a number.
            LevelRoadConfig levelRoadInfo = Singleton<LevelRoadConfigManager>.Instance.GetLevelRoadInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, GameRunningData.CurLevelSeries);
            var tempStrs = levelRoadInfo.ChestMonsterStrs.Split(';');
            for (int i = 0; i < tempStrs.Length; i++)
            {
                if (tempStrs[i] == string.Empty || string.IsNullOrEmpty(tempStrs[i]))
                {
                    continue;
                }

                chestMonsterIds.Add(int.Parse(tempStrs[i]));
            }
            BossLogicManager.m_pIns.CloseBossModel();
        }
        else
        {
            // Outside level mode, every configured chest monster goes in except those whose
            // FightMode is 1.
            foreach (var item in Singleton<ChestMonsterManager>.Instance.ChestMonsterConfig.ChestMonsterInfoMap)
            {
                if (item.Value.FightMode != 1)
                {
                    chestMonsterIds.Add(item.Value.Id);
                }
            }
        }
        ChestMonsterLogicManager.m_pIns.SomeInit(chestMonsterIds);

        RoleControl.m_pIns.PlayStartPaperAnim ();

        // An EndlessDash skill in endless or rank mode grants one IBPlane item. The same condition
        // sets flyFlag further down.
        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.EndlessDash))
        {
            if (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode())
            {
                ItemClassManager.m_pIns.GetItem(GameLogicNew.ItemLogic.ItemType.IBPlane, 1, false);
            }
        }

        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.Shield))
        {
            // The cast assumes the Shield skill object is a Shield. The item is used with -1 as
            // its count and the skill's SkillEV as its value.
            Shield Skill = (Shield)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.Shield);
            RoleRunLogic.m_pIns.UseItem(GameLogicNew.ItemLogic.ItemType.ICPShield, -1, (int)Skill.SkillEV);
        }

        //use consume
        ZRow<CK_Effect, int> MA = Singleton<NRoleFoodEffMgr>.Instance.GetCurrentEffectAndNumber(CK_Effect.ExMagnet);
        ZRow<CK_Effect, int> JU = Singleton<NRoleFoodEffMgr>.Instance.GetCurrentEffectAndNumber(CK_Effect.ExJump);
        ZRow<CK_Effect, int> SH = Singleton<NRoleFoodEffMgr>.Instance.GetCurrentEffectAndNumber(CK_Effect.ExShield);
        if (MA.K == CK_Effect.ExMagnet)
        {
            RoleRunLogic.m_pIns.UseItem(GameLogicNew.ItemLogic.ItemType.ICPMagnet, 1, MA.V);
            Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExMagnet);
        }

        if (JU.K == CK_Effect.ExJump)
        {
            RoleRunLogic.m_pIns.UseItem(GameLogicNew.ItemLogic.ItemType.ICPJump, 1, JU.V);
            Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExJump);
        }

        if (SH.K == CK_Effect.ExShield)
        {
            RoleRunLogic.m_pIns.UseItem(GameLogicNew.ItemLogic.ItemType.ICPShield, 1, SH.V);
            Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExShield);
        }

        // Flying is set either by EndlessDash in endless or rank mode, or outside level mode when
        // a plane item is in stock and the begin panel (if present) marked it for use. The flag
        // goes to CameraFocus with the level id.
        bool flyFlag = false;

        if (RoleRunLogic.m_pIns.IsContainSkillType(SkillType.EndlessDash)
            && (Singleton<GameModeControl>.Instance.IsInEndlessMode() || Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            flyFlag = true;
        }
        else if (!Singleton<GameModeControl>.Instance.IsInLevelMode()
            && ItemClassManager.m_pIns.GetItemSurplusNumber(GameLogicNew.ItemLogic.ItemType.IBPlane) > 0
            && ItemBeginPanelLogic.m_pIns != null
            && ItemBeginPanelLogic.m_pIns.IBPlaneInShop.UseThisItem)
        {
            flyFlag = true;
        }
            //发生飞行
        CameraFocus.m_pIns.SetFlyState(flyFlag, Singleton<LevelRoadConfigManager>.Instance.CurLevelId);

        // PK runs and boss levels play track 3 at volume 0.6. Everything else, including a level
        // whose info is null, plays track 2 at 0.35. Revive repeats this same rule.
        var curLevelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        if (Singleton<GameModeControl>.Instance.IsInPKMode() || (Singleton<GameModeControl>.Instance.IsInLevelMode() && curLevelInfo != null && ExLevelGoalType.IsBoss(curLevelInfo.MajorGoal)))
		{
			MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
		else
		{
			MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
		}

        // In a tutorial, boss icons are always hidden. Otherwise PK hides them, level mode starts
        // the boss only for a boss goal, and other modes always start it.
        if (!Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                BossViewLogic.m_pIns.HideAllBossIcon();
            }
            else if (Singleton<GameModeControl>.Instance.IsInLevelMode())
            {
                if (ExLevelGoalType.IsBoss(Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId).MajorGoal))
                {
                    BossLogicManager.m_pIns.Init();
                }
                else
                {
                    BossViewLogic.m_pIns.HideAllBossIcon();
                }
            }
            else
            {
                BossLogicManager.m_pIns.Init();
            }
        }
        else
        {
            BossViewLogic.m_pIns.HideAllBossIcon();
        }
    }

    /// <summary>
    /// Set true while a server-driven update prompt is open. Both server callbacks reset it to
    /// false first.
    /// </summary>
    [HideInInspector]
    public bool OpenNewVersionTip = false;

    /// <summary>
    /// Second half of starting a run, after _invoke_StartGame has left the game paused. It sets the
    /// camera, initialises the countdown, unpauses and resets the bounce-trick state.
    /// </summary>
    public void RealStartGame()
    {
        CameraSet(!Singleton<GameModeControl>.Instance.IsInLevelMode());

        CountDownLogic.m_pIns.Init();
        PauseGame(false);
        GameRunningData.m_pIns.ResetBounceTrick();
    }

	//游戏再玩一次(弹跳布局面板调用);
	public void _invoke_ReplayGame()
	{
		_invoke_StartGame();
	}

    //计算游戏分数
    public void ComputeScore(bool SubmitToRecord)
    {
        if (SubmitToRecord)
        {
            if (Singleton<GameRunningInfo>.Instance.IsScoreComputed)
            {
                return;
            }

            Singleton<GameRunningInfo>.Instance.IsScoreComputed = true;

            //统计最大的记录
            RoleRunLogic.m_pIns.UpdateCurStatisticsInfo();
            GameRunningData.m_pIns.CollectionManager.SumbitAndSave2Local();

            // Walks StudyItemType by name and converts each name back. For every role-chip type,
            // it tries to unlock each hero that uses that chip.
            string[] typeNames = System.Enum.GetNames(typeof(StudyItemType));
            for (int i = 0; i < typeNames.Length; i++)
            {
                StudyItemType itemType = ExMethod.Convert2EnumType<StudyItemType>(typeNames[i]);
                if (itemType.IsRoleChip())
                {
                    IList<int> heroTypeList = RolePropertyManager.m_pIns.GetHeroTypeByChipType(itemType);
                    for (int j = 0; j < heroTypeList.Count; j++)
                    {
                        GameRunningData.m_pIns.UnlockHeroByChips(itemType, heroTypeList[j]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Revives with MaxReviveHP as the rate and no skill revive, then reports the death to the
    /// tutorial.
    /// </summary>
    public void TutorialRevive()
    {
        this.Revive(GameRunningData.m_pIns.MaxReviveHP, false);
        TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.HERO_DIE);
    }
    /// <summary>
    /// 首次复活时显示复活教程对话
    /// </summary>
    /// <returns>真表示显示了教程对话</returns>
    bool showTutorialRevive()
    {
        // The flag is stored through LocalInfoLogic, so the dialog appears only while the stored
        // count is 0. Returning true makes ShowResurrectTip skip the normal panel and sounds.
        if (LocalInfoLogic.m_pIns.GetInt("ReviveCount4Tutorial", 0) == 0)
        {
            PKTutorialDialogManager.m_pIns.TutorialDialogLogic(3, null);
            LocalInfoLogic.m_pIns.SetInt("ReviveCount4Tutorial", 1);
            return true;
        }
        return false;
    }

    /// <summary>
    /// In tutorial stages LV_1 and LV_2, the player is revived after 0.7 s and nothing else
    /// happens. In PK mode, a player death schedules the prompt after 0.7 s, and any other end
    /// shows the result at once. Outside PK, only PlayerDeath acts, with a delay of 1.3 s while the
    /// role flies to the screen and 0.8 s otherwise.
    /// </summary>
    public void EnterDeath(DEATH_TYPE inDeathType, PKEND_TYPE _pkEndType = PKEND_TYPE.PlayerDeath)
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_1 || Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2)
            {
                Singleton<InvokeManager>.Instance.Invoke(0.7f, TutorialRevive);
                return;
            }
        }

		if (Singleton<GameModeControl>.Instance.IsInPKMode())
		{
			NPCViewLogic.m_pIns.HideHP();
            CurPKGameEndType = _pkEndType;
            if (_pkEndType == PKEND_TYPE.PlayerDeath)//自己死亡的情况下弹出复活弹窗
            {
                // BeInTipShowing stays true from scheduling until ShowResurrectTip runs.
                BeInTipShowing = true;
                Singleton<InvokeManager>.Instance.Invoke(0.7f, ShowResurrectTip);
            }
            else
            {
                pkGameOverTip();
            }
		}
		else
		{
            if (_pkEndType == PKEND_TYPE.PlayerDeath)
            {
                BeInTipShowing = true;
                Singleton<InvokeManager>.Instance.Invoke(RoleControl.m_pIns.FlyToScreen == FlyToScreenState.FLY ? 1.3f : 0.8f, ShowResurrectTip);
            }
		}
    }

    /// <summary>
    /// Readable from outside but written only in this class: set when a resurrect prompt is
    /// scheduled and cleared when it shows.
    /// </summary>
    public bool BeInTipShowing
    {
        get { return beInTipShowing; }
        private set { beInTipShowing = value; }
    }
    [HideInInspector]
    public bool haveShowResurrect;
    public bool IsTutorialRevive;
    [HideInInspector]
    public bool enableVideo;

    /// <summary>
    /// Pauses, then shows either the first-time tutorial dialog or the resurrect panel.
    /// Random.Range with int bounds excludes the maximum, so outside PK the hero plays "Failure1"
    /// or "Failure2". PK plays "PK_Lose" instead.
    /// </summary>
    public void ShowResurrectTip()
    {
        BeInTipShowing = false;
        PauseGame(true);
        if ( !showTutorialRevive())
        {
			MainPanelLogic.m_pIns.ShowResurrectTipReal();
			if(!Singleton<GameModeControl>.Instance.IsInPKMode())
			{
				int Number = UnityEngine.Random.Range(1,3);
			
				RoleRunLogic.m_pIns.PlayHeroSound("Failure"+Number);
			}
            else
            {
                SoundController.m_pIns.PlaySoundByName("PK_Lose");
            }
        }
    }

    /// <summary>
    /// Unlike ShowResurrectTip, this never checks the tutorial dialog flag and plays both a hero
    /// failure line and the generic "Failure" sound.
    /// </summary>
    public void ShowTutorialResurrectTip()
    {
        IsTutorialRevive = true;

        PauseGame(true);
        MainPanelLogic.m_pIns.ShowResurrectTipReal();
        int Number = UnityEngine.Random.Range(1, 3);
        RoleRunLogic.m_pIns.PlayHeroSound("Failure" + Number);
        SoundController.m_pIns.PlaySoundByName("Failure");
    }

    bool beInTipShowing = false;


    /// <summary>
    /// Opens the end UI, pauses and shows the PK result. The defeat bookkeeping below runs only
    /// when the season theme, cast to int, is between 14 and 19 inclusive. Even then, it runs only
    /// if that theme matches the one mapped to this turn's NPC and the player won.
    /// </summary>
    private void pkGameOverTip()
    {
        UILogic.m_pIns.GameEndOpenUI();
        PauseGame(true);
        MainPanelLogic.m_pIns.ShowPKGameOver(CurPKGameEndType);

        //颜色对决主题下的特殊逻辑
        if ((int) Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme < 14 ||
            (int) Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme > 19)
        {
            return;
        }

        PKCurNPC curNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        if (Singleton<FunnyRankLogic>.Instance.CurRankSeasonInfo.FunnyRankTheme ==
            Singleton<FunnyRankData>.Instance.NpcRankMap[curNPC.NPCType4ThisTurn] && PlayerDefeatNpc(CurPKGameEndType))
        {
            Singleton<FunnyRankData>.Instance.Update_DefeatNpc();
        }
    }

    /// <summary>
    /// The current theme's scorer returns the player's score as Key and the NPC's as Value. When
    /// DeathIsDefeat is set, a death ending decides the result by itself: NPCDeath wins and
    /// PlayerDeath loses. Otherwise, a tie under a theme other than 1 is re-scored with theme 1,
    /// and a remaining tie counts as a win because of &gt;=. For example, theme 3 gives 10 to 10,
    /// theme 1 gives 400 to 420, and the result is false.
    /// </summary>
    public bool PlayerDefeatNpc(PKEND_TYPE _endType)
    {
        bool result = false;
        PKCurNPC npc = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        var count_Pair = Singleton<GameRunningInfo>.Instance.Map[PKRunningLogic.m_pIns.ThemeID](npc);
        int myScore = count_Pair.Key;
        int npcScore = count_Pair.Value;
        if (PKLogic.m_pIns.DeathIsDefeat)
        {
            if (_endType == PKEND_TYPE.PlayerDeath || _endType == PKEND_TYPE.NPCDeath)
            {
                result = (_endType == PKEND_TYPE.NPCDeath);
                return result;
            }
        }

        if (myScore == npcScore && PKRunningLogic.m_pIns.ThemeID != 1)
        {
            count_Pair = Singleton<GameRunningInfo>.Instance.Map[1](npc);
            myScore = count_Pair.Key;
            npcScore = count_Pair.Value;
        }
        result = (myScore >= npcScore);

        return result;
    }

	/// <summary>
	/// Opens the end-game panels and updates the funny-rank info only when its condition matches.
	/// </summary>
	public void RealDeath()
	{
		UILogic.m_pIns.GameEndOpenUI();
        UILogic.m_pIns.EndGameOpenPanel();
        //更新集日常
        if (Singleton<FunnyRankData>.Instance.IsConditionMatch())
        {
            Singleton<FunnyRankData>.Instance.UpdateFunnyRankInfo(true);
        }
	}

	/// <summary>
	/// _rate and the skill flag are passed unchanged to RoleControl.Revive. The revive effect is
	/// destroyed after 3 s. The game is left paused while the countdown starts, and each call adds
	/// one to ReviveCount.
	/// </summary>
	public void Revive(float _rate = 1.0f, bool _reviveSkill = false)
	{
        bool reviveFlag = _reviveSkill;
        if (Singleton<GameModeControl>.Instance.IsInPKMode())
		{
			PKProgressbar.m_pIns.UpdateRoleState(PKStatus.Revive);
        }
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();

        GameRunningData.m_pIns.SuperReviveFlag = false;

        RoleRunLogic.m_pIns.SetEnableSorbCoin(false);   // 关闭磁铁
		SoundController.m_pIns.PlaySoundByName("Revive");
        RoleControl.m_pIns.Revive(_rate, reviveFlag);
		SpeedManager.m_pIns.SetEnable(true);
        CameraFocus.m_pIns.Reset();

		AudioManager.m_pIns.SetPause(false);
		
		var curLevelInfo = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
		
        if (Singleton<GameModeControl>.Instance.IsInPKMode() || (Singleton<GameModeControl>.Instance.IsInLevelMode() && curLevelInfo != null && ExLevelGoalType.IsBoss(curLevelInfo.MajorGoal)))
		{
			MusicController.m_pIns.PlayMusicByIndex(3);
            GameRunningData.m_pIns.UpdateMusicVolume(0.6f);
        }
		else
		{
			MusicController.m_pIns.PlayMusicByIndex(2);
            GameRunningData.m_pIns.UpdateMusicVolume(0.35f);
		}

        GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_REVIVE, RoleControl.m_pIns.transform.position, RoleControl.m_pIns.transform.rotation, false);
        Destroy(obj, 3.0f);
		
		PauseGame(true);
        CountDownLogic.m_pIns.CountDownStart();

        // Speed is lowered by REVIVE_REDUCE_SPEED only when it is above REVIVE_TEST_SPEED, so a
        // slow run keeps its speed after reviving.
        if (SpeedManager.m_pIns.speed > SpeedManager.REVIVE_TEST_SPEED)
        {
            SpeedManager.m_pIns.ChangeSpeed(-SpeedManager.REVIVE_REDUCE_SPEED);
        }

        RoleRunLogic.m_pIns.CurStatisticsInfo.ReviveCount++;
	}

	private void InitTips()
	{
        MainPanelLogic.m_pIns.GameStart();

    }

    /// <summary>
    /// The run length is truncated to int before it goes to the rank update. ProcDistanceTip
    /// returns -1 when no tip applies; any other value is a tip type to show with a sound.
    /// </summary>
    public void UpdateGameNumberDisplay()
    {
        //统计最大的记录
        int distance = (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Length;

        GameRunningData.m_pIns.UpdateRankInfoEvery1K(distance);

        //荣誉系统中的激励系统 收集距离
        int type = RoleRunLogic.m_pIns.ProcDistanceTip(distance);
        if (type != -1)
        {
            MainPanelLogic.m_pIns.ShowDistanceTips(type);
            SoundController.m_pIns.PlaySoundByName("GetProp", false);
        }
    }

    private bool _allowPlayGame;

    /// <summary>
    /// Every write is saved under "AllowPlayGame" as 1 or 0, the same key Awake reads. A blocked
    /// state set by the server therefore survives a restart, and the failure callback relies on it.
    /// </summary>
    private bool allowPlayGame
    {
        get { return _allowPlayGame; }
        set
        {
            _allowPlayGame = value;
            LocalInfoLogic.m_pIns.SetInt("AllowPlayGame", _allowPlayGame ? 1 : 0);
        }
    }

    /// <summary>
    /// Subscribed in OnEnable; neither connection handler takes any action.
    /// </summary>
    private void OnConnectionSuccess(string[] strs)
    {        
    }

    private void OnConnectionFailed(string[] strs)
    {
    }

    /// <summary>
    /// Returns true only when info is non-null, the pay channel is PC_THREENET and the local
    /// version code is lower than the server's. For example, local 12 and server 13 give true.
    /// </summary>
    private bool checkVersion(ServerInfo info)
    {
        if (info != null && (Singleton<ProjectDataManager>.Instance.PayChannel == PAY_CHANNEL.PC_THREENET))
        {
            int localVersionCode = Singleton<ProjectDataManager>.Instance.VersionCode;
            int serverVersionCode = info.versionCode;
            if (localVersionCode < serverVersionCode)
            {
                return true;
            }
        }
        return false;
    }

    #region 弹窗提示设备更换

    [HideInInspector]
    public static int baolichaping;
    [HideInInspector]
    public static int startGameAdv;
    public bool OpenAllLevel=false;

    /// <summary>
    /// Loads the tip through PopPackageLogic on the first read and reuses the cached object after
    /// that.
    /// </summary>
    public NewDeviceIDTip newDeviceTipObj
    {
        get
        {
            if (null == _newDeviceTipObj)
                _newDeviceTipObj = PopPackageLogic.m_pIns.LoadTip<NewDeviceIDTip>("HaveNewDeviceIDPanel");
            return _newDeviceTipObj;
        }
    }

    private NewDeviceIDTip _newDeviceTipObj;

    #endregion

    /// <summary>
    /// Copies the server switches and allows play by default. The update prompt opens only when
    /// enableUpdate is exactly "1" and checkVersion passes. Confirming opens url, cancelling quits,
    /// and the blocked state is saved. The url is read through m_pIns at click time.
    /// </summary>
    private void OnGetServerControlSuccess(ServerInfo info)
	{
	    baolichaping = info.baolichaping;
        startGameAdv = info.startGameAdv;
		allowPlayGame = true;
	    OpenNewVersionTip = false;
      
        url = info.downloadURL;

	    if (info.enableUpdate == "1"&&checkVersion(info)) 
	    {
			string notice = string.Empty;
				notice = "游戏有新版本" + "\n" + "\n" + "请前往更新！";           
		    PopPackageLogic.m_pIns.OpenCommonBox(() => 
		    { 
		    	Application.OpenURL(GameUIController.m_pIns.url); 
		    }, Application.Quit, CKCommon.strEff_Brown + notice + "[-]", string.Empty, "确定", "取消");
			OpenNewVersionTip = true;
			Debug.LogError("Show newVersionTipObj");
			allowPlayGame = false;
		}

		Singleton<GameRunningInfo>.Instance.InitShareInfo(info.enableShare);
		Singleton<GameRunningInfo>.Instance.EnableMM = info.enableMM;
		Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull = info.allowEnterLevelWhenFull;
		Singleton<RoleGiftManager>.Instance.EnableGiftPop = info.allowPopGift;
        Singleton<RoleGiftManager>.Instance.EnableFingerGuid = info.allowFingerGuide;
        Singleton<RoleGiftManager>.Instance.AllowShowPayInPausePanel = info.allowShowPayInPausePanel;
		Singleton<RoleGiftManager>.Instance.AllowShowActivityCenter = info.allowShowActivityCenter;
        Singleton<RoleGiftManager>.Instance.EnableComplain = info.allowComplain;
		Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop = info.enableEntityExchangeShop;
        /* 设置是否开启浮动礼包和UI起飞礼包*/
        Singleton<RoleGiftManager>.Instance.EnableShowFloatGift = info.allowShowFloatGift;
		Singleton<RoleGiftManager>.Instance.EnableBillingView = info.enableBillingView;
		//月卡视频开关
		Singleton<RoleGiftManager>.Instance.EnableFilmADView = info.enableFilmADView;
        Singleton<RoleGiftManager>.Instance.VipFingerPro = info.vipFingerPro;
        Singleton<RoleGiftManager>.Instance.AllowShowPKLottery = info.allowShowPKLottery;
        Singleton<RoleGiftManager>.Instance.PopStrategyLst = info.PopStrategyLst;
		if (info.allowShowActivityCenter)
		{
			InitPanelLogic.m_pIns.InitActivityCenter();
		}
		else
		{
			InitPanelLogic.m_pIns.ActivityBtn.SetActive(false);
		}

		InitPanelLogic.m_pIns.InitRedeemBtn();

        // The cast requires payInfo to be a PayThreeNet, and int.Parse throws if pgPayChannel is
        // not numeric. Both happen after every switch above has already been set.
        PayThreeNet iapPayInfo = (PayThreeNet)PGIAPManager.sharedInstance.payInfo;
        iapPayInfo.SetPayChannelID(int.Parse(info.pgPayChannel));
    }

    /// <summary>
    /// Turns the remote features off and sets VipFingerPro to 100. If an earlier session saved a
    /// blocked state, the same update prompt is shown again without a server check.
    /// </summary>
    private void OnGetServerControlFailed()
    {
        Singleton<GameRunningInfo>.Instance.EnableMM = false;
        Singleton<RoleGiftManager>.Instance.AllowEnterLevelWhenFull = false;
        Singleton<RoleGiftManager>.Instance.EnableFingerGuid = false;
        Singleton<RoleGiftManager>.Instance.EnableGiftPop = false;
        Singleton<RoleGiftManager>.Instance.EnableComplain = false;
        Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop = false;
		Singleton<RoleGiftManager>.Instance.AllowShowPKLottery = false;
        Singleton<RoleGiftManager>.Instance.EnableShowFloatGift = false;
        Singleton<RoleGiftManager>.Instance.EnableBillingView = false;
        Singleton<RoleGiftManager>.Instance.EnableFilmADView = false;
        Singleton<RoleGiftManager>.Instance.VipFingerPro = 100;
        OpenNewVersionTip = false;
        if (!allowPlayGame)
        {
            PopPackageLogic.m_pIns.OpenCommonBox(() =>
            {
                Application.OpenURL(GameUIController.m_pIns.url);
            }
                , Application.Quit, CKCommon.strEff_Brown + "游戏有新版本，请前往更新！" +
                "[-]", string.Empty, "确定", "取消");
            OpenNewVersionTip = true;
        }
    }

    /// <summary>
    /// ServerControl's events are static. Subscribing here and removing the same handlers in
    /// OnDisable keeps callbacks away from a disabled component.
    /// </summary>
    void OnEnable()
    {
        ServerControl.OnConnectionSuccess += OnConnectionSuccess;
        ServerControl.OnConnectionFailed += OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess += OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed += OnGetServerControlFailed;
    }

    void OnDisable()
    {
        ServerControl.OnConnectionSuccess -= OnConnectionSuccess;
        ServerControl.OnConnectionFailed -= OnConnectionFailed;
        ServerControl.OnGetServerControlInfoSuccess -= OnGetServerControlSuccess;
        ServerControl.OnGetServerControlInfoFailed -= OnGetServerControlFailed;
    }

	/// <summary>
	/// Clears the level extras flags; EndGame calls this for every run.
	/// </summary>
	public void RestartLevelGame()
	{
		LevelStatistic.m_pIns.UseExHP = false;
		LevelStatistic.m_pIns.UseExCoin = false;
    	LevelStatistic.m_pIns.UseExScore = false;
	}

    /// <summary>
    /// Clicks stay disabled until delayStartGame finishes. It saves the previous mode and switches
    /// to level mode. It sets up an NPC race, a boss, or plain roads from the level's goal, then
    /// preloads effects, the boss, obstacles and bends for each road id. Only then does it run
    /// _invoke_StartGame.
    /// </summary>
    public void Invoke_StartLevelGame()
    {
    	NGUIButton.CanClick = false;
        
        Singleton<GameModeControl>.Instance.LastGameMode = Singleton<GameModeControl>.Instance.CurGameMode;
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.LEVEL_MODE;
        Singleton<LanternLogic>.Instance.curRuningLanternNums = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;
        LevelConfig level = GameRunningData.m_pIns.LevelConfig;
        if (level != null && ExLevelGoalType.IsNpc(level.MajorGoal))
        {
            //target NPC race
            LevelNPCConfig config = Singleton<LevelNPCConfigManager>.Instance.GetNPCInfoByLevel(level.LevelID);
            Singleton<LevelNPCLogic>.Instance.InitNPC(config);
        }
        else if (level != null && ExLevelGoalType.IsBoss(level.MajorGoal))
        {
            BossLogicManager.m_pIns.LevelHaveBoss = true;
        }
        else
        {
            PKRunningLogic.m_pIns.RestoreRoadNum2Change();
            BossLogicManager.m_pIns.LevelHaveBoss = false;
        }

        if (PKProgressbar.m_pIns != null)//为防止初始化的时候报错
        {
            PKProgressbar.m_pIns.NonePKInit();
        }

        SoundPlayerController.m_pIns.FadeSoundByType(string.Empty);
        LevelStatistic.m_pIns.InitLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, RoleRunLogic.m_pIns.CurStatisticsInfo);
        RoleRunLogic.m_pIns.Reset();
        GameRunningData.m_pIns.ResetBounceTrick();

        PoolManager.Instance.Destroy();

        EffectFactory.m_pInstance.Preload();
        LevelBossManager.Instance.Reset();
        LevelBossManager.Instance.PreLoad();
        LevelRoadConfig levelRoadInfo = Singleton<LevelRoadConfigManager>.Instance.GetLevelRoadInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId, GameRunningData.CurLevelSeries);
        for (int i = 0; i < levelRoadInfo.RoadIdLst.Count; i++)
        {
            RoadInfo rInfo = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)levelRoadInfo.RoadIdLst[i]);
            MySceneManager.m_pIns.PreloadObstacle(rInfo);
            MySceneManager.m_pIns.PreloadBendRoad(rInfo);
        }
        _invoke_StartGame();
        // The unload operation is handed to the coroutine, which waits for it before bringing in
        // the UI. GC.Collect runs in between.
        AsyncOperation op = Resources.UnloadUnusedAssets();
        GC.Collect();
        StartCoroutine(delayStartGame(op));
    }

    /// <summary>
    /// Yields one frame at a time until unloading completes. It then resets the camera, shows the
    /// main panel with the level pause panel pushed on top, hides characters, unregisters the level
    /// info panel and re-enables clicks.
    /// </summary>
    IEnumerator delayStartGame(AsyncOperation _op)
    {
        while (!_op.isDone)
        {
            yield return null;
        }
		CameraController.m_pIns.CharacterPanelRoleResetCamera();
        UILogic.m_pIns.BringIn(PANEL_NAME.MAIN_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.LEVELPAUSE_PANEL);
        CharacterManager.m_pIns.HideAll();
        MainPanelLogic.m_pIns.InitShow();
        SoundController.m_pIns.PlaySoundByName("Button");
        UILogic.m_pIns.UnRegistPanel(PANEL_NAME.LEVELINFO_PANEL);
        NGUIButton.CanClick = true;
    }

	/// <summary>
	/// Set from the server's download URL on success and opened when the player confirms an update
	/// prompt.
	/// </summary>
	public string url = string.Empty;
	[HideInInspector]
	public string curPayChannel = string.Empty;
}
