/*
 * Drives the character-selection panel. The player steps through a fixed chain of six heroes, and
 * each step activates that hero in GameRunningData, shows its model and previewed suit, and
 * refreshes the upgrade and unlock buttons, chip counts and gift entries. PreSeeRoleType is the
 * state most methods share: ShowUnlockPanel, setNewPackageShow, Invoke_FullLevelBtn and
 * Invoke_StartGame all act on whichever hero it names. Many Invoke_ handlers open another panel
 * with BringIn followed by PushPanel(CHARACTER_PANEL), and many return early while the tutorial is
 * enabled. A per-hero "ThisRoleClickFullLevel" flag in LocalInfoLogic decides whether the
 * max-level preview is shown.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;


[RequireComponent(typeof(SummerTimeLimit))]
public class CharacterPanelLogic : BaseWin {

	static CharacterPanelLogic _pIns = null;

	/// <summary>
	/// When no instance has been stored yet, the getter asks UILogic to register the character
	/// panel and then returns _pIns. Only the private setter fills the field, and Awake is the
	/// caller that does so.
	/// </summary>
	public static CharacterPanelLogic m_pIns
	{
		get
		{
			if (_pIns == null)
			{
				UILogic.m_pIns.RegistPanel(PANEL_NAME.CHARACTER_PANEL);
			}
			return _pIns;
		}
		private set
		{
			_pIns = value;
		}
	}

	
	#region 关卡模式和無限模式 的特有

	[SerializeField]
	private GameObject goldObj;

	[SerializeField]
	private GameObject candyObj;


	public UISprite BG;

	//皮肤按钮
	[SerializeField]
	private NGUIButton suitBtn;


	GameObject effect;




	public UISprite  SpecialPakagePrice_Sprite;


	public UILabel TotalCoinsTxt;

	public UILabel TotalGemsTxt;
	#endregion

	//for 无双模式的
	private static readonly IDictionary<int, int> roleProMap = new Dictionary<int,int>()
	{
		{RoleLogicNew.HeroType.TuTu,10},
		{RoleLogicNew.HeroType.TTFather,20},
		{RoleLogicNew.HeroType.TTMother,20},
		{RoleLogicNew.HeroType.ZhuangZhuang,20},
		{RoleLogicNew.HeroType.ShuaZi,15},
		{RoleLogicNew.HeroType.XiaoMei,15},
	};

	/// <summary>
	/// Init runs the random hero pick only while this is true and clears it right afterwards, so
	/// the pick happens once per time it is set.
	/// </summary>
	public bool NeedAutoFixedRole=true;

	/// <summary>
	/// When true, Init skips the random pick and keeps the hero already in PreSeeRoleType.
	/// </summary>
	public bool Jump2SomeRole=false;

    [SerializeField]
    private UISprite iconStartGame;
    private NGUIButton _btnStartGame;

    /// <summary>
    /// Looked up lazily from the GameObject of iconStartGame and cached, so Init can swap its
    /// normal sprite together with the icon.
    /// </summary>
    NGUIButton btnStartGame
    {
        get
        {
            if (null == _btnStartGame)
            {
                _btnStartGame = iconStartGame.gameObject.GetComponent<NGUIButton>();
            }
            return _btnStartGame;
        }
    }

    public void Init(bool _jump2LastUnlock=true)
    {
        // After a purchase made through UnLockCharacterWin, the bought hero becomes CurHeroType.
        // PreSeeRoleType is not changed here; it still decides which hero the rest of Init shows.
        if (_jump2LastUnlock)
        {
            if (UnLockCharacterWin.m_pInstance.gameBuyRole)
            {
                GameRunningData.m_pIns.CurHeroType = UnLockCharacterWin.m_pInstance.gameBuyRoleIndex;
            }
        }



        // The random pick never runs in PK mode. Because NeedAutoFixedRole is cleared right after
        // the pick, a later Init keeps the hero the player is viewing.
        if (!Singleton<GameModeControl>.Instance.IsInPKMode() && !Jump2SomeRole && NeedAutoFixedRole)
		{
			fixedPosition();
			NeedAutoFixedRole = false;
		}
	



		
		//激活本面板. 
		GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);


		//显示当前角色模型
		showCurHeroModel();


		// The refreshes below all read PreSeeRoleType, so they must run after the random pick and
		// the activation above.
		SetNextLastBtn();
		
		//重置升级动画
		Singleton<QuestionLogic>.Instance.BoxAnimPlaying=false;
		
		
		ShowCouldUpdateNumber();
		
		//刷新孔明灯数量
		RefeshExChangeNum();
		
		
		//每个人 不同的 升级时 需要的 条件也不同. 
		ShowUnlockPanel(PreSeeRoleType);

        // The summer gift is shown while it has not been shown yet and has not been bought.
        // Outside the tutorial the first Init marks it as shown, so later calls take the else
        // branch, which hides it and lets setNewPackageShow pick another gift entry. During the
        // tutorial the mark is not set, so it stays eligible.
        if (!HaveShowSummerPack && !SummerPackageHasBuy)
        {
            if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
            {
            
                UpdateSummerPackageShow(true);
            }
            else
            {
                HaveShowSummerPack = true;
                UpdateSummerPackageShow(true);
            }   
        }
        else
        {
            UpdateSummerPackageShow(false);
        }



        // No mode and level mode share the level start sprite, and every other mode uses the
        // countdown sprite. Invoke_StartGame branches on the same condition when it picks the next
        // panel.
        if(Singleton<GameModeControl>.Instance.CurGameMode==GAME_MODE.NONE
        || Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            iconStartGame.SetSpriteDynamicByWidthOrHigh("Main_Btn_StarLevel", 172,true);
            btnStartGame.normalSprite = "Main_Btn_StarLevel";
        }
        else
        {
            iconStartGame.SetSpriteDynamicByWidthOrHigh("DJS_BtnStar", 172, true);
            btnStartGame.normalSprite = "DJS_BtnStar";
        } 
    }

	#region 特殊礼包的展示
 
	public void UpdateNewPackage()
	{
        // Does nothing while the summer gift is still eligible, so the summer entry stays in
        // place. Otherwise it rebuilds the other gift entries.
        if (!HaveShowSummerPack && !SummerPackageHasBuy)
        {
        }
        else
        {
            UpdateSummerPackageShow(false);

        }
	}

    protected bool summerPackageHasBuy;
    /// <summary>
    /// The setter writes 1 or 0 to LocalInfoLogic so the purchase survives restarts. Awake reads it
    /// back into the field directly, without going through the setter.
    /// </summary>
    public bool SummerPackageHasBuy
    {
        get
        {
            return summerPackageHasBuy;
        }
        set
        {
            summerPackageHasBuy = value;
            LocalInfoLogic.m_pIns.SetInt("SummerPackageHasBuy", summerPackageHasBuy ? 1 : 0);
        }
    }



    protected SummerTimeLimit summerTL;

    /// <summary>
    /// Fetched lazily. RequireComponent guarantees a SummerTimeLimit on the same GameObject, so the
    /// lookup finds one.
    /// </summary>
    public SummerTimeLimit SummerTL
    {
        get
        {
            if (null == summerTL)
            {
                summerTL = GetComponent<SummerTimeLimit>();
            }
            return summerTL;
        }
    }

	#endregion


	#region 名字和上一个 下一个nguibtn 
	
	/// <summary>
	/// TuTu is the first link and XiaoMei the last link of preNextRoleMap, so the button that would
	/// step past either end is hidden.
	/// </summary>
	public void SetNextLastBtn()
	{
		if(PreSeeRoleType==RoleLogicNew.HeroType.XiaoMei)
		{    //hide next 
			NextRoleBtn.SetActive(false);
			LastRoleBtn.SetActive(true);
		}
		else if(PreSeeRoleType==RoleLogicNew.HeroType.TuTu)
		{	
			LastRoleBtn.SetActive(false);
			NextRoleBtn.SetActive(true);
		}
		else
		{
			NextRoleBtn.SetActive(true);
			LastRoleBtn.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Navigation buttons. Every method that changes PreSeeRoleType updates them so that neither
	/// can step off the ends of the chain.
	/// </summary>
	public GameObject LastRoleBtn;
	public GameObject NextRoleBtn;
	
	
	#region 角色升级和解锁相关. 
	
	#region 解锁面板

	/// <summary>
	/// Container for the chip counts and the unlock cost. ShowUnlockPanel shows it only for a hero
	/// whose state is HERO_STATE.UNLOCK.
	/// </summary>
	public GameObject unlockPanel;

    public UISprite curRoleIcon;
    public UILabel text_CurRoleChipNum;
    public UILabel text_CurRoleNeedChipNum;
    public UILabel text_PanelNeedRoleNum;

	//显示解锁相关的一个面板. 
	public GameObject button_Upgrade;
	public UILabel button_UpgradeTxt;
	
	public GameObject button_Unlock;

	public GameObject button_MaxSee;
	
	
	public UILabel FullTxt;


    NGUIButton _fullBtn;
	public GameObject button_OneClickMax;

	//解锁时需要的 货币类型和价格
	public GameObject UnlockPanel_gemIcon;
	public GameObject UnlockPanel_goldIcon;
	public UILabel text_PanelUnlockCost;

	public GameObject SpecialPackage;

	/// <summary>
	/// Filled by ShowUnlockPanel from the last entry that ComputeUnlockNeed returns. They hold the
	/// currency and amount shown on the unlock cost label.
	/// </summary>
	public CURRENCY_TYPE Panel_cType;
	public int Panel_NeedNum;

    NGUIButton fullBtn
    {
        get
        {
            if (null == _fullBtn)
            {
                _fullBtn = FullTxt.GetComponent<NGUIButton>();
            }
            return _fullBtn;
        }
    }


    public void RefreshUpdateAndUnlockState()
    {
        #region 角色预览的状态

        {
            // Hides the unlock UI without checking the hero's state. After that, only the
            // full-level flag decides between the upgrade button and the one-click max button.
            button_Unlock.SetActive(false);
            unlockPanel.SetActive(false);

            if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
            {
                button_Upgrade.SetActive(false);
                button_OneClickMax.SetActive(true);
            }
            else
            {
                button_Upgrade.SetActive(true);
                button_OneClickMax.SetActive(false);
            }
        }
        #endregion
    }
	
	public void RefreshBtnStateForAllHeroPackage()
	{
		// 满级 
			if(GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
		   {		
			   return ; 
			}
		
		button_Unlock.SetActive(false);
		unlockPanel.SetActive(false);			
		button_Upgrade.SetActive(true);	
		button_UpgradeTxt.SetText("升级角色");
	}

	private void updateFullSeeBtn()
	{
		// The label acts as a toggle. When the preview flag is on it offers to cancel the preview,
		// and otherwise it offers to turn on the full-level preview.
		if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel"+PreSeeRoleType,0)==1)
		{
			FullTxt.SetText("取消");
		}
		else
		{
			FullTxt.SetText("满级");
		}
	}

	//显示当前选中的模型
	private void showCurHeroModel(bool _playSound = true)
	{
		// The model is dressed in the suit SuitManager currently previews for this hero, not
		// necessarily one the player owns.
		CharacterManager.m_pIns.ShowCurHeroModel(PreSeeRoleType, _playSound);
		SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, Singleton<SuitManager>.Instance.PreviewSuit(PreSeeRoleType));
	}
	
	#endregion
	
	
	
	#endregion
	
	
	
	
	#region 在所有角色中 进行挑选. 
	
	public void Invoke_NextPresentShowRole()
	{
		// Half of the presses go through the silent path and then play the new hero's entry line.
		// PreSeeRoleType has already moved when the sound is looked up, so the line belongs to the
		// newly shown hero.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		
		//播放角色登场的时候的 语音. 
		if(UnityEngine.Random.Range(0,2)==0)
		{
			NextPresentShowRole( false);
			SoundPlayerController.m_pIns.PlaySoundByName( Singleton<GameRunningInfo>.Instance.RoleSoundData(PreSeeRoleType).EnterClothPanel);
		}
		else
		{
			NextPresentShowRole();
		}
	}

    /// <summary>
    /// Moves forward one link in preNextRoleMap, for example from ZhuangZhuang to ShuaZi. At
    /// XiaoMei the hero stays the same, but the counts, the unlock panel, the sound and the
    /// suit-panel sync below still run.
    /// </summary>
    public void NextPresentShowRole(bool _playSound = true)
    {
        // do nothing 
        if (PreSeeRoleType == RoleLogicNew.HeroType.XiaoMei)
        {
        }
        else
        {
            PreSeeRoleType = preNextRoleMap.GetValueByKey<int, int>(PreSeeRoleType, RoleLogicNew.HeroType.TuTu);
            {
                GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
                showCurHeroModel(_playSound); // 显示选中的模型
            }
        }
        if (PreSeeRoleType == RoleLogicNew.HeroType.XiaoMei)
        {
            NextRoleBtn.SetActive(false);
        }
        // This runs on every call, including at the last hero, so the upgrade count and the unlock
        // panel always match PreSeeRoleType.
        ShowCouldUpdateNumber();

        ShowUnlockPanel(PreSeeRoleType);

        LastRoleBtn.SetActive(true);



        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

        // 同步试装界面的. 
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
    }

    //显示解锁和升级面板.	
    public void ShowUnlockPanel(int _roleType)
    {
        // The gift entries depend on PreSeeRoleType, so they are rebuilt each time the panel
        // refreshes. The max-preview button is shown by default and hidden again only for heroes
        // at max level.
        setNewPackageShow();
        button_MaxSee.SetActive(true);
        button_OneClickMax.SetActive(false);
        // A hero whose state is anything but HERO_STATE.UNLOCK gets the upgrade button. At max
        // level the same button is relabelled as an info button, and otherwise the stored
        // full-level flag can swap it for the one-click max button.
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
        {


            unlockPanel.SetActive(false);

            button_Upgrade.SetActive(true);
            button_UpgradeTxt.SetText("升级角色");

            button_Unlock.SetActive(false);


            // 满级 
            if (GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
            {
                button_UpgradeTxt.SetText("角色信息");
                button_MaxSee.SetActive(false);
            }
            else
            {
                if (LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0) == 1)
                {
                    button_Upgrade.SetActive(false);
                    button_OneClickMax.SetActive(true);
                }
            }
        }
        else
        {
            unlockPanel.SetActive(true);
            button_Unlock.SetActive(true);
            button_Upgrade.SetActive(false);
        }





        //在这种 情况下， 显示 未解锁时 的样子.
        //解锁时需要的 货币类型和价格
        {
            UnlockPanel_gemIcon.SetActive(false);
            UnlockPanel_goldIcon.SetActive(false);
            // Both currency icons are hidden first, so at most one is visible afterwards. A null
            // result leaves the cost label and Panel_ fields as they were.
            var ret = GameRunningData.m_pIns.ComputeUnlockNeed(PreSeeRoleType);
            if (ret != null)
            {
                // Each pass overwrites the previous one, so only the last pair is shown. For
                // example, [GOLD 500, GEM 30] displays 30 with the gem icon.
                for (int i = 0; i < ret.Length; i++)
                {
                    Panel_cType = (ret[i].CurrencyType);
                    Panel_NeedNum = (int)(ret[i].CurrencyValue);
                }

                text_PanelUnlockCost.SetText(Panel_NeedNum);
                if (Panel_cType.Equals(CURRENCY_TYPE.GEM))
                {
                    UnlockPanel_gemIcon.SetActive(true);
                }
                else
                {
                    UnlockPanel_goldIcon.SetActive(true);
                }
            }
        }

        #region 角色碎片相关
        // TuTu and any hero without a chip entry skip this block, so the chip labels keep whatever
        // the previous hero left in them. A chip type missing from RoleUnlockWhereMap would make
        // the dictionary indexer throw KeyNotFoundException.
        if (RolePropertyManager.m_pIns.ContainsChip(_roleType) && _roleType != RoleLogicNew.HeroType.TuTu)
        {
            NewRoleConfig nrc = RolePropertyManager.m_pIns.GetRoleConfig(_roleType);
            var _studyType = nrc.RoleChip;
            CurRoleChipNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[_studyType].ItemCount;
            NeedChipNum = nrc.ChipCountNeed;
            text_CurRoleChipNum.SetText(CurRoleChipNum);
            text_CurRoleNeedChipNum.SetText("/" +NeedChipNum);
            text_PanelNeedRoleNum.SetText(RoleUnlockWhereMap[_studyType]);
            curRoleIcon.spriteName = IconTool.GetIconName(_studyType);
        }
        #endregion



        // Runs last, so the label reflects the flag after the button states above have been set.
        updateFullSeeBtn();
        
        SuitPreviewLogic.m_pIns.UpdateSuitAboutShow(_roleType, Singleton<SuitManager>.Instance.PreviewSuit(_roleType));
    }


    /// <summary>
    /// Turns off the full-level preview flag for any hero whose state is not HERO_STATE.UNLOCK. The
    /// wing is hidden only when the hero is not at max level, so a max-level hero keeps it.
    /// </summary>
    public void AutoCancelFullSee()
    {
        if (GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState != HERO_STATE.UNLOCK)
        {
            LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel" + PreSeeRoleType, 0);
            //未满级时 隐藏翅膀
            if (!GameRunningData.m_pIns.RoleLevelMax(PreSeeRoleType))
            {
                CharacterManager.m_pIns.HideHeroWing();
            }
        }
    }
	
	public void Invoke_LastPresentShowRole()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		
		//播放角色登场的时候的 语音. 
		if(UnityEngine.Random.Range(0,2)==0)
		{
			LastPresentShowRole( false);
			SoundPlayerController.m_pIns.PlaySoundByName( Singleton<GameRunningInfo>.Instance.RoleSoundData(PreSeeRoleType).EnterClothPanel);
		}
		else
		{
			LastPresentShowRole();
		}
	}
	
	/// <summary>
	/// GetKeyByValue looks up the predecessor in preNextRoleMap, for example from ShuaZi back to
	/// ZhuangZhuang. Unlike NextPresentShowRole, the unlock panel and the upgrade count are
	/// refreshed only when the hero actually changes.
	/// </summary>
	public void LastPresentShowRole(bool _playSound =true)
	{
		// do nothing 
		if(PreSeeRoleType==RoleLogicNew.HeroType.TuTu)
		{}
		else
		{		
			PreSeeRoleType=preNextRoleMap.GetKeyByValue<int,int>(PreSeeRoleType);

			{
				GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
				showCurHeroModel(_playSound); // 显示选中的模型
				
				ShowUnlockPanel(PreSeeRoleType);
                ShowCouldUpdateNumber();
			}
		}
		
		
		if(PreSeeRoleType==RoleLogicNew.HeroType.TuTu)
		{
			LastRoleBtn.SetActive(false);
		}
		
		NextRoleBtn.SetActive(true);
		
		
		SoundController.m_pIns.PlaySoundByName("ChangeRoles");

        // 同步试装界面的.  
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);
	}
	#endregion
	
	#region 解锁角色 
	public void Invoke_ActiveCharacter()
	{
		GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
	}
	
	public void Invoke_UnlockCharacter()
	{
		// Refreshes the unlock panel right away so the buttons reflect the hero's new state.
		GameRunningData.m_pIns.UnlockHero(PreSeeRoleType);
		ShowUnlockPanel(PreSeeRoleType);
	}
	
	public void HandUnlockHero()
	{
        // ZhuangZhuang is unlocked through UnLockCharacterWin, and every other hero through the
        // unlock popup on SuitCharacterPanel.
        if(PreSeeRoleType!= RoleLogicNew.HeroType.ZhuangZhuang)
        {
            SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(PreSeeRoleType);
        }
        else
        {
            UnLockCharacterWin.m_pInstance.OnEnter  (PreSeeRoleType);
        }

		
	}
	
	/// <summary>
	/// Sets the hero straight to ACTIVE, makes it the current hero, grants the FIRST suit through
	/// PopPackageLogic and then refreshes the panel for that hero.
	/// </summary>
	public void AutoLockRoleSuccess(int _RoleType)
	{
		//激活角色. 
		GameRunningData.m_pIns.LoadedHeroInfoMap[_RoleType].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
		GameRunningData.m_pIns.ActiveHero(_RoleType);

		PopPackageLogic.m_pIns.HandRoleSucesss(_RoleType,CLOTH_INDEX_TYPE.FIRST);
		SoundController.m_pIns.PlaySoundByName("GetProp");

		ShowUnlockPanel(_RoleType);
	}
	
	#endregion
	
	//进入登场界面的时候 默认选中的角色. 
	public void SelectSon()
	{
		// Steps backwards silently until TuTu is reached, and each step still plays the change
		// sound and syncs the suit panel. From ShuaZi this takes four steps: ZhuangZhuang,
		// TTMother, TTFather, TuTu.
		while(PreSeeRoleType!=RoleLogicNew.HeroType.TuTu)
		{
			LastPresentShowRole(false);
		}
		SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType,CLOTH_INDEX_TYPE.FIRST);
	}
	
	//开始游戏  
	public void Invoke_StartGame()
	{   
		// During the LV_2 tutorial, starting is blocked until its dialog reaches STEP_SEVEN. The
		// checks below use two flags to build a two-press flow: the first press shows a prompt,
		// and the next press goes ahead.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable 
		 	   && Singleton<TutorialControl>.Instance.TutorialProgress==TUTORIAL_STAGE.LV_2
		 	   && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)LEVEL_TUTORIAL_STEP.STEP_SEVEN)
		{
			return ;
		}
		
		// For a hero still in state HERO_STATE.UNLOCK, the first press opens the unlock prompt.
		// The second press falls back to the current hero, and because the flag is now set, it
		// skips the suit check and clears both flags.
		if(GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState==HERO_STATE.UNLOCK)
		{
			if(!ShowNeedUnlockBeforeStartGame)
			{
				ShowNeedUnlockBeforeStartGame=true;
				HandUnlockHero();
				return ;
			}
			else
			{
				// 未购买角色就进入游戏 ， 进入默认角色. 
				PreSeeRoleType=GameRunningData.m_pIns.CurHeroType;
			}
		}
		
		// The same two-press rule applies to a previewed suit that is not owned. The first press
		// opens the buy-suit dialog, and the next press clears the flags and starts with the suit
		// as it is.
		if(!ShowNeedUnlockBeforeStartGame && !ShowCurSuitBeforeStartGame)
		{
			CLOTH_INDEX_TYPE curClothType=Singleton<SuitManager>.Instance.PreviewSuit(PreSeeRoleType);
			if(!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType,curClothType))
			{
				ShowCurSuitBeforeStartGame=true;
				SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
				return ;
			}
		}
		else
		{
			ShowNeedUnlockBeforeStartGame=false;
			ShowCurSuitBeforeStartGame=false;
		}
		
		//播放一次开始游戏的时候的 语音 
		RoleRunLogic.m_pIns.PlayHeroSound(HeroManager.Instance.GetHeroInfo(GameRunningData.m_pIns.CurHeroType).GetSelectedSoundName());
        // Level mode, or no mode, goes to level selection. Other modes open the item-begin panel
        // after recording that entry in GameRunningData.
        if (Singleton<GameModeControl>.Instance.CurGameMode == GAME_MODE.NONE ||
            Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            enterLevel();
        }
        else
        {
            UILogic.m_pIns.BringIn(PANEL_NAME.ITEMBEGIN_PANEL);
            UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);

            GameRunningData.m_pIns.RegistItemBegin();

            ItemBeginPanelLogic.m_pIns.InitShow();
        }
		HideEffect();
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	//显示可以升级多少
	//如果为0 ， 某些位置需要特殊处理.  	
	public void ShowCouldUpdateNumber()
	{

        // The number shown is the count of upgrades available for the HP property only, computed
        // for the previewed hero.
        int canUpgradeHeroSkillNum = GameRunningData.m_pIns.GetCanUpgradeHeroSkillNum(
            PreSeeRoleType, RoleLogicNew.RolePropertyType.HP);

		// Zero and negative counts both hide the badge, and the text is cleared so a 0 never
		// flashes when it reappears.
		if(canUpgradeHeroSkillNum<=0)
		{
			couldUpdateNum.gameObject.SetActive(false);
			//击杀掉不让显示一个0
			couldUpdateNum.SetText(string.Empty);
		}	
		else
		{
			couldUpdateNum.gameObject.SetActive(true);
			couldUpdateNum.SetText(canUpgradeHeroSkillNum);
		}
	}
	
	#endregion



	
	#region 进入试衣间 -- 道具商店  --  信笺购买 
	
	//进入试衣间 
	public void GoToFittingRoom()
	{
		// Blocks the fitting room during the LV_2 tutorial until its dialog reaches STEP_SEVEN.
		// Outside the tutorial it always opens.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable 
		       && Singleton<TutorialControl>.Instance.TutorialProgress==TUTORIAL_STAGE.LV_2
		       && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)LEVEL_TUTORIAL_STEP.STEP_SEVEN)
		{
			return ;
		}
		
		
		//按钮 1--  试衣间 			
		UILogic.m_pIns.BringIn(PANEL_NAME.PANFITTINGROOM);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
	}

	//入口2  = 加金币
	public void Invoke_AddCoin()
	{
		// The gold and candy entries both open the power-ups panel and differ only in which
		// OptionItem tab they select afterwards.
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		
		//按钮 2--道具商店 
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);					
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		HideEffect();	
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Gold);
	}
	//入口3; 加糖果
	public void Invoke_AddCandy()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);	
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		HideEffect();
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Candy);
	}
	
	public void PlayNowHeroSound(int _roleType, string _soundName)
	{
		RoleRunLogic.m_pIns.PlaySpecifyHeroSound(_roleType, _soundName);
	}
	
	
	#region 问号
	public void Invoke_QuestionButton()
	{
		// Opens the question panel in its rules view and refreshes the remaining chances shown
		// there. RegistQuestion records the entry in GameRunningData.
		UILogic.m_pIns.BringIn(PANEL_NAME.QUESTION_PANEL);	
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		//打点 
		GameRunningData.m_pIns.RegistQuestion();

		//宝箱说明 
		QuestionPanelLogic.m_pIns.ChangeQuestionStateShow(QuestionState.REGULATION);

		QuestionPanelLogic.m_pIns.UpdateRemainChance();
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	#endregion
	
	public void Invoke_ShowQinZi()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);	
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	
	/// <summary>
	/// Toggles the per-hero full-level preview flag. The swap between the upgrade button and the
	/// one-click max button happens only for heroes not in state HERO_STATE.UNLOCK, while the flag,
	/// the wing and the label change for any hero.
	/// </summary>
	public void Invoke_FullLevelBtn()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		
		//如果已经 满级 
		if(LocalInfoLogic.m_pIns.GetInt("ThisRoleClickFullLevel"+PreSeeRoleType,0)==1)
		{
			if(GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState!=HERO_STATE.UNLOCK)
			{
				//preview 
				{
					button_Upgrade.SetActive(true);
					button_OneClickMax.SetActive(false);
				}
			}
			//显示 
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel"+PreSeeRoleType,0);
			CharacterManager.m_pIns.HideHeroWing();
			
			FullTxt.SetText("满级");

			CharacterManager.m_pIns.UpdatePreviewSee();
		}
		else
		{
			if(GameRunningData.m_pIns.LoadedHeroInfoMap[PreSeeRoleType].RoleRunningInfoObj.HeroState!=HERO_STATE.UNLOCK)
			{
				//preview 
				{
					button_Upgrade.SetActive(false);
					button_OneClickMax.SetActive(true);
				}
			}
			
			
			
			LocalInfoLogic.m_pIns.SetInt("ThisRoleClickFullLevel"+PreSeeRoleType,1);
			
			CharacterManager.m_pIns.ShowHeroWing();

			FullTxt.SetText("取消");

            RoleModel.m_pIns.ShowSpecialEffect();
		}
	}
	#endregion


	#region 进入孔明灯商店
	
	public void Invoke_EnterLanternShop()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}
		UILogic.m_pIns.BringIn(PANEL_NAME.LANTERNSHOPPANEL);	
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}
	#endregion



	public UILabel couldUpdateNum;


	// 动画需要
	public GameObject ShowObj;

    public GameObject GiveClothAnimObj;

    [SerializeField]
    private GameObject[] vipTipArr;

	
	public UILabel CanExchangeTypeNumText ; //孔明灯可兑换数量
	private int m_nCanExchangeTypeNum;      //孔明灯可兑换数量
    

	#region Awake初始化 OnEnable动画起始位置
	
    private void Awake()
    {


        // The instance is stored first, so the m_pIns getter stops asking UILogic to register the
        // panel and other objects can reach this one during the rest of Awake.
        m_pIns = this;

        int[] arr1 = new int[] { 0, 2, 4 };
        System.Random r = new System.Random();
        int result1 = arr1[r.Next(arr1.Length)];


        CharacterManager.m_pIns.Init(gameObject.GetComponent<CharacterBase>());

        EventDelegate.Set(suitBtn.onClick,()=>{
            SuitCharacterPanel.m_pInstance.Invoke_CharacterPanelBuySuitBtn();
        } );

		// Keeps couldUpgradeNumTxt in step with PowerupLogic. OnEnable also calls the handler once
		// with the current value, because changes may happen while the panel is hidden.
		Singleton<PowerupLogic>.Instance.OnCouldUpgradeNumChangeEvent += onCouldUpgradeNumChangeHandler;


        // Restores the purchase flag saved by SummerPackageHasBuy; 1 means bought.
        summerPackageHasBuy = LocalInfoLogic.m_pIns.GetInt("SummerPackageHasBuy", 0) == 1;

	}
	
    public void ShowEffect()
    {

    }

    public void HideEffect()
    {

    }
	
	
	/// <summary>
	/// Forward chain TuTu, TTFather, TTMother, ZhuangZhuang, ShuaZi, XiaoMei. Next reads it by key
	/// and Last by value; XiaoMei has no successor and TuTu no predecessor.
	/// </summary>
	private static readonly Dictionary<int, int> preNextRoleMap
        = new Dictionary<int, int>()
        {
            {RoleLogicNew.HeroType.TuTu,RoleLogicNew.HeroType.TTFather},
            {RoleLogicNew.HeroType.TTFather,RoleLogicNew.HeroType.TTMother},
            {RoleLogicNew.HeroType.TTMother,RoleLogicNew.HeroType.ZhuangZhuang},
            {RoleLogicNew.HeroType.ZhuangZhuang,RoleLogicNew.HeroType.ShuaZi},
            {RoleLogicNew.HeroType.ShuaZi,RoleLogicNew.HeroType.XiaoMei},
        };
	
	/// <summary>
	/// The hero currently previewed. It starts at TuTu and is changed by the navigation methods,
	/// the random pick, ShowAssignRole and Invoke_StartGame.
	/// </summary>
	private int preSeeRoleType=GameLogicNew.RoleLogicNew.HeroType.TuTu;


    public int PreSeeRoleType
    {
        get
        {
            return preSeeRoleType;
        }
        set
        {
            preSeeRoleType = value;
        }
    }
	
    void Start()
    {

        InitSpecialPakageBtn();
    }

    private void InitSpecialPakageBtn()
    {

    }

    private void OnEnable()
    {
        Debug.Log("random insAdv:" + GameUIController.baolichaping);
        Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(GameUIController.baolichaping);

        // A saved mode is copied back into the current mode once and then cleared, so a later
        // enable without a new saved mode keeps the current mode.
        if (Singleton<GameModeControl>.Instance.LastGameMode != GAME_MODE.NONE)
        {
            Singleton<GameModeControl>.Instance.CurGameMode = Singleton<GameModeControl>.Instance.LastGameMode;
        }
        Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;

        SceneBuilder.m_pIns.RestoreFirstRoadType();

        ShowCouldUpdateNumber();

        VipGiveClothAnimInit();

        onCouldUpgradeNumChangeHandler(Singleton<PowerupLogic>.Instance.CouldUpgradeItemNumbers);

        // The tutorial-related display object sits 31 units lower when GameRunningInfo asks for
        // the moved position.
        if (Singleton<GameRunningInfo>.Instance.NeedMoveShowPos)
        {
            ShowObj.transform.localPosition = new Vector3(0f, -165.6f, 0f);
        }
        else
        {
            ShowObj.transform.localPosition = new Vector3(0f, -134.6f, 0f);
        }
    }

    public void VipGiveClothAnimInit()
    {
        // First hides the tips for levels 0 to max-1, then shows only the tip at the current VIP
        // level. For example, with max 5 and current level 2, tips 0–4 are hidden and tip 2 is
        // shown again. The array must hold at least max entries.
        for (int i = Singleton<VipManager>.Instance.GetMaxVipLevel() - 1; i >= 0; i--)
        {
            vipTipArr[i].SetActive(false);
        }

        //判断当前的Vip等级是否为最大等级
        if (!Singleton<VipRunningData>.Instance.IsMaxVipLevel)
        {
            GiveClothAnimObj.SetActive(true);
            vipTipArr[Singleton<VipRunningData>.Instance.CurVipLevel].SetActive(true);
        }
        else
        {
            GiveClothAnimObj.SetActive(false);
        }
    }

	#endregion

	#region 信息显示 
	
	public void BindCurStatisticsInfoShow(IDictionary<CURRENCY_TYPE,CurrencyTypeValuePair> _currencyInfoMap)
	{
		//当前金币情况
		TotalCoinsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue);
		//当前钻石情况
		TotalGemsTxt.SetText(_currencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		
		
		_currencyInfoMap[CURRENCY_TYPE.GOLD].OnCurrencyNumChange+=(int _currencyValue)=>{
			
			TotalCoinsTxt.SetText(_currencyValue);
		};
		
		_currencyInfoMap[CURRENCY_TYPE.GEM].OnCurrencyNumChange+=(int _currencyValue)=>{
			
			TotalGemsTxt.SetText(_currencyValue);
		};
	}
	
	
	#endregion
	
	
	#region 各种状态 

	private int randomOne()
	{
        // UnityEngine.Random.Range(0, 10) returns 0–9, so values 0–7 give an 80% chance of picking
        // a hero and the rest return -1.
        if (UnityEngine.Random.Range(0, 10) <= 7)
        {
            int sum = 0;
            List<int> hasUnlockRoleList = new List<int>();
            // Heroes 1–6 that already own both the SECOND and THIRD suits are left out, and the
            // rest join a weighted draw using roleProMap. For example, with only two eligible
            // heroes of weight 20 and 15, sum is 35; rolls 0–19 pick the first in loop order and
            // 20–34 the second. With none eligible, sum is 0 and the method returns -1.
            for (int i = 1; i <= 6; i++)
            {
                if (Singleton<SuitManager>.Instance.SuitIsUnlock(i,CLOTH_INDEX_TYPE.THIRD)
                    && Singleton<SuitManager>.Instance.SuitIsUnlock(i, CLOTH_INDEX_TYPE.SECOND)
                    )
                {
                    continue;
                }
                sum += roleProMap[i];
                hasUnlockRoleList.Add(i);
            }

            int roleRandomResult = UnityEngine.Random.Range(0, sum);
            int tempRandom = 0;

            for (int i = 0; i < hasUnlockRoleList.Count; i++)
            {
                tempRandom += roleProMap[hasUnlockRoleList[i]];
                if (roleRandomResult < tempRandom)
                {
                    return hasUnlockRoleList[i];
                }
            }
            return -1;
        }
        else
        {
            return -1;
        }
    }
	
	
	/// <summary>
	/// Skipped during the tutorial. Otherwise it may switch the preview to a randomly weighted hero
	/// and dress it in a suit the player does not own yet.
	/// </summary>
	private void fixedPosition()
	{
		//无双模式启动的时候 ,随机从几个英雄中选择几个
		// 如在教学中，不处理. 
		if(	
			Singleton<TutorialControl>.Instance.IsTutorialEnable 
			)
		{	return ;}
		
		//随机 - 某一个角色. 较少一些. 
		int randomResult=randomOne();

		// A result of -1 leaves PreSeeRoleType unchanged. For a picked hero, the fourth suit takes
		// priority if the hero has one and it is locked; otherwise the first locked suit of THIRD,
		// then SECOND, is dressed.
		if(randomResult>0)
		{
			PreSeeRoleType=randomResult;
            if (Singleton<GameRunningInfo>.Instance.HasFourthSuit(PreSeeRoleType) && !Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.FOURTH))
            {
                Singleton<SuitManager>.Instance.DressOneSuit(PreSeeRoleType, CLOTH_INDEX_TYPE.FOURTH);
            }
            else
            {
                if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.THIRD))
                {
                    Singleton<SuitManager>.Instance.DressOneSuit(PreSeeRoleType, CLOTH_INDEX_TYPE.THIRD);
                }
                else if (!Singleton<SuitManager>.Instance.SuitIsUnlock(PreSeeRoleType, CLOTH_INDEX_TYPE.SECOND))
                {
                    Singleton<SuitManager>.Instance.DressOneSuit(PreSeeRoleType, CLOTH_INDEX_TYPE.SECOND);
                }
            }
		}
	}
	#endregion
	
 
	/// <summary>
	/// Hint shown under the chip count, keyed by the chip type taken from the hero's NewRoleConfig.
	/// Heroes whose chip type is missing here cannot pass through ShowUnlockPanel's chip block.
	/// </summary>
	public IDictionary<StudyItemType,string> RoleUnlockWhereMap=new Dictionary<StudyItemType,string>
	{
		{StudyItemType.SugarChip,"答题获得角色碎片"},
		{StudyItemType.MeiXianChip,"答题获得角色碎片"},
		{StudyItemType.FatherChip,"每日登陆获得角色碎片"},
		{StudyItemType.MotherChip,"乐跑中获得角色碎片"},
		{StudyItemType.XiaoMingChip,"乐跑中获得角色碎片"},
	};
	private int CurRoleChipNum=0;
	private int NeedChipNum=0;

	
	/// <summary>
	/// Flags for the two-press start flow in Invoke_StartGame. Each is set when a prompt is shown,
	/// and both are cleared when the start finally goes through.
	/// </summary>
	public bool ShowCurSuitBeforeStartGame=false;
	public bool ShowNeedUnlockBeforeStartGame=false;


	#region 升级和解锁相关

	/// <summary>
	/// 进入道具升级界面 
	/// </summary>
	public void Invoke_Powerups()
	{
        // During the LV_2 tutorial only dialog step four lets this through. ResetForceClick runs
        // before the panel change, and the power-up tutorial step is triggered once the panel is
        // showing.
        if (   Singleton<TutorialControl>.Instance.IsTutorialEnable 
        	&& Singleton<TutorialControl>.Instance.TutorialProgress==TUTORIAL_STAGE.LV_2
        	   && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)LEVEL_TUTORIAL_STEP.STEP_FOUR)
        {
        	return ;
        }
		//防止强制点击导致的出错. 
		DialogManager.m_pIns.ResetForceClick();
		UILogic.m_pIns.BringIn(PANEL_NAME.POWERUPS_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		HideEffect();
		SoundController.m_pIns.PlaySoundByName("Button");
		PowerupsPanelLogic.m_pIns.InitShow();
		PowerupsPanelLogic.m_pIns.ShowOneOptionItem(OptionItem.Prop);

		Singleton<UpgradeTutorial>.Instance.CharacterPowerUpTutorial();
	}

	/// <summary>
	/// 进入升级界面 
	/// </summary>
	public void Invoke_Upgrade()
	{

        // The same gate as Invoke_Powerups, but waiting for STEP_THREE, which leads into the
        // role-upgrade tutorial.
        if (   Singleton<TutorialControl>.Instance.IsTutorialEnable 
        	&& Singleton<TutorialControl>.Instance.TutorialProgress==TUTORIAL_STAGE.LV_2
        	   && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)LEVEL_TUTORIAL_STEP.STEP_THREE)
        {
        	return ;
        }
		//防止强制点击导致的出错. 
		DialogManager.m_pIns.ResetForceClick();
        UILogic.m_pIns.BringIn(PANEL_NAME.UPGRADE_PANEL);					
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		UpgradePanelLogic.m_pIns.InitShow();
		HideEffect();
		SoundController.m_pIns.PlaySoundByName("Button");
		
		Singleton<UpgradeTutorial>.Instance.UpgradeRoleTutorial();
    }
	#endregion
	
	public void Invoke_EnterVipSystemPanel()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
			return;

		UILogic.m_pIns.BringIn(PANEL_NAME.VIPSYSTEM_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		VipSystemPanelLogic.m_pIns.OnEnter(null, null, true);
		SoundController.m_pIns.PlaySoundByName("Button");
    }

	[SerializeField]
	private UILabel couldUpgradeNumTxt;
	
	/// <summary>
	/// 可升级数量变化时 调用 ， 显示升级次数. 
	/// </summary>
	/// <param name='_num'>
	/// _num.
	/// </param>
	private void onCouldUpgradeNumChangeHandler(int _num)
	{
		// Only an exact zero hides the label; any other value is shown as it is.
		if(_num==0)
		{
			couldUpgradeNumTxt.gameObject.SetActive(false);
		}
		else
		{
			couldUpgradeNumTxt.gameObject.SetActive(true);
			couldUpgradeNumTxt.SetText(_num);
		}
	}

    private IFunnyRank _curFunnuyRankLogic;
    /// <summary>
    /// Created on first use only, when returning to the ranking list.
    /// </summary>
    IFunnyRank curFunnuyRankLogic
	{
		get 
		{
			if (_curFunnuyRankLogic == null) 
			{
				_curFunnuyRankLogic = new EnterFunnyRankLogic();
			}
			return _curFunnuyRankLogic;
		}
	}
    public void Invoke_Return()
    {
        // During the tutorial the only accepted press is at LV_2 dialog index 6. It passes
        // STEP_SEVEN to the tutorial's dialog logic, the step the other LV_2 gates in this class
        // wait for, and then falls through to the normal return.
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable )
        {
            //点击强制吃激活
            if (Singleton<TutorialControl>.Instance.TutorialProgress == TUTORIAL_STAGE.LV_2
            && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex == 6)
            {
                DialogManager.m_pIns.ResetForceClick();
                LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).TutorialDialogLogic((int)LEVEL_TUTORIAL_STEP.STEP_SEVEN);
            }
            else
                return;
        }

        // If the panel was opened from the ranking list, that entry is dropped from UILogic's
        // history and the list is opened again through the ranking logic. Otherwise the previous
        // panel is brought back.
        if (UILogic.m_pIns.LastPanelName == PANEL_NAME.FUNNYRANKLST_PANEL)
        {
            UILogic.m_pIns.ExitLastPanelName();
            curFunnuyRankLogic.EnterFunnyRankLstPanel(PANEL_NAME.INIT_PANEL, true);
        }
        else
        {
            UILogic.m_pIns.BringLastPanelIn();
        }
    }

    #region 赠送的礼包
    public void ShowSpecialOfferPackage()
	{
		if(Singleton<TutorialControl>.Instance.IsTutorialEnable 
		       && Singleton<TutorialControl>.Instance.TutorialProgress==TUTORIAL_STAGE.LV_2
		       && LevelTutorialManager.m_pIns.GetCurLevelTutorial(TUTORIAL_STAGE.LV_2).DialogIndex!=(int)LEVEL_TUTORIAL_STEP.STEP_SEVEN)
		{
			return ;
		}

        PopPackageLogic.m_pIns.ShowSpecialOfferPackage(false);
	}
	#endregion



	#region 每日幸运活动
	public void Invoke_OpenLimitActivityIntro()
	{
		PopPackageLogic.m_pIns.Invoke_OpenLimitActivityIntro();
	}
	#endregion


	#region 脸谱礼包 

	public void Invoke_OpenIconFacePackage()
	{
		PopPackageLogic.m_pIns.Invoke_OpenIconFacePackage();
	}
	#endregion 
	
	
#region  一键升级 

	public void Invoke_UpgradeAllByOneClick()
	{
		// The button sound plays before the tutorial check, so it is heard even when the purchase
		// is blocked.
		SoundController.m_pIns.PlaySoundByName("Button");

		if(Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			return ;
		}

		PayManager.m_pIns.callPluginPurchase(PayType.Item4, null, null);
	}
	#endregion
	
	private void enterLevel()
	{
		UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.CHARACTER_PANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}


    #region 暑期活动礼包

    [SerializeField]
    private GameObject summerPackageObj;
    [SerializeField]
    private GameObject magicPackageObj;
    [SerializeField]
    private GameObject marsPackageObj;
    [SerializeField]
    private GameObject playboyPackageObj;
    [SerializeField]
    private GameObject clownPackageObj;

    public bool HaveShowSummerPack;

    private bool couldShowOtherPack;

    public void Invoke_ShowSummerPackage()
    {

        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        PopPackageLogic.m_pIns.ShowSummerPackage();
    }
     //总活动时间显示
    public void UpdateSummerPackageShow(bool _show)
    {
        // The summer gift and the four hero gifts never show together. Showing the summer gift
        // starts its countdown and locks out the others, and hiding it stops the countdown and
        // lets setNewPackageShow choose one hero gift.
        summerPackageObj.SetActive(_show);
        //如果显示礼包就隐藏其他，如果隐藏暑期礼包就开始显示其他。
        if (_show)
        {
            magicPackageObj.SetActive(false);
            marsPackageObj.SetActive(false);
            playboyPackageObj.SetActive(false);
            clownPackageObj.SetActive(false);
            couldShowOtherPack = false;
            SummerTL.StartCountDown();

        }
        else
        {
            SummerTL.StopCountDown();
            couldShowOtherPack = true;
            setNewPackageShow();
        }

    }



    public void RefreshGiftState()
    {
        UpdateSummerPackageShow(false);
    }
    #endregion

    #region 暑期活动设置其他礼包 
    /// <summary>
    /// 设置其他礼包的显示状态 
    /// </summary>
    private void setNewPackageShow()
    {
        // All four entries are hidden first, so at most one is visible when this returns. Nothing
        // more happens while the summer gift has the slot.
        magicPackageObj.SetActive(false);
        marsPackageObj.SetActive(false);
        playboyPackageObj.SetActive(false);
        clownPackageObj.SetActive(false);
        if (!couldShowOtherPack)
            return;
        bool showTTMotherView = false;
        bool showTTFatherView = false;
        bool availablePlayboy = false;
        bool availableClown = false;
        //对应角色未解锁 且 有对应礼包
        if (Singleton<RoleGiftManager>.Instance.EnablePlayboyGift != GIFT_STATE_TYPE.X && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            availablePlayboy = true;
            //优先考虑显示当前角色对应的
            if (PreSeeRoleType == RoleLogicNew.HeroType.ZhuangZhuang)
            {
                playboyPackageObj.SetActive(true);
                return;
            }
        }
        if (Singleton<RoleGiftManager>.Instance.EnableClownGift != GIFT_STATE_TYPE.X && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.ShuaZi].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            availableClown = true;
            if (PreSeeRoleType == RoleLogicNew.HeroType.ShuaZi)
            {
                clownPackageObj.SetActive(true);
                return;
            }
        }
        if (Singleton<RoleGiftManager>.Instance.EnableMarsGift != GIFT_STATE_TYPE.X && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.TTFather].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            showTTFatherView = true;
            if (PreSeeRoleType == RoleLogicNew.HeroType.TTFather)
            {
                marsPackageObj.SetActive(true);
                return;
            }
        }
        if (Singleton<RoleGiftManager>.Instance.EnableMagicGift != GIFT_STATE_TYPE.X && GameRunningData.m_pIns.LoadedHeroInfoMap[RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
        {
            showTTMotherView = true;
            if (PreSeeRoleType == RoleLogicNew.HeroType.TTMother)
            {
                magicPackageObj.SetActive(true);
                return;
            }
        }

        //随机显示各种礼包
        int nRandomRecord = UnityEngine.Random.Range(0, 5);
        if (showTTFatherView && (nRandomRecord == 0))
        {
            marsPackageObj.SetActive(true);
        }
        else if (showTTMotherView && (nRandomRecord == 1))
        {
            magicPackageObj.SetActive(true);
        }
        else if (availablePlayboy && (nRandomRecord == 2))
        {
            playboyPackageObj.SetActive(true);
        }
        else if (availableClown && (nRandomRecord == 3))
        {
            clownPackageObj.SetActive(true);
        }
        else if (availablePlayboy)
        {
            playboyPackageObj.SetActive(true);
        }
        else if (availableClown)
        {
            clownPackageObj.SetActive(true);
        }
        else if (showTTFatherView)
        {
            marsPackageObj.SetActive(true);
        }
        else if (showTTMotherView)
        {
            magicPackageObj.SetActive(true);
        }

    }




    //点击入口显示礼包
    public void Invoke_ShowMarsPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        PopPackageLogic.m_pIns.ShowMars(false);
    }

    public void Invoke_ShowMagicPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        PopPackageLogic.m_pIns.ShowMagic(false);
    }

    public void Inovke_ShowPlayboyPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        PopPackageLogic.m_pIns.ShowPlayboy(false);
    }

    public void Inovke_ShowClownPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return;
        }
        PopPackageLogic.m_pIns.ShowClown(false);
    }
    #endregion

    #region < 角色属性介绍面板 >

    RoleInfoTip _roleInfoTipObj;
    /// <summary>
    /// Registered on first use through PopPackageLogic and cached afterwards.
    /// </summary>
    RoleInfoTip roleInfoTipObj
    {
        get
        {
            if(null == _roleInfoTipObj)
            {
                _roleInfoTipObj =PopPackageLogic.m_pIns.RegistTip<RoleInfoTip>("RoleInfoTip");
            }
            return _roleInfoTipObj;
        }
    }

    public void Invoke_ShowRoleInfo()
    {
    }
#endregion

    [SerializeField]
    private UISprite newEntityIcon;

    //show new entity icon
    [SerializeField]
    private GameObject shopEffect;
    void Update()
    {
        // Recomputed every frame, so the shop marker follows the entity shop switch and the
        // activity windows as soon as they change.
        bool needShow = Singleton<EntityInfoManager>.Instance.EnableEntityExchangeShop
                && (Singleton<EntityInfoManager>.Instance.IsInEntityActivity || Singleton<EntityInfoManager>.Instance.IsNext7Activity);
        newEntityIcon.gameObject.SetActive(needShow);
        shopEffect.gameObject.SetActive(needShow);
    }

    //可兑换孔明灯商品种类个数
    public void RefeshExChangeNum()
    {
		
		// Counts shop entries the player can afford with the current lantern count and has not
		// already taken. Suit rewards are skipped once their suit is unlocked, and other rewards
		// are skipped once their "Gifts"+Index flag is 1. For example, with 12 lanterns and
		// entries costing 5, 10 and 20, two are affordable; if one of them is an owned suit, the
		// count is 1.
		IList<LanternShop> lanternLst = Singleton<LanternShopInfo>.Instance.GetLanternShopLst();
		m_nCanExchangeTypeNum = 0;
		int nLanternNum = (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount;

		for(int i=0;i<lanternLst.Count;i++)
		{
			if(nLanternNum >= lanternLst[i].LanternNum)
			{
				if(lanternLst[i].IsCloth)
				{
					if(Singleton<SuitManager>.Instance.SuitIsUnlock (lanternLst[i].GiftContent1))
					{
						continue;
					}
				}
				else
				{
					//根据索引 是兑换过的东西 就过滤
					if(LocalInfoLogic.m_pIns.GetInt("Gifts"+lanternLst[i].Index,0)==1)
					{
						continue;
					}
				}
				m_nCanExchangeTypeNum ++;
			}
		}
		
		// The badge is hidden when nothing can be exchanged, but the text is still set to 0.
		CanExchangeTypeNumText.gameObject.SetActive(!(m_nCanExchangeTypeNum==0));
		CanExchangeTypeNumText.SetText(m_nCanExchangeTypeNum);
    }

    public void BuyKeNanSuccess()
    {

        // When another panel is on top, only the main panel's lock button is refreshed. On this
        // panel the purchased hero becomes active right away.
        if (UILogic.m_pIns.CurPanelName != PANEL_NAME.CHARACTER_PANEL)
        {

            MainPanelLogic.m_pIns.RefreshLockBtn();

        }
        else
        {
            GameRunningData.m_pIns.ActiveHero(GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang);
        }

        // Grants ZhuangZhuang with the THIRD suit, refreshes the buttons, hides the holiday gift
        // and marks its countdown as finished.
        PopPackageLogic.m_pIns.HandRoleSucesss(RoleLogicNew.HeroType.ZhuangZhuang, CLOTH_INDEX_TYPE.THIRD);
        RefreshUpdateAndUnlockState();
        PopPackageLogic.m_pIns.HideNewYearPackage();
        TimeLimitActivityColdDown.instance.m_bIsCountDownOver = true;
    }

    public void ShowIconFacePackage()
    {
        PopPackageLogic.m_pIns.ShowPlayboy(false);
    }

    public void Invoke_ShowIronPack()
    {
        if (Singleton<TutorialControl>.Instance.IsTutorialEnable)
        {
            return ;
        }
        PopPackageLogic.m_pIns.ShowPlayboy(false);
    }

    public void ShowAssignRole(int _roleType, CLOTH_INDEX_TYPE _clothType=CLOTH_INDEX_TYPE.FIRST )
    {
        // Jumps straight to any hero in the chain. It runs the same refresh steps as the
        // step-by-step navigation, then sets the navigation buttons by the same rule as
        // SetNextLastBtn.
        PreSeeRoleType = _roleType;
        {
            GameRunningData.m_pIns.ActiveHero(PreSeeRoleType);
            showCurHeroModel();
            ShowUnlockPanel(PreSeeRoleType);
            ShowCouldUpdateNumber();
        }

        // 恢复上一个 和 下一个
        NextRoleBtn.SetActive(true);
        LastRoleBtn.SetActive(true);
        if (PreSeeRoleType == RoleLogicNew.HeroType.TuTu)
        {
            LastRoleBtn.SetActive(false);
        }
        if (PreSeeRoleType == RoleLogicNew.HeroType.XiaoMei)
        {
            NextRoleBtn.SetActive(false);
        }

        SoundController.m_pIns.PlaySoundByName("ChangeRoles");

        // 同步试装界面的. 
        SuitCharacterPanel.m_pInstance.SwitchRole(PreSeeRoleType);

        //显示解锁套装的试装
        if (_clothType != CLOTH_INDEX_TYPE.FIRST)
        {
            // The FIRST suit is already handled by showCurHeroModel's preview, so only a different
            // suit needs dressing here.
            SuitPreviewLogic.m_pIns.DressThisSuit(PreSeeRoleType, _clothType);
        }
    }
}
