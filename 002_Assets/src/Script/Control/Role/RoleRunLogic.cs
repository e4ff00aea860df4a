/*
 * Drives the hero's state for one run as a per-scene singleton: hero model and helper-hero swap,
 * property levels, unlocked skills, HP, items, shield, titan, lightning, invincibility and
 * end-of-run score. GameStart resets all of this and reloads hero data and skills, GameRealStart
 * applies opening items and timers, and Update ticks the heal, shield, item, lightning and
 * invincibility timers while the game is not paused. HP, gold and score live in the shared
 * CurStatistics object, which the main panel, RoleControl and LevelStatistic are bound to in
 * Start. UpdateCurStatisticsInfo folds skill, property, lottery, chest and food bonuses into the
 * final score shown on the finish panels.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GameLogicNew;
using RoleLogicNew = GameLogicNew.RoleLogicNew;

/// <summary>
/// Other systems reach this component through m_pIns, which Awake sets. Awake also builds the
/// statistics object before any Start runs.
/// </summary>
public class RoleRunLogic : MonoBehaviour
{
	public static RoleRunLogic m_pIns = null;
	/// <summary>
	/// Hero that SwitchHelpHero swaps in. It is recomputed on every CurHeroType assignment.
	/// </summary>
	private int helpHeroType;
	/// <summary>
	/// Hero type saved by SwitchHelpHero so that Revive can swap back.
	/// </summary>
	private int oriHeroType;
	private int curHeroType;
	/// <summary>
	/// Property values keyed by RolePropertyType ids, such as HP, Attack, ScoreBuff and CoinBuff.
	/// Assigning through the property also pushes HP into curInfo.
	/// </summary>
	private IDictionary<int, float> curHeroPropertyLevelMap = new Dictionary<int, float>();

	protected List<SkillBase> roleCurSkillLst;

	//Current Effect of the hero
	private GameLogicNew.ItemLogic.ItemModuleManager itemModuleManager = new GameLogicNew.ItemLogic.ItemModuleManager();
	[HideInInspector]
	public ModelLogic ModelLogicObj;
	private GameObject magicEffect;
	public bool InSorbCoin;

	public bool IBPaperPlane;

	private SheildAddLogic curSheildAdd;

	private GameObject effect;

	/// <summary>
	/// Ticked in Update and switched on by Revive or by the fly variant. Its callback sets
	/// BeInvincible and the shield-looking effect.
	/// </summary>
	private InvincibleState invincibleStateObj = new InvincibleState(3f);

	private CurStatistics curInfo;
	private HealHPLogic curHealHPLogic;

	private GameObject shieldEffect;

	private bool beInJumpHigh = false;


	private bool beInShield = false;

	public bool IsResetTitan = false;
	private bool beInTitan = false;
	public static event System.Action<bool> OnTitanStateChange;

	/// <summary>
	/// Seconds of pre-lightning warning before BeInLightning is set.
	/// </summary>
	public static readonly float LightningTime = 2f;
	private bool beInLightning = false;
	/// <summary>
	/// Setting true is ignored while the hero is titan, invincible, dashing or airborne. An active
	/// shield absorbs the strike instead: the shield drops and lightning stays off.
	/// OnLightningStateChange fires only on a real change.
	/// </summary>
	public bool BeInLightning
	{
		get
		{
			return beInLightning;
		}
		set
		{
			if (value)
			{
				if (BeInTitan || BeInvincible || RoleControl.m_pIns.m_bDash || RoleControl.m_pIns.BeInAir)
				{
					return;
				}
				if (BeInShield)
				{
					BeInShield = false;
					return;
				}
			}
			if (beInLightning != value)
			{
				beInLightning = value;
				if (null != OnLightningStateChange)
				{
					OnLightningStateChange(value);
				}
			}
		}
	}
	public static event System.Action<bool> OnLightningStateChange;

	private GameObject lightningEffectBefore;
	private GameObject lightningEffect;
	private GameObject lightningEffectAfter;
	/// <summary>
	/// True while the pre-lightning countdown in lightningCount is running.
	/// </summary>
	private bool enableLightning = false;
	private float lightningTimer = 0;


	/// <summary>
	/// Blocks new attack voice lines until the scheduled callback in GetAttackAnimName clears it.
	/// </summary>
	private bool beInCD;

	/// <summary>
	/// Extra score from UpdateScore calls, added on top of the score that computeScore recomputes
	/// from scratch. It is cleared in GameStart.
	/// </summary>
	private int SumDeltaScore = 0;

	protected FinishPanelLogic curFinishPanelLogic;
	void Awake()
	{
		m_pIns = this;
		ModelLogicObj = GetComponent<ModelLogic>();

		// The statistics object is created here, not in Start, so it exists before init binds UI
		// and other singletons to it.
		CurStatisticsInfo = new CurStatistics(0, 0, 0, 0, 0, 0, 0, 1, 0);
		curInfo = (CurStatistics)CurStatisticsInfo;
	}

	void Start()
	{
		init();
	}

	/// <summary>
	/// Keeps RoleControl's hero type in step with this component's type. The local setter then
	/// rebuilds the model only if the type changed.
	/// </summary>
	public void NotifeHeroChange(int _curHeroType)
	{
		RoleControl.m_pIns.SetCurHeroType(_curHeroType);
		CurHeroType = _curHeroType;
	}

	public CurStatistics CurStatisticsInfo
	{
		get;
		private set;
	}

	/// <summary>
	/// Hero TuTu is paired with TTFather, and every other hero is paired with TuTu.
	/// </summary>
	void setHelpHeroType(int _curHeroType)
	{
		if (_curHeroType == GameLogicNew.RoleLogicNew.HeroType.TuTu)
		{
			helpHeroType = GameLogicNew.RoleLogicNew.HeroType.TTFather;
		}
		else
		{
			helpHeroType = GameLogicNew.RoleLogicNew.HeroType.TuTu;
		}
	}

	public bool BeHelpHero
	{
		get;
		private set;
	}

	/// <summary>
	/// The original type is saved before switching, so Revive can restore it while BeHelpHero is
	/// true.
	/// </summary>
	public void SwitchHelpHero()
	{
		BeHelpHero = true;
		oriHeroType = CurHeroType;
		CurHeroType = helpHeroType;
	}

	int CurHeroType
	{
		get
		{
			return curHeroType;
		}

		set
		{
			// The model, suit, render setup and HP tip anchor are rebuilt only on an actual
			// change. Assigning the same type skips this work but still refreshes the helper
			// pairing below.
			if (curHeroType != value)
			{
				curHeroType = value;
				ModelLogicObj.InitRoleModel("role" + value);
				ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(Singleton<SuitManager>.Instance.NowDressSuit(value), false, true);
				ModelLogicObj.SetHeroRender();
				// 大头贴位置也要换
				HPTipManager.m_pIns.SetWorldTrans(ModelLogicObj.CurrentHPTipTrans);
			}
			setHelpHeroType(curHeroType);
		}
	}
	public IDictionary<int, float> CurHeroPropertyLevelMap
	{
		get
		{
			return curHeroPropertyLevelMap;
		}
		private set
		{
			curHeroPropertyLevelMap = value;
			// HP is copied into the statistics only when the map has an HP entry.
			if (curHeroPropertyLevelMap.ContainsKey(RoleLogicNew.RolePropertyType.HP))
			{
				curInfo.SetHP((int)curHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.HP]);
			}
		}
	}


	public bool IsMaxHP()
	{
		return curInfo.IsMaxHP();
	}
	/// <summary>
	/// HP is converted to float before dividing. For example, 30 of 120 gives 0.25, where integer
	/// division would give 0. A MaxHP of zero yields infinity or NaN instead of an exception.
	/// </summary>
	public float HPPercent()
	{
		return curInfo.HP * 1f / curInfo.MaxHP;
	}

	public SkillBase CurSkill
	{
		get;
		private set;
	}

	public List<SkillBase> RoleCurSkillLst
	{
		get
		{
			if (roleCurSkillLst == null)
			{
				roleCurSkillLst = new List<SkillBase>();
			}
			return roleCurSkillLst;
		}
	}

	public bool IsContainSkillType(SkillType skillType)
	{
		return GetRoleSkill(skillType) != null;
	}

	/// <summary>
	/// Linear scan that returns the first skill whose type matches, or null. IsContainSkillType is
	/// built on this null check.
	/// </summary>
	public SkillBase GetRoleSkill(SkillType skillType)
	{
		for (int i = 0; i < RoleCurSkillLst.Count; i++)
		{
			if (RoleCurSkillLst[i].CurSkillType.Equals(skillType))
			{
				return RoleCurSkillLst[i];
			}
		}
		return null;
	}

	public void UpdateHeroWing()
	{
		ModelLogicObj.SetHeroWing();
	}

	/// <summary>
	/// In tutorial levels 1 and 2 the hero type and properties come from the tutorial data, and
	/// that type is also written back into GameRunningData. Otherwise the type is read first,
	/// because the property map is looked up by CurHeroType. Skills and RoleControl's pass logic
	/// load only after the map is set.
	/// </summary>
	private void SetHeroInfo()
	{
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable &&
			(TUTORIAL_STAGE.LV_1 == Singleton<TutorialControl>.Instance.TutorialProgress ||
			TUTORIAL_STAGE.LV_2 == Singleton<TutorialControl>.Instance.TutorialProgress))
		{
			CurHeroPropertyLevelMap = Singleton<UpgradeTutorial>.Instance.TutorialHeroPropertyLevelMap;
			GameRunningData.m_pIns.CurHeroType = Singleton<UpgradeTutorial>.Instance.TutorialHeroType;
			CurHeroType = Singleton<UpgradeTutorial>.Instance.TutorialHeroType;
		}
		else
		{
			CurHeroType = GameRunningData.m_pIns.CurHeroType;
			CurHeroPropertyLevelMap = RolePropertyManager.m_pIns.GetHeroPropertyLevelMap(CurHeroType);
		}
		// The score rating multiplier defaults to 1 when the property is missing and is truncated
		// to int.
		Singleton<MultipleSystem>.Instance.Init((int)CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.ScoreRatingTimes, 1f), Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(RoleControl.m_pIns.CurHero.HeroType).ScoreLevel);
		LoadAndRefreshHeroProperty(CurHeroType);
		RoleControl.m_pIns.InitPassLogic();
	}

	/// <summary>
	/// The order matters here. Items are ended and hero data and skills load before Reset, because
	/// Reset reads the HP property. Reset runs before the max-HP item and the extra-HP setting so
	/// those apply on top of it. The heal and shield timers initialise last because they check the
	/// skill list that SetHeroInfo filled.
	/// </summary>
	public void GameStart(bool _useBeginItem = false)
	{
		SumDeltaScore = 0;

		BeHelpHero = false;
		IBDash = false;
		BeInShield = false;
		// IsResetTitan is true only while BeInTitan is cleared here. OnTitanStateChange handlers
		// can read it to tell a run reset from a normal titan end.
		if (BeInTitan)
		{
			IsResetTitan = true;
			BeInTitan = false;
			IsResetTitan = false;
		}
		BeInLightning = false;
		// A pending pre-lightning countdown is dropped, and its sound and effect are stopped.
		if (enableLightning)
		{
			enableLightning = false;
			SoundController.m_pIns.StopSound("PreLightning");
			resetLightningEffectBefore();
		}
		lightningTimer = 0;

		resetLightningEffectBefore();
		ResetLightningEffect();
		ResetLightningEffectAfter();

		ModelLogicObj.GameStart();

		// The laser effect of sorb coin is hidden at start; SetEnableSorbCoin turns it back on.
		if (ModelLogicObj.CurrentLaserEffect != null)
		{
			ModelLogicObj.CurrentLaserEffect.Renderer().enabled = false;
		}

		ResetItemManager();
		SetHeroInfo();

		// Distance tips restart from the first threshold on each run.
		lastDistanceTipIndex = 0;

		ResetInvincibleState();


		RoleLogic.m_pIns.LogicInfoInit();
		Reset();
		MainPanelLogic.m_pIns.Init();
		if (_useBeginItem && !Singleton<GameModeControl>.Instance.IsInLevelMode())
		{
			useIBMaxHP();
		}
		if (LevelStatistic.m_pIns.UseExHP)
		{
			curInfo.SetMaxHP(Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(LEVEL_IB_ITEM.EX_HP).ItemValue);
		}
		InitHealTimer();
		initSheildTimer();
	}


	/// <summary>
	/// Rebuilds the skill list from the hero's four skill slots. Slots unlock in order, gated by
	/// the hero's HP property level: slot 2 is checked only once slot 1's level is met, and so on.
	/// A later slot whose skill type is already present only overwrites that skill's SkillEV and is
	/// not added twice. CurSkill ends as the last unlocked slot's skill.
	/// </summary>
	public void LoadAndRefreshHeroProperty(int _roleType)

	{
		NewRoleSkill heroSkillInfo = SkillLogicManager.m_pIns.GetRoleSkill(_roleType);
		GameLogicNew.RoleLogicNew.RoleRunningInfoBase curHeroInfo = GameRunningData.m_pIns.LoadedHeroInfoMap[_roleType].RoleRunningInfoObj;

		// The shared EV map and the local list are emptied first, so a hero switch leaves none of
		// the previous hero's skills.
		SkillLogicManager.m_pIns.LevelEVMap.Clear();
		RoleCurSkillLst.Clear();

		// Skill unlocks follow the current level of the HP property, not a separate hero level.
		int curHeroLevel = curHeroInfo.GetPropertyCurLevel(RoleLogicNew.RolePropertyType.HP);

		if (curHeroLevel >= heroSkillInfo.UnlockLevel_1)
		{
			if (heroSkillInfo.SkillType_1 != SkillType.None)
			{
				SkillLogicManager.m_pIns.LevelEVMap.Add(heroSkillInfo.SkillType_1, heroSkillInfo.SkillParam_1);
				CurSkill = SkillLogicManager.m_pIns.GetSkill(heroSkillInfo.SkillType_1);
				RoleCurSkillLst.Add(CurSkill);
			}

			if (curHeroLevel >= heroSkillInfo.UnlockLevel_2)
			{
				if (heroSkillInfo.SkillType_2 != SkillType.None)
				{
					if (SkillLogicManager.m_pIns.LevelEVMap.ContainsKey(heroSkillInfo.SkillType_2))
					{
						SkillLogicManager.m_pIns.LevelEVMap[heroSkillInfo.SkillType_2] = heroSkillInfo.SkillParam_2;
						// This relies on the earlier slot having put the same skill into
						// RoleCurSkillLst. GetRoleSkill returns null when the type is not in the
						// list.
						GetRoleSkill(heroSkillInfo.SkillType_2).SkillEV = heroSkillInfo.SkillParam_2;
					}
					else
					{
						SkillLogicManager.m_pIns.LevelEVMap.Add(heroSkillInfo.SkillType_2, heroSkillInfo.SkillParam_2);
					}
					CurSkill = SkillLogicManager.m_pIns.GetSkill(heroSkillInfo.SkillType_2);
					if (!hasSomeSkill(RoleCurSkillLst, CurSkill))
					{
						RoleCurSkillLst.Add(CurSkill);
					}

				}

				if (curHeroLevel >= heroSkillInfo.UnlockLevel_3)
				{
					if (heroSkillInfo.SkillType_3 != SkillType.None)
					{
						if (SkillLogicManager.m_pIns.LevelEVMap.ContainsKey(heroSkillInfo.SkillType_3))
						{
							SkillLogicManager.m_pIns.LevelEVMap[heroSkillInfo.SkillType_3] = heroSkillInfo.SkillParam_3;
							GetRoleSkill(heroSkillInfo.SkillType_3).SkillEV = heroSkillInfo.SkillParam_3;
						}
						else
						{
							SkillLogicManager.m_pIns.LevelEVMap.Add(heroSkillInfo.SkillType_3, heroSkillInfo.SkillParam_3);
						}
						CurSkill = SkillLogicManager.m_pIns.GetSkill(heroSkillInfo.SkillType_3);
						if (!hasSomeSkill(RoleCurSkillLst, CurSkill))
						{
							RoleCurSkillLst.Add(CurSkill);
						}
					}
					if (curHeroLevel >= heroSkillInfo.UnlockLevel_4)
					{
						if (heroSkillInfo.SkillType_4 != SkillType.None)
						{
							if (SkillLogicManager.m_pIns.LevelEVMap.ContainsKey(heroSkillInfo.SkillType_4))
							{
								SkillLogicManager.m_pIns.LevelEVMap[heroSkillInfo.SkillType_4] = heroSkillInfo.SkillParam_4;
								GetRoleSkill(heroSkillInfo.SkillType_4).SkillEV = heroSkillInfo.SkillParam_4;
							}
							else
							{
								SkillLogicManager.m_pIns.LevelEVMap.Add(heroSkillInfo.SkillType_4, heroSkillInfo.SkillParam_4);
							}
							CurSkill = SkillLogicManager.m_pIns.GetSkill(heroSkillInfo.SkillType_4);
							if (!hasSomeSkill(RoleCurSkillLst, CurSkill))
							{
								RoleCurSkillLst.Add(CurSkill);
							}
						}
					}
				}
			}

		}

		// Jump count resets to 1 for every load and rises to the JumpAdd skill's EV, truncated to
		// int, only when that skill is unlocked.
		RoleControl.m_pIns.SetJumpTimes(1);
		if (IsContainSkillType(SkillType.JumpAdd))
		{
			int nextJumpTimes = (int)GetRoleSkill(SkillType.JumpAdd).SkillEV;
			RoleControl.m_pIns.SetJumpTimes(nextJumpTimes);
		}
		//	skill_FreeDailyAnswer
		if (IsContainSkillType(SkillType.FreeDailyAnswer))
		{
			GamePlayerPrefsData.Instance.SamedayAddFreeDailyAnswer();
		}
	}

	/// <summary>
	/// Compares by skill type, not by reference, so two skill objects of the same type count as
	/// duplicates.
	/// </summary>
	private bool hasSomeSkill(List<SkillBase> _roleCurSkillLst, SkillBase _curSkill)
	{
		for (int i = 0; i < _roleCurSkillLst.Count; i++)
		{
			if (_roleCurSkillLst[i].CurSkillType.Equals(_curSkill.CurSkillType))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Opening items, invincibility and the shield timer start only when the flag says the run
	/// really began. The paper-plane flag is always cleared.
	/// </summary>
	public void GameRealStart(bool _gameStartFlag)
	{
		IBPaperPlane = false;
		if (_gameStartFlag)
		{
			beginItemLogic();
			InitInvincibleState();
			startSheildTimer();
		}
	}

	public void Reset()
	{
		// HP is reset to the hero's HP property value, so CurHeroPropertyLevelMap must already
		// hold an HP entry; the indexer throws otherwise.
		curInfo.Reset((int)CurHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.HP], false);
		MainPanelLogic.m_pIns.Reset();
		HPTipManager.m_pIns.Reset();
		if (LotteryManager.m_pIns.LBuff != null)
		{
			LotteryManager.m_pIns.LBuff.ResetBuffFlag();
		}
	}

	public void AddUpperHP(int _deltaHP)
	{
		curInfo.SetMaxHP(_deltaHP);
	}

	public void AddUpperHP(float _deltaHPRate)
	{
		// The amount is truncated from the current HP, not the maximum. For example, HP 80 with
		// rate 0.25 passes 20.
		int deltaHP = (int)(curInfo.HP * _deltaHPRate);
		AddUpperHP(deltaHP);
	}

	public void HealHP(int _deltaHP)
	{
		curInfo.ComputeHP(_deltaHP);
		HPTipManager.m_pIns.SetWorldTrans(ModelLogicObj.CurrentHPTipTrans);
		HPTipManager.m_pIns.ShowAdd();

		//Create the effect of healing HP.
		GameObject effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_HEALHP);
		// The heal effect follows the role and is destroyed after 1.5 seconds.
		effect.transform.parent = RoleControl.m_pIns.transform;
		effect.transform.localPosition = new Vector3(0.58f, 0f, 0f);
		Destroy(effect, 1.5f);
	}

	public void addLantern(int _addDelta)
	{
		//Add lantern.
		GameRunningData.m_pIns.CollectionManager.CollectItem(StudyItemType.LANTERN, 1);
		MainPanelLogic.m_pIns.PlayLanternAnim();
	}

	public void HealHP(float _deltaHPRate)
	{
		// The amount comes from MaxHP. For example, MaxHP 200 with rate 0.15 heals 30.
		int deltaHP = (int)(curInfo.MaxHP * _deltaHPRate);
		HealHP(deltaHP);
	}

	/// <summary>
	/// Fills the caller's transform and animation event from the current model and returns the
	/// Attack property truncated to int.
	/// </summary>
	public int LogicInfoInit(ref Transform _trans, ref RoleAnimEvent _roleAnimEvent)
	{
		_trans = ModelLogicObj.CurrentRolePosTransform;
		_roleAnimEvent = ModelLogicObj.CurrentAnimEvent;
		return (int)CurHeroPropertyLevelMap[RoleLogicNew.RolePropertyType.Attack];
	}

	/// <summary>
	/// HP returns to MaxHP and invincibility starts. A helper hero is swapped back, and any
	/// lightning, shield, titan or pending pre-lightning state is cleared.
	/// </summary>
	public void Revive(float _rate = 1, bool _reviveSkill = false)
	{
		if (!_reviveSkill)
		{
			curInfo.Reset(curInfo.MaxHP, (int)_rate, true);
		}
		else
		{
			curInfo.Reset(curInfo.MaxHP, (int)_rate, true);
		}
		UseInvincibleState();
		if (BeHelpHero)
		{
			CurHeroType = oriHeroType;
		}
		BeInLightning = false;
		BeInShield = false;
		BeInTitan = false;
		if (enableLightning)
		{
			lightningTimer = 0f;
			enableLightning = false;
			SoundController.m_pIns.StopSound("PreLightning");
			resetLightningEffectBefore();
		}
	}

	public void AddItem(int _type)
	{
		//No plane item while flying.
		if (FlyControl.m_pIns.BeInAir && _type == GameLogicNew.ItemLogic.ItemType.ICPPlane)
		{
			return;
		}
		// Level comes from the item level map (-1 when missing) and duration is -1, unlike the
		// timed UseItem overload below.
		itemModuleManager.AddItem(_type, (int)ItemClassManager.m_pIns.ItemRunningObj.ItemTypeLevelMap.GetValueByKey(_type, -1), -1);
	}

	public void UseItem(int _type, int _level, int _time)
	{
        //设置过期时间和物品等级
        itemModuleManager.AddItem(_type, _level, _time);
	}

	/// <summary>
	/// The magic effect is created once under the object tagged MagicRoot and destroyed on disable,
	/// so repeated enables do not stack effects.
	/// </summary>
	public void SetEnableSorbCoin(bool _able)
	{
		itemModuleManager.SorbCoin = _able;
		ModelLogicObj.CurrentLaserEffect.Renderer().enabled = _able;
		InSorbCoin = _able;
		if (_able)
		{
			if (magicEffect == null)
			{
				magicEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGIC, Vector3.zero, Quaternion.identity);
				magicEffect.transform.parent = GameObject.FindGameObjectWithTag("MagicRoot").transform;
				magicEffect.transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			if (magicEffect != null)
			{
				Destroy(magicEffect);
				magicEffect = null;
			}
		}
	}

	public bool BeSorbCoin()
	{
		return itemModuleManager.SorbCoin;
	}

	public bool BeCanCreateItem(int _roadID)
	{
		return itemModuleManager.BeCanCreateItem(_roadID);
	}

	public void ResetItemManager()
	{
		itemModuleManager.EndAllItem();
	}

	/// <summary>
	/// Nothing happens unless ItemClassManager accepts the use. IBDash only raises the IBDash flag
	/// and is not handed to the item manager. IBPlane raises IBPaperPlane and is also added as an
	/// item.
	/// </summary>
	public bool UseItem(int _itemType)
	{
		if (!ItemClassManager.m_pIns.UseItem(_itemType))
		{
			return false;
		}

		if (_itemType == GameLogicNew.ItemLogic.ItemType.IBDash)
		{
			IBDash = true;
		}
		else
		{
			if (_itemType == GameLogicNew.ItemLogic.ItemType.IBPlane)
			{
				IBPaperPlane = true;
			}

			AddItem(_itemType);
		}

		return true;
	}

	public bool UseItem(string _itemTypeName)
	{
		int type = GameLogicNew.ItemLogic.ItemType.GetTypeByName(_itemTypeName);
		return UseItem(type);
	}

	/// <summary>
	/// The plane is free when the hero has the EndlessDash skill in endless or rank mode. Only
	/// otherwise is the shop's plane item checked.
	/// </summary>
	private void beginItemLogic()
	{
		if (ItemBeginPanelLogic.m_pIns != null && ItemBeginPanelLogic.m_pIns.IBDashInShop.IsItemUse)
		{
			UseItem(GameLogicNew.ItemLogic.ItemType.IBDash);
		}

        //begin paper plane
        if (IsContainSkillType(SkillType.EndlessDash) && (Singleton<GameModeControl>.Instance.IsInEndlessMode() ||
                Singleton<GameModeControl>.Instance.IsInRankMode()))
        {
            UseItem(GameLogicNew.ItemLogic.ItemType.IBPlane);
        }
        else
        {
        	if (ItemBeginPanelLogic.m_pIns != null && ItemBeginPanelLogic.m_pIns.IBPlaneInShop.IsItemUse)
        	{
        		UseItem(GameLogicNew.ItemLogic.ItemType.IBPlane);
        	}
        }
    }

	private void useIBMaxHP()
	{
		if (ItemBeginPanelLogic.m_pIns != null && ItemBeginPanelLogic.m_pIns.IBMoreHPInShop.IsItemUse)
		{
			UseItem(GameLogicNew.ItemLogic.ItemType.IBMoreHP);
		}
	}

	public bool IBDash
	{
		get;
		set;
	}

	/// <summary>
	/// While paused, nothing here advances, including the lightning countdown and invincibility.
	/// </summary>
	void Update()
	{
		if (GameUIController.m_pIns.m_PauseGame)
		{
			return;
        }

        // The fields are checked instead of the lazy properties, so timers are driven only after
        // something has created them.
        if (curHealHPLogic != null)
		{
			CurHealHPLogic.DriveHealTimer();
		}

		if (curSheildAdd != null)
		{
			CurSheilAdd.DriverTimer();
		}

		itemModuleManager.Update();
		lightningCount();
		invincibleStateObj.CallUpdate();
	}

	public SheildAddLogic CurSheilAdd
	{
		get
		{
			if (curSheildAdd == null)
			{
				curSheildAdd = new SheildAddLogic();
			}
			return curSheildAdd;
		}
	}



	private void initSheildTimer()
	{
		SkillBase sb = GetRoleSkill(SkillType.ShieldAdd);
		if (sb != null)
		{
			// The skill is cast to ShieldAdd; the ShieldAdd skill type is expected to map to that
			// class.
			CurSheilAdd.InitTimer((ShieldAdd)sb);
		}
	}

	private void startSheildTimer()
	{
		if (IsContainSkillType(SkillType.ShieldAdd))
		{
			CurSheilAdd.StartTimer();
		}
	}

	public void InitInvincibleState()
	{
		invincibleStateObj.Init();
	}

	public void UseInvincibleState()
	{
		// Both variants share the effect field. The normal variant shows a shield effect on entry,
		// while the fly variant only clears the flag and removes any effect when the state ends.
		invincibleStateObj.OnStateChange = showInvincibleEffect;
		invincibleStateObj.ActiveState();
	}

	public void UseInvincibleStateWhenFly()
	{
		invincibleStateObj.OnStateChange = showInvincibleEffectWhenFly;
		invincibleStateObj.ActiveState();
	}

	public void ResetInvincibleState()
	{
		invincibleStateObj.Reset();
	}

	private void showInvincibleEffect(bool _state)
	{
		BeInvincible = _state;
		if (_state)
		{
			effect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, transform.position, Quaternion.identity);
			effect.transform.parent = RoleControl.m_pIns.transform;
			effect.transform.localPosition = new Vector3(0f, 1.34f, 0f);
			effect.transform.localScale = Vector3.one;
		}
		else
		{
			if (effect != null)
			{
				Destroy(effect);
			}
		}
	}

	private void showInvincibleEffectWhenFly(bool _state)
	{
		BeInvincible = _state;
		if (!_state)
		{
			if (effect != null)
			{
				Destroy(effect);
			}
		}
	}

	public bool BeInvincible
	{
		get;
		private set;
	}

	private void init()
	{
		initStatisticsInfo();
		// Every gold change is mirrored into the achievement statistics.
		CurStatisticsInfo.OnGoldChangeEvent += (int _val) =>
		{
			GameRunningData.m_pIns.CurAchieveStatis.Gold = _val;
		};
	}

	private void initStatisticsInfo()
	{
		MainPanelLogic.m_pIns.BindCurStatisticsInfoShow(curInfo);
		RoleControl.m_pIns.BindCurStatisticsInfoShow(curInfo);
		LevelStatistic.m_pIns.BindCurStatisticsInfoShow(curInfo);
		curInfo.OnHPChangeEvent += refreshHP;
		GameUIController.m_pIns.UpdateGameNumberDisplay();
	}

	/// <summary>
	/// Runs on every HP change. Without the AddHpSecond skill any existing heal timer is finished.
	/// With the skill, the timer stops at full HP and restarts whenever HP is below max, but only
	/// if InitHealTimer already created it.
	/// </summary>
	private void refreshHP(int _curHP)
	{
		if (!IsContainSkillType(SkillType.AddHpSecond))
		{
			if (curHealHPLogic != null)
				CurHealHPLogic.FinishHealHPTimer();
			return;
		}
		if (curHealHPLogic == null)
		{
			return;
		}
		if (_curHP == curInfo.MaxHP)
		{
			CurHealHPLogic.EndHealHPTimer();
		}
		else
		{
			CurHealHPLogic.StartHealTimer();
		}
	}

	public void InitHealTimer()
	{
		if (IsContainSkillType(SkillType.AddHpSecond))
			CurHealHPLogic.InitHealTimer();
	}

	public HealHPLogic CurHealHPLogic
	{
		get
		{
			if (curHealHPLogic == null)
			{
				curHealHPLogic = new HealHPLogic();
			}
			return curHealHPLogic;
		}
	}

	public void AddCoin(int _coinValue)
	{
		CurStatisticsInfo.Gold += _coinValue;
		Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Collect_Coin);
	}

	public void AddGem(int _gemValue)
	{
		CurStatisticsInfo.Gem += _gemValue;
	}

	public bool BeInJumpHigh
	{
		get
		{
			return beInJumpHigh;
		}
		set
		{
			beInJumpHigh = value;
			// Turning this on gives a level 1 ICPJump item through the timed UseItem overload;
			// turning it off does nothing beyond the flag.
			if (beInJumpHigh)
			{
				UseItem(GameLogicNew.ItemLogic.ItemType.ICPJump, 1, 10);
			}
			else
			{
			}
		}
	}

	public bool BeInShield
	{
		get
		{
			return beInShield;
		}
		set
		{
			beInShield = value;
			// The shield effect object is reused if it already exists and is re-attached to this
			// transform each time.
			if (beInShield)
			{
				if (null == shieldEffect)
				{
					shieldEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SHIELD, Vector3.zero, Quaternion.identity);
				}
				shieldEffect.transform.parent = transform;
				shieldEffect.transform.localPosition = new Vector3(0, 1.34f, 0);
				shieldEffect.transform.localScale = Vector3.one;
			}
			else
			{
				// Turning the shield off destroys its effect and clears the main panel's shield
				// progress.
				if (shieldEffect != null)
				{
					Destroy(shieldEffect);
					shieldEffect = null;
				}
				if (MainPanelLogic.m_pIns != null)
				{
					MainPanelLogic.m_pIns.ResetShieldProgress();
				}
			}
		}
	}

	public bool BeInTitan
	{
		get
		{
			return beInTitan;
		}
		set
		{
			// The event fires before the field changes, so handlers reading BeInTitan still see
			// the old value.
			if (beInTitan != value)
			{
				if (null != OnTitanStateChange)
					OnTitanStateChange(value);

				beInTitan = value;
				if (beInTitan)
				{
					// Any running pre-lightning countdown ends on the next Update. The
					// BeInLightning setter then rejects the strike because the hero is titan.
					lightningTimer = LightningTime;// 立即启动pre 特效
				}
			}
		}
	}



	/// <summary>
	/// Lightning effects are detached and deactivated rather than destroyed, so the Show methods
	/// can reuse them.
	/// </summary>
	private void resetLightningEffectBefore()
	{
		if (lightningEffectBefore != null)
		{
			lightningEffectBefore.transform.parent = null;
			lightningEffectBefore.SetActive(false);
		}
	}

	private void showLightningEffectBefore()
	{
		if (null == lightningEffectBefore)
		{
			lightningEffectBefore = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTBEFORE);
		}
		lightningEffectBefore.SetActive(true);

		lightningEffectBefore.transform.parent = ModelLogicObj.CurrentModel.transform;
		lightningEffectBefore.transform.localPosition = ModelLogicObj.CurrentAnimEvent.HPTipRootTrans.localPosition
			+ new Vector3(0, 0.25f, 0);
	}

	public void ResetLightningEffect()
	{
		if (lightningEffect != null)
		{
			lightningEffect.transform.parent = null;
			lightningEffect.SetActive(false);
		}
	}

	public void ShowLightningEffect()
	{
		if (null == lightningEffect)
		{
			lightningEffect = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTONHEAD);
		}
		lightningEffect.SetActive(true);

		lightningEffect.transform.parent = transform;
		lightningEffect.transform.localPosition = new Vector3(0, 1.75f, -0.24f);
	}

	public void ResetLightningEffectAfter()
	{
		if (lightningEffectAfter != null)
		{
			lightningEffectAfter.transform.parent = null;
			lightningEffectAfter.SetActive(false);
		}
	}

	public void ShowLightningEffectAfter()
	{
		if (null == lightningEffectAfter)
		{
			lightningEffectAfter = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LIGHTAFTER);
		}
		lightningEffectAfter.SetActive(true);

		lightningEffectAfter.transform.parent = transform;
		lightningEffectAfter.transform.localPosition = new Vector3(0, 1.2f, -0.24f);
	}

	/// <summary>
	/// Starts the two-second warning that lightningCount turns into a strike; it is ignored while
	/// titan.
	/// </summary>
	public void PreLightning()
	{
		if (BeInTitan)// 开启金桃子时，不走雷电逻辑
		{
			return;
		}
		enableLightning = true;

		showLightningEffectBefore();
	}

	/// <summary>
	/// Each unpaused frame adds deltaTime and replays the warning sound until LightningTime is
	/// reached. The strike then goes through the BeInLightning setter, so it can still be blocked
	/// or absorbed there.
	/// </summary>
	private void lightningCount()
	{
		if (!enableLightning)
		{
			return;
		}
		if (lightningTimer < LightningTime)
		{
			lightningTimer += Time.deltaTime;
			SoundController.m_pIns.PlaySoundByName("PreLightning", false);
		}
		else
		{
			lightningTimer = 0;
			BeInLightning = true;
			enableLightning = false;
			SoundController.m_pIns.StopSound("PreLightning");

			resetLightningEffectBefore();
		}
	}


	/// <summary>
	/// The hit is passed to JudgeHP as a negative delta. A false result there means the hit would
	/// be fatal.
	/// </summary>
	public bool WhetherDeath(int _hitHP)
	{
		if (curInfo.JudgeHP(_hitHP * -1))
		{
			return false;
		}
		return true;
	}

	public void BeAttack(DEATH_TYPE _deathType, int _hitHP, bool _isNpc = false)
	{
		// The chest system may scale the damage before it is applied.
		_hitHP = MBSystem.m_pIns.GetCurHurt(_hitHP);
		HPTipManager.m_pIns.SetWorldTrans(ModelLogicObj.CurrentHPTipTrans);
		HPTipManager.m_pIns.ShowReduce();

		// A false result from ComputeHP takes the death path; otherwise the hero survives and
		// plays its hit sound.
		if (!curInfo.ComputeHP(_hitHP * -1))
		{
			PlayHeroSound("Death");

			CameraFocus.m_pIns.StartShake();

			RoleControl.m_pIns.enterDeath(_deathType);

			if (_isNpc)
			{
				Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_PK_Player_Death);
			}
        }
        else
        {
            Singleton<MultipleSystem>.Instance.BeAttacked();
            PlayHeroSound(HeroManager.Instance.GetHeroInfo(CurHeroType).GetBeAttackSoundName());
            if (Singleton<GameModeControl>.Instance.IsInPKMode())
            {
                PKProgressbar.m_pIns.UpdateRoleState(PKStatus.BeAttack);
            }
        }
	}

	public void EnterDeath()
	{
		ResetItemManager();
		UILogic.m_pIns.HideItemProgress();
	}


	public static readonly string[] HeroTypeNameArr = { "BigHead_", "Dad_", "Mum_", "CottonCandy_", "XiaoMing_", "MeiXian_", "IronFaceMan_", "PandaDuDu_", "Raccoon_", "Host_" };
	public AudioClip PlayHeroSound(string _soundName)
	{
		return PlaySpecifyHeroSound(CurHeroType, _soundName);
	}

	/// <summary>
	/// Hero types are 1-based, so type 1 uses the first prefix. A type outside 1 to the array
	/// length throws.
	/// </summary>
	public AudioClip PlaySpecifyHeroSound(int _hero, string _soundName)
	{
		string heroType = HeroTypeNameArr[_hero - 1];
		return SoundPlayerController.m_pIns.PlaySoundByName(heroType, _soundName);
	}

	/// <summary>
	/// Unity's integer Random.Range excludes the upper bound, so the roll is 1 to 9. Rolls 1 to 3
	/// play Attack1, 4 to 6 play Attack2, and 7 to 9 play nothing. A played clip keeps the voice
	/// cooldown for its length plus 0.5 to 1 second. The animation name is returned whether or not
	/// a voice plays.
	/// </summary>
	public string GetAttackAnimName(int _attackLevelAllow)
	{
		if (!beInCD)
		{
			beInCD = true;

			AudioClip ac = null;


			int random = Random.Range(1, 10);
			if (random <= 3)
			{
				ac = PlayHeroSound("Attack1");
			}
			else if (random <= 6 && random > 3)
			{
				ac = PlayHeroSound("Attack2");
			}

			if (ac != null)
			{
				Singleton<InvokeManager>.Instance.Invoke(ac.length + Random.Range(0.5f, 1f), () => { beInCD = false; });
			}
			else
			{
				beInCD = false;
			}
		}

		return ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>().GetAttackAnim();
	}

	public static readonly int SCORE_AFFECT_DIS = 1;
	public static readonly int SCORE_AFFECT_COINS = 0;
	public static readonly int SCORE_AFFECT_GHOST = 50;

	/// <summary>
	/// Distance counts 1 per unit, coins add nothing, and each kill is worth 50. With the
	/// extra-score item in level mode, kills grow by ItemValue percent with integer division: 7
	/// kills at 20 gives 7 + 140 / 100 = 8, so 8 * 50 = 400.
	/// </summary>
	private int computeScore(int _length, int _coins, int monsterKill)
	{
		if (Singleton<GameModeControl>.Instance.IsInLevelMode() && LevelStatistic.m_pIns.UseExScore)
		{
			monsterKill = monsterKill + (monsterKill * Singleton<LevelIBItemInfo>.Instance.GetLevelInfo(LEVEL_IB_ITEM.EX_SCORE).ItemValue) / 100;
		}
		return _length * SCORE_AFFECT_DIS + _coins * SCORE_AFFECT_COINS + monsterKill * SCORE_AFFECT_GHOST;
	}

	public void UpdateScore(int _deltaScore = 0)
	{
		SumDeltaScore += _deltaScore;
		// The score is rebuilt each call from length, gold and kills, plus every delta passed so
		// far.
		CurStatisticsInfo.Score = computeScore((int)CurStatisticsInfo.Length, CurStatisticsInfo.Gold, CurStatisticsInfo.MonsterKill) + SumDeltaScore;
	}

	/// <summary>
	/// Totals and currency are always recorded. Single-run records are skipped in the tutorial and
	/// in QinZi mode.
	/// </summary>
	private void sumbitRecord(StatisticsInfoBase _curStatisticsInfo)
	{
		GameRunningData.m_pIns.UpdateTotalStatisticsInfo(_curStatisticsInfo);

		if (!Singleton<TutorialControl>.Instance.IsTutorialEnable && !Singleton<GameModeControl>.Instance.IsInQinZiMode())
		{
			GameRunningData.m_pIns.UpdateSingleStatisticsInfo(_curStatisticsInfo);
		}

		// update the currency.
		GameRunningData.m_pIns.UpdateCurrencyInfo(_curStatisticsInfo);
		GameRunningData.m_pIns.UpdateLotteryCoinCount((CurStatistics)_curStatisticsInfo);
	}

	private void sumbitRecord()
	{
		sumbitRecord(CurStatisticsInfo);
	}

	//update the final score when game is over.
	//coin_mult
	public int GetRealTimeScore(int _statisticsScore)
	{
		//skill
		int scoreBuffPricise = 0;
		// Each bonus is computed from the base score, not compounded. For example, a base of 1000
		// with ScoreBuff property 10 adds 100, and food ScoreAdd 5 plus effect value 5 adds 1000 *
		// 10 / 100 = 100 more.
		if (IsContainSkillType(SkillType.EndlessScoreBuff))
		{
			scoreBuffPricise = ((SkillScoreBuff)GetRoleSkill(SkillType.EndlessScoreBuff)).UseScoreBuffSkill(_statisticsScore);
		}
		//char_bonus
		int lotteryScoreBuff = (int)(CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.ScoreBuff, 0f) / 100f * _statisticsScore);
		//Lottery_Reward1
		int lotteryScoreAdd = LotteryManager.m_pIns.GetScoreAddValue(_statisticsScore);
		//mystery_bag
		int chestMulti = MBSystem.m_pIns.GetCurScore(_statisticsScore) - _statisticsScore;
		//higher_mult
		int higherMulti = 0;
		int sumScore = _statisticsScore + lotteryScoreBuff + lotteryScoreAdd + chestMulti + scoreBuffPricise + higherMulti;
		NFoodEffect roleFoodEffect = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(RoleControl.m_pIns.CurHero.HeroType);
		var scoreEffect = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExScore);
		return sumScore + _statisticsScore * (roleFoodEffect.ScoreAdd + scoreEffect.V) / 100;
	}

	//Update the current logic data('lottery, Multiple, standster, itemBagPanel' etc).
	public void UpdateCurStatisticsInfo()
	{
		// update score.
		UpdateScore(MainPanelLogic.m_pIns.SumDeltaScore);

		int scoreBuffPricise = 0;
		int coinBuffPricise = 0;
		float scoreBuffValue = 0f;
		float coinBuffValue = 0f;
		// Skill coin and score buffs do not apply in level mode.
		if (IsContainSkillType(SkillType.EndlessCoinBuff) && !Singleton<GameModeControl>.Instance.IsInLevelMode())
		{
			//skill
			coinBuffPricise = ((SkillCoinBuff)GetRoleSkill(SkillType.EndlessCoinBuff)).UseCoinBuffSkill(CurStatisticsInfo.Gold);
			coinBuffValue = ((SkillCoinBuff)GetRoleSkill(SkillType.EndlessCoinBuff)).SkillEV / 100f;
		}
		if (IsContainSkillType(SkillType.EndlessScoreBuff) && !Singleton<GameModeControl>.Instance.IsInLevelMode())
		{
			//skill
			scoreBuffPricise = ((SkillScoreBuff)GetRoleSkill(SkillType.EndlessScoreBuff)).UseScoreBuffSkill(CurStatisticsInfo.Score);
			scoreBuffValue = ((SkillScoreBuff)GetRoleSkill(SkillType.EndlessScoreBuff)).SkillEV / 100f;
		}

		int lotteryScoreBuff = (int)(CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.ScoreBuff, 0f) / 100f * CurStatisticsInfo.Score);
		int lotteryCoinBuff = (int)(CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.CoinBuff, 0f) / 100f * CurStatisticsInfo.Gold);
		float lotteryScoreBuffValue = CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.ScoreBuff, 0f) / 100f;
		float lotteryCoinBuffValue = CurHeroPropertyLevelMap.GetValueByKey(RoleLogicNew.RolePropertyType.CoinBuff, 0f) / 100f;

		int lotteryCoinAdd = LotteryManager.m_pIns.GetCoinAddValue(CurStatisticsInfo.Gold);
		int lotteryScoreAdd = LotteryManager.m_pIns.GetScoreAddValue(CurStatisticsInfo.Score);
		float lotteryCoinBuffRatio = LotteryManager.m_pIns.LBuff.RunningCoinBuff;
		float lotteryScoreBuffRatio = LotteryManager.m_pIns.LBuff.RunningScoreBuff;

		// Chest bonuses are the chest-adjusted values minus the raw ones. They are read here
		// before MBSystem is reset at the end.
		int chestCoinMulti = MBSystem.m_pIns.GetCurCoin(CurStatisticsInfo.Gold) - CurStatisticsInfo.Gold;
		int chestScoreMulti = MBSystem.m_pIns.GetCurScore(CurStatisticsInfo.Score) - CurStatisticsInfo.Score;
		float chestCoinMultiValue = MBSystem.m_pIns.GetCurCoinBuff();
		float chestScoreMultiValue = MBSystem.m_pIns.GetCurScoreBuff();

		int bigGreedyMulti = 0;
		float bigGreedyMultiValue = 0;



		//计算最终分数
		int finalScore = CurStatisticsInfo.Score + lotteryScoreBuff + lotteryScoreAdd + chestScoreMulti + scoreBuffPricise + bigGreedyMulti;
		MainPanelLogic.m_pIns.SumDeltaScore = 0;

		NFoodEffect roleFoodEffect = Singleton<NRoleFoodEffMgr>.Instance.GetEffectByRoleID(RoleControl.m_pIns.CurHero.HeroType);
		float totalCoinBuffValue = coinBuffValue + lotteryCoinBuffValue + lotteryCoinBuffRatio + chestCoinMultiValue + roleFoodEffect.CoinAdd / 100f;
		float totalScoreBuffValue = scoreBuffValue + lotteryScoreBuffValue + lotteryScoreBuffRatio + chestScoreMultiValue + bigGreedyMultiValue + roleFoodEffect.ScoreAdd / 100f;
		if (!Singleton<GameModeControl>.Instance.IsInLevelMode())
		{
			// Food effects are consumed with UseSingleEffect once applied, so each boosts only one
			// result.
			var curEffect = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExScore);// 积分 鸡汤
			if (curEffect.K == CK_Effect.ExScore)
			{
				totalScoreBuffValue += curEffect.V / 100f;

				Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExScore);//用完技能删除掉技能数据
			}

			var curEffectCoin = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExCoin);//金币 鸡汤
			if (curEffectCoin.K == CK_Effect.ExCoin)
			{
				totalCoinBuffValue += curEffectCoin.V / 100f;
				Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExCoin);//用完技能删除掉技能数据
			}

			// LevelMode finish panel logic uses a separate branch.
			if (!Singleton<GameModeControl>.Instance.IsInPKMode())
			{
				// The food bonus is added in integer arithmetic. For example, score 1000 with
				// ScoreAdd 5 and effect value 10 adds 150.
				curFinishPanelLogic.SetTotalScore(finalScore + CurStatisticsInfo.Score * (roleFoodEffect.ScoreAdd + curEffect.V) / 100);
				curFinishPanelLogic.SetEachCoinBuffValue(coinBuffValue, lotteryCoinBuffValue, lotteryCoinBuffRatio, chestCoinMultiValue,
					roleFoodEffect.CoinAdd / 100f + curEffectCoin.V / 100f);
				curFinishPanelLogic.SetEachScoreBuffValue(scoreBuffValue, lotteryScoreBuffValue, lotteryScoreBuffRatio, chestScoreMultiValue, bigGreedyMultiValue,
					roleFoodEffect.ScoreAdd / 100f + curEffect.V / 100f);
				curFinishPanelLogic.ShowNewRecord();
			}
		}
		else
		{
			var curEffect = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExPointsScore);// 积分 鸡汤
			if (curEffect.K == CK_Effect.ExPointsScore)
			{
				totalScoreBuffValue += curEffect.V / 100f;

				Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExPointsScore);//用完技能删除掉技能数据
			}
			var curEffectCoin = Singleton<NRoleFoodEffMgr>.Instance.GetCurEffectInfo(CK_Effect.ExPointsCoin);//积分 鸡汤
			if (curEffectCoin.K == CK_Effect.ExPointsCoin)
			{
				totalCoinBuffValue += curEffectCoin.V / 100f;
				Singleton<NRoleFoodEffMgr>.Instance.UseSingleEffect(CK_Effect.ExPointsCoin);//用完技能删除掉技能数据
			}

			// Level mode reports to its own finish panel, using the points-based food effects
			// instead of the regular ones.
			LevelFinishPanel.m_pIns.UpdateShow(finalScore + CurStatisticsInfo.Score * (roleFoodEffect.ScoreAdd + curEffect.V) / 100,
				totalScoreBuffValue, totalCoinBuffValue);
		}


		// reset the multiple.
		MBSystem.m_pIns.Reset();

	}

	public void BindFinishPanel(FinishPanelLogic _finishPanelLogic)
	{
		curFinishPanelLogic = _finishPanelLogic;
	}

	public static readonly int RESURRECT_PRICE_BASE = 2000;
	public static readonly float RESURRECT_PRICE_EX = 2f;
	/// <summary>
	/// The gold cost doubles with each revive: 2000 for the first, 4000 after one, and 8000 after
	/// two.
	/// </summary>
	CurrencyTypeValuePair computeReviveNeedCurrency(int _curReviveTimes)
	{
		return new CurrencyTypeValuePair(CURRENCY_TYPE.GOLD, (int)(RESURRECT_PRICE_BASE * Mathf.Pow(RESURRECT_PRICE_EX, _curReviveTimes)));
	}

	public void SkillReviveEff()
	{
		GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SKILLREVIVE);
		obj.transform.parent = ModelLogicObj.CurrentModel.transform;
		obj.transform.localPosition = ModelLogicObj.CurrentAnimEvent.HPTipRootTrans.localPosition + new Vector3(0, 0.4f, 0);
		Destroy(obj, 3);
	}
	/// <summary>
	/// Thresholds must stay in ascending order, because ProcDistanceTip scans forward from the last
	/// one reported.
	/// </summary>
	private static readonly int[] distanceTips = new int[]
	{
250,
500,
750,
1000,
1500,
2000,
2500,
3000,
4000,
5000,
7500,
10000,
15000,
20000,
25000,
30000,
35000,
40000,
45000,
50000,
55000,
60000,
65000,
70000,
75000,
80000,
85000,
90000,
95000,
100000,
110000,
120000,
130000,
140000,
150000,
160000,
170000,
180000,
190000,
200000,
250000,
300000,
350000,
400000,
450000,
500000,
750000,
1000000,
};
	int lastDistanceTipIndex = 0;
	/// <summary>
	/// Returns the first threshold that the distance strictly exceeds and moves the index past it,
	/// or -1 when none do. Each call reports at most one threshold. With the index at 0 and
	/// distance 600, the first call returns 250, the next returns 500, and later calls return -1
	/// until the distance passes 750.
	/// </summary>
	public int ProcDistanceTip(int _inDis)
	{
		for (int i = lastDistanceTipIndex; i < distanceTips.Length; i++)
		{
			if (_inDis > distanceTips[i])
			{
				lastDistanceTipIndex = i + 1;
				return distanceTips[i];
			}
		}
		return -1;
	}
}
