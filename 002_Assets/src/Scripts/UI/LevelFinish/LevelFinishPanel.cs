using UnityEngine;
using StrAction = MyDebug.DebugStrEvent;
using System.Collections.Generic;
using System;


public class LevelFinishPanel : BaseWin
{
	#region 变量
	public static LevelFinishPanel m_pIns
	{
		get
		{
			if(null == _pIns)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.LEVELFINISH_PANEL);
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}
	private static LevelFinishPanel _pIns = null;

    [SerializeField]
    GameObject winShowObj;							//滑雪完成界面显示对象
    [SerializeField]
    GameObject loseShowObj;							//游戏失败界面显示对象

	[SerializeField] UILabel scoreTxt;							//获得分数
	[SerializeField] UILabel coinTxt;							//获得金币
	[SerializeField] UILabel addScoreTxt;						//分数增量
	[SerializeField] UILabel addcoinTxt;						//金币增量
    [SerializeField]
    UILabel failCoinTxt;                            //游戏失败 金币数量（隐藏）

    [SerializeField]
    GameObject[] boxObj;							//宝箱对象
	[SerializeField] Animation[] boxAnim;						//每一个宝箱的动画
	
	[SerializeField] GameObject matObj;								//材质对象
	[SerializeField] Animation matAnim;						//材质动画
	
	[SerializeField] UILabel boxName;							//材质名字

	[SerializeField] UILabel winLevelName;						//关卡名字

	[SerializeField] UISprite [] starSpr;						//每个星星对象
	[SerializeField] Animation [] starAnim;						//每个星星的动画

	[SerializeField] Transform [] buffAnimTrans;				//buff动画播放的位置

	private int totalGetNum = 0;								//总共获取的奖励的数量
	private int starAnimWait = 0;
	private bool starState2 = false;
	private bool starState3 = false;

	private int boxIndex = 0;

	[SerializeField] UILabel failLevelName;
    [SerializeField] UILabel failGoalTxt;
    [SerializeField] UILabel failGoalTxt_Boss;
    [SerializeField] UISprite failGoalBoss;
    [SerializeField] UILabel failComeOnLabel;

	public bool ForceClickStronger = false;

    [SerializeField] UISprite matSprite;
    [SerializeField] UILabel matName;
    [SerializeField] Transform boxRoot;
    [SerializeField] Transform matRoot;
    #endregion

    #region 属性
    #endregion

    #region 方法
    void Awake()
    {
        m_pIns = this;
        BindCurStatisticsInfoShow(RoleRunLogic.m_pIns.CurStatisticsInfo);
    }

    public void Init(bool _win, Nullable<KeyValuePair<ChipType, Int>> _param = null)
    {
		if (null != ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic) {
			//靠近直到被移除
			ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic.RecoveryChestMonsterItem ();
			ChestMonsterLogicManager.m_pIns.CurChestMonsterControl.MoveToFarAway ();

		}

        winShowObj.SetActive(_win);
        loseShowObj.SetActive(!_win);
        show ();
        if (_win) {
            //赢取奖励
            getLevelBox(_param);
          failCoinTxt.text = "";
            onStateChangeEventHandler(LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar);
        } else {
            failCoinTxt.text = 0.ToString();
            SoundController.m_pIns.PlaySoundByName("Failure");
        }

        if (_win) {
            if (!LocalInfoLogic.m_pIns.GetBool("FirstPass" + LevelRoadConfigManager.m_pIns.CurLevelId, false)) {
                LocalInfoLogic.m_pIns.SetBool("FirstPass" + LevelRoadConfigManager.m_pIns.CurLevelId, true);
                CollectManager.m_pIns.FirstPassLevel(LevelRoadConfigManager.m_pIns.CurLevelId, totalGetNum);
            }
            CollectManager.m_pIns.LevelComplete(LevelRoadConfigManager.m_pIns.CurLevelId, totalGetNum);
#if UNITY_ANDROID
            ADStrategy.m_pIns.Invoke_ShowChapingAdv(ADSType.ADS_LevelComplete);
#endif



        }
        else
        {
            var curRoleInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[GameRunningData.m_pIns.CurHeroType].RoleRunningInfoObj;
            CollectManager.m_pIns.LevelFailed(LevelRoadConfigManager.m_pIns.CurLevelId,
                GameRunningData.m_pIns.CurHeroType, curRoleInfo.GetPropertyCurLevel(GameLogicNew.RoleLogicNew.RolePropertyType.HP));
        }


        if (!TutorialControl.m_pIns.IsTutorialEnable )
        {
            if (ProjectConfigInfoControl.m_pIns.IsAdChannel)
            {
               //AD系统划掉
            }
        }
    }

    void OnDisable()
    {
        starAnimWait = 0;
    }

    //刷新UI数据
    void show()
    {
        LevelConfig levelInfo = BoxContentManager.m_pIns.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        failLevelName.text = levelInfo.LevelName;
        winLevelName.text = levelInfo.LevelName;
		if (levelInfo.MajorGoal.IsBoss ())
		{
            failGoalBoss.gameObject.SetActive(true);
			if (levelInfo.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_WOLF) {
                failGoalBoss.spriteName = "ICON_ Huanxiong";
			}else if(levelInfo.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_QIANG){
                failGoalBoss.spriteName = "ICON_ bareheaded";
			}else if(levelInfo.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_SNAKE){
                failGoalBoss.spriteName = "ICON_Snake essence";
            }
            else if (levelInfo.MajorGoal == LEVEL_GOAL_TYPE.DEFEAT_BOSS_NEW)
            {
                failGoalBoss.spriteName = "Icon_Boss";
            }
            failGoalBoss.MakePixelPerfect();

            failGoalTxt.text = string.Empty;
            failGoalTxt_Boss.text  = levelInfo.MajorParam + "S内\n打败BOSS";
            failComeOnLabel.text = "你的攻击力不够，快去升级角色吧";
		}
		else
		{
            failGoalBoss.gameObject.SetActive(false);
            failGoalTxt.text = BoxContentManager.m_pIns.GetLevelGoalConfig(levelInfo.MajorGoal).GoalDesc.Replace("X", levelInfo.MajorParam .ToString());
            failComeOnLabel.text = "目标没有完成，请继续努力";
		}
	}
	
	/// <summary>
	/// 运营奖励
	/// </summary>
	/// <param name="_score">_ 关卡产出的分值</param>
	public void UpdateShow(int _score ,float _scoreBuff, float _coinBuff)
	{
		RoleRunLogic.m_pIns.CurStatisticsInfo.Score = _score;
		RoleRunLogic.m_pIns.CurStatisticsInfo.Gold += (int)(RoleRunLogic.m_pIns.CurStatisticsInfo.Gold * _coinBuff);
        GameRunningData.m_pIns.UpdateTotalStatisticsInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);
        GameRunningData.m_pIns.UpdateCurrencyInfo(RoleRunLogic.m_pIns.CurStatisticsInfo);

		scoreTxt.text = _score.ToString();
		coinTxt.text = RoleRunLogic.m_pIns.CurStatisticsInfo.Gold.ToString();

		buffAnimTrans[0].gameObject.SetActive(_coinBuff == 0?false:true);
		buffAnimTrans[1].gameObject.SetActive(_scoreBuff == 0?false:true);

		addScoreTxt.text = "+" + _scoreBuff * 100 + "%";
		addcoinTxt.text = "+" + _coinBuff * 100 + "%";

        LevelStatistic.m_pIns.CurLevelRunningInfo.BestScore = _score;
	}

    /// <summary>
    /// 根据星星数产生动画改变
    /// </summary>
    /// <param name="_type"></param>
	private void onStateChangeEventHandler(STAR_TYPE _type)
	{
		int length = 1;
		totalGetNum = 1;
		if ((_type & STAR_TYPE.STAR_2) == STAR_TYPE.STAR_2)
		{
			length++;
		}
		if ((_type & STAR_TYPE.STAR_3) == STAR_TYPE.STAR_3)
		{
			length++;
		}

		totalGetNum = length;

		for(int ii = 0; ii < 3; ii++)
		{
			updateStarState(ii + 1, ii < length);
		}
	}

    /// <summary>
    /// 刷新特定的星星
    /// 2---0 --> 结束按钮上出现
    /// 1---1
    /// 3---2
    /// </summary>
    /// <param name="_index">星星序号 1-3</param>
    /// <param name="_state">true-已达成</param>
	private void updateStarState(int _index, bool _state)
	{
		int index = 0;
		switch(_index)
		{
		case 1:
			index = 1;
			break;
		case 2:
			index = 2;
			break;
		case 3:
			index = 0;
			break;
		}

		if(_state)
		{
			starSpr[index].spriteName = index == 0?"Icon_Star Big":"Icon_Star Small";
		}
		else
		{
			starSpr[index].spriteName = index == 0? "Icon_Star Big B" : "Icon_Star Small B";
		}

		if (starAnimWait == 0)
		{
			starSpr[1].gameObject.SetActive(false);
			Singleton<InvokeManager>.Instance.Invoke(0.5f,playThirstStar);
			starAnimWait++;
		}
		else if (starAnimWait == 1)
		{
			starSpr[2].gameObject.SetActive(false);
			starState2 = _state;

			Singleton<InvokeManager>.Instance.Invoke(1,playSecondStar);
			starAnimWait++;
		}
		else
		{
			starSpr[0].gameObject.SetActive(false);
			starState3 = _state;

			Singleton<InvokeManager>.Instance.Invoke(1.5f,playThirdStar);
		}
	}

    /// <summary>
    /// 出现第一个星星动画
    /// </summary>
	private void playThirstStar()
	{
		starSpr[1].gameObject.SetActive(true);
		starAnim[1].Play();
		playStarEff(1);
		SoundController.m_pIns.PlaySoundByName("Sound_Settlement1");
	}

    /// <summary>
    /// 出现第二个星星动画
    /// </summary>
	private void playSecondStar()
	{
		starSpr[2].gameObject.SetActive(true);
		starAnim[2].Play();
		if (starState2)
		{
			playStarEff(2);
		}
		SoundController.m_pIns.PlaySoundByName("Sound_Settlement2");
	}

    /// <summary>
    /// 出现第三个星星动画
    /// </summary>
	private void playThirdStar()
	{
		starSpr[0].gameObject.SetActive(true);
		starAnim[0].Play();
		if (starState3)
		{
			playStarEff(0);
		}
		SoundController.m_pIns.PlaySoundByName("Sound_Settlement3");

		for(int ii = 0; ii < buffAnimTrans.Length; ii ++)
		{

			buffAnimTrans[ii].localScale = Vector3.one;
		}

        //全部达成 播放三星特效
		if (totalGetNum == 3)
		{
            GameObject tempEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.LEVELTHREESTAR);
            tempEffect.transform.parent = transform;
            tempEffect.transform.localPosition = new Vector3(5f, 295f, 0f);
            tempEffect.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);


            GameObject.Destroy(tempEffect, 3f);
		}

        //播放开启宝箱的动画
		Singleton<InvokeManager>.Instance.Invoke(0.4f, PlayBoxAnim);
	}

    /// <summary>
    /// 播放 获得星星的特效
    /// </summary>
    /// <param name="_index"></param>
	private void playStarEff(int _index)
	{
		GameObject tempEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELFINISHSTAR);
		tempEffect.transform.parent = starSpr[_index].transform;
		tempEffect.transform.localPosition = Vector3.zero;
		tempEffect.transform.localEulerAngles = Vector3.one;
		
		GameObject.Destroy(tempEffect,1f);
	}
	
    /// <summary>
    /// 完成任务后的星星信息
    /// </summary>
    /// <param name="_starCount"></param>
	public void GetLevelStar(int _starCount = 1)
    {
        if (DailyBoxData.m_pIns.CurDailyBoxStar.CouldGetStar() &&
		!BoxInfoManager.m_pIns.CurPlayerLevelInfo.StarState)
        {
			BoxInfoManager.m_pIns.CurPlayerLevelInfo.GetStar(_starCount);
		}
	}

    /// <summary>
    /// 获得宝箱信息
    /// </summary>
	private void getLevelBox(Nullable<KeyValuePair<ChipType, Int>> _param)
        {
        // Full, Could not get
        if (BoxInfoManager.m_pIns.BoxRunningInfo.IsFull)
		{
			for(int ii = 0; ii < boxObj.Length; ii++)
			{
				boxObj[ii].SetActive(false);
			}
			boxIndex = -1;
			boxName.text = "宝箱已满";
			return;
		}

        // We got an object (BoxGet)
		LevelRewards rwd = BoxContentManager.m_pIns.GetLevelBox(LevelRoadConfigManager.m_pIns.CurLevelId,
		                                                        LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar.GetStarCount(),
		                                                        LevelStatistic.m_pIns.CurLevelRunningInfo.IsFirstStarState ? 1 : 0);
		LevelStatistic.m_pIns.CurLevelRunningInfo.UpdateFirstStarState();
		int index = BoxInfoManager.m_pIns.BoxRunningInfo.GetAFreeColumn();

        if(GameModeControl.m_pIns.LastGameMode != GAME_MODE.TutorialMode &&
            GameModeControl.m_pIns.LastGameMode != GAME_MODE.LEVEL_MODE){
            GetLevelStar(LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar.GetStarCount());

            GameRunningInfo.m_pIns.PlayStarAnim = false;
            if(null==LevelChoicePanelLogic.m_pIns)
            {
                UILogic.m_pIns.RegistPanel(PANEL_NAME.CHOICELEVEL_PANEL);
                LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[index].PutABox(rwd);
                LevelChoicePanelLogic.m_pIns.gameObject.SetActive(false);
            }
            else{
                LevelChoicePanelLogic.m_pIns.gameObject.SetActive(true);
                LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[index].PutABox(rwd);
                LevelChoicePanelLogic.m_pIns.gameObject.SetActive(false);
            }
        }
        else{
            LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[index].PutABox(rwd);
            LevelChoicePanelLogic.m_pIns.SetFlyBox(rwd.BoxType, index);
        }

		for(int ii = 0; ii < boxObj.Length; ii++)
		{
        	boxObj[ii].SetActive(false);
        }
		matObj.SetActive(false);
		boxIndex = (int)rwd.BoxType;

		boxName.text = BoxInfoManager.m_pIns.BoxConfigInfo.GetTreatureBox(rwd.BoxType).BoxName;
        CollectManager.m_pIns.BoxGet(rwd.BoxType);

		if(_param != null){
			if((int)_param.Value.Value > 0){
				boxRoot.localPosition = new Vector3(-98f, 102f, 0f);
				matRoot.localPosition = new Vector3(95f, 7f, 0f);

				MailAwardIconTools.m_pIns.SetSprite(ref matSprite, _param.Value.Key, 230);
				matName.text = _param.Value.Key.GetDesc() + "x" + _param.Value.Value;
			}
			else{
				boxRoot.localPosition = new Vector3(-2f, 102f, 0f);
				matRoot.localPosition = new Vector3(1000f, 7f, 0f);
			}
		}
		else{
			boxRoot.localPosition = new Vector3(-2f, 102f, 0f);
			matRoot.localPosition = new Vector3(1000f, 7f, 0f);
		}
	}
	
	public void PlayBoxAnim()
	{
		if (boxIndex >= 0)
		{
			boxObj[boxIndex].SetActive(true);
			boxAnim[boxIndex].Play();
		}
		matObj.SetActive(true);
		matAnim.Play();
	}


    /// <summary>
    /// 分享按钮触发Event
    /// </summary>
    public void Invoke_SuccessShowOffBtn()
    {
        if (TutorialControl.m_pIns.IsTutorialEnable)
        {
            Debug.LogError("仍然在教学之中！！！！！！！！！！！！！！！暂不允许分享");
            return;
        }
    }

    /// <summary>
    /// 确认按钮触发Event
    /// </summary>
    public void Invoke_SuccessOKBtn()
    {
        DialogManager.m_pIns.ResetForceClick ();
        GameUIController.m_pIns.EndGame();
        UILogic.m_pIns.BringLastPanelIn();

        #region For Tutorial
        if (TutorialControl.m_pIns.IsTutorialEnable && TutorialControl.m_pIns.TutorialProgress == TUTORIAL_STAGE.LV_1
            && GameUIController.m_pIns.OpenAllLevel)
        {
            UpgradeTutorial.Instance.ForceUnlockBoxTutorial();
        }
        #endregion
    }

    /// <summary>
    /// 下个关卡触发Event
    /// </summary>
    public void Invoke_SuccessNextLevelBtn()
    {
        int nextLevelId = Singleton<LevelRoadConfigManager>.Instance.CurLevelId + 1;
        GameRunningData.m_pIns.InitLevelInfo(nextLevelId);
        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(nextLevelId);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        SceneBuilder.m_pIns.FirstRoadType = BoxContentManager.m_pIns.GetLevelInfo(nextLevelId).InitSceneType;
        UILogic.m_pIns.BringIn(PANEL_NAME.LEVELINFO_PANEL);
    }

    /// <summary>
    /// 重新开始重玩
    /// </summary>
    public void Invoke_FailRestartBtn()
    {
		if (ForceClickStronger) {
			return;
		}

        Singleton<LevelRoadConfigManager>.Instance.InitLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
        Singleton<LevelFinishLogic>.Instance.InitLevelInfo();
        GameUIController.m_pIns.EndGame();
        RoleControl.m_pIns.Reset();
        MainPanelLogic.m_pIns.surplusNumberInit();
        GameUIController.m_pIns.RestartLevelGame();
        GameUIController.m_pIns.Invoke_StartLevelGame();
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// 确认
    /// </summary>
    public void Invoke_FailOKBtn()
    {
		if (ForceClickStronger) {
			return;
		}
        GameUIController.m_pIns.EndGame();
        UILogic.m_pIns.BringLastPanelIn();
    }

    /// <summary>
    /// 更加强大：跳转到升级界面
    /// </summary>
    public void Invoke_FailBeStronger()
    {
		if (ForceClickStronger) {
			ForceClickStronger = false;
			DialogManager.m_pIns.ResetForceClick ();
		}


        GameUIController.m_pIns.EndGame();
        //跳转到升级界面
        GameModeControl.m_pIns.LastGameMode = GAME_MODE.LEVEL_MODE;

        if (!GameRunningData.m_pIns.RoleLevelMax(GameRunningData.m_pIns.CurHeroType))
        {
            UILogic.m_pIns.ExPanel();
            CharacterPanelLogic.m_pIns.NeedAutoFixedRole = false;
            CharacterPanelLogic.m_pIns.Init(false);
            UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
            UpgradePanelLogic.m_pIns.InitShow();
        }
        else
        {
            UILogic.m_pIns.ExPanel();
            UILogic.m_pIns.BringLastPanelIn();
        }
    }
    
    /// <summary>
    /// 绑定实时显示的数据
    /// </summary>
    public void BindCurStatisticsInfoShow(CurStatistics _curStatisticsInfo)
    {
        _curStatisticsInfo.OnGoldChangeEvent += (obj) => { coinTxt.text = obj.ToString();failCoinTxt.text = 0.ToString(); };
        _curStatisticsInfo.OnScoreChangeEvent += (obj) => { scoreTxt.text = obj.ToString(); };
    }
    #endregion


	#region DebugInfo

	void OnDestroy()
	{
		int result = 0;
		
		result = Singleton<InvokeManager>.Instance.CancelInvoke(playSecondStar);
		if (result != 0)
		{
			playSecondStar();
		}
		result = Singleton<InvokeManager>.Instance.CancelInvoke(playThirdStar);
		if (result != 0)
		{
			playThirdStar();
		}
		result = Singleton<InvokeManager>.Instance.CancelInvoke(PlayBoxAnim);
		if (result != 0)
		{
			PlayBoxAnim();
		}
		GetLevelStar(LevelStatistic.m_pIns.CurLevelRunningInfo.LevelStar.GetStarCount());
	}
	#endregion
}
