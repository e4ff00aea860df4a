/*
 * Animates a hero model shown in menu panels. While one of a fixed set of panels is current,
 * Update counts frame time: it swaps in a random pose every 8 seconds, blinks and changes the
 * mouth every 3.5 seconds, and falls back to the idle clip when nothing is playing. SetQinZi and
 * SetQinZiFail switch the same model into a result display. There, pose changes play the winner's
 * sound through winIndex, or the model is laid flat in a fail pose, and wing visibility follows a
 * level check. Awake must run before any other member, since every path uses the components it
 * fetches.
 */
using System;
using UnityEngine;

public class CharacterPanelRolePossAnim : MonoBehaviour
{
	/// <summary>
	/// Seconds of panel time between pose changes, compared against animTimeCounter in Update.
	/// </summary>
	private static float POSS_CHANGE_TIME = 8f;

	private static readonly float EXPRESSION_CHANGE_TIME = 3.5f;

	/// <summary>
	/// Local position restored by init, so AppearPoss undoes the height offset added by
	/// QinZiLoseAnim.
	/// </summary>
	private static readonly Vector3 characterPanelpos = new Vector3(0f, -0.65f, 0f);

	[HideInInspector]
	public DynamicAnimControl4Hero m_Animation;

	[HideInInspector]
	public ExpressionLogic ExpressionLogicObj;

	[HideInInspector]
	public HeroSuitManager HeroSuitManagerObj;

	private float animTimeCounter;

	private float expressionTimeCounter;

	/// <summary>
	/// When true, pose changes go through QinZiPlayWinSound instead of possAndSound, and Update
	/// also runs on the QinZi result and PK contrast panels.
	/// </summary>
	private bool qinZiWinSound;

	/// <summary>
	/// Hero index whose sound is played on a win; only SetQinZi sets it.
	/// </summary>
	private int winIndex = -1;

	private GameObject wing;

	/// <summary>
	/// Role type passed to expression and sound calls; Awake takes it from the suit manager and
	/// Init can replace it.
	/// </summary>
	private int curRoleType = GameLogicNew.RoleLogicNew.HeroType.TuTu;

	public GameObject Wing
	{
		get
		{
			// Unity's null comparison also treats a destroyed wing as missing, so the reference is
			// fetched again from the Hero component on this object.
			if (null == this.wing)
			{
				this.wing = base.GetComponent<Hero>().Wing;
			}
			return this.wing;
		}
	}

	private void Awake()
	{
		// All three components are read from this same object, and the idle clip starts at once so
		// the model is animated before the first Update.
		this.m_Animation = base.GetComponent<DynamicAnimControl4Hero>();
		this.ExpressionLogicObj = base.GetComponent<ExpressionLogic>();
		this.HeroSuitManagerObj = base.GetComponent<HeroSuitManager>();
		this.m_Animation.Play(this.HeroSuitManagerObj.GetIdleAnim());
		this.curRoleType = this.HeroSuitManagerObj.RoleType;
	}

	private void Start()
	{
		this.animTimeCounter = 0f;
		this.expressionTimeCounter = 0f;
	}

	private void init()
	{
		base.transform.localPosition = CharacterPanelRolePossAnim.characterPanelpos;
		base.transform.localRotation = Quaternion.identity;
		this.animTimeCounter = 0f;
		this.expressionTimeCounter = 0f;
	}

	private void Update()
	{
		// Counters only advance on these panels, so time spent elsewhere neither triggers a pose
		// nor builds up.
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL || ((UILogic.m_pIns.CurPanelName == PANEL_NAME.QINZIRESULT_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.PKCONTRASTPANEL) && this.qinZiWinSound) || UILogic.m_pIns.CurPanelName == PANEL_NAME.RANK_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.RANKDETAIL_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.FUNNYRANKDETAIL_PANEL || UILogic.m_pIns.CurPanelName == PANEL_NAME.PANFITTINGROOM)
		{
			this.animTimeCounter += Time.deltaTime;
			if (this.animTimeCounter >= CharacterPanelRolePossAnim.POSS_CHANGE_TIME)
			{
				// The counter resets to zero rather than subtracting 8, so any overshoot in the
				// frame that crossed the limit is dropped.
				this.RandomChangePoss(this.m_Animation);
				this.animTimeCounter = 0f;
			}
			// A model without ExpressionLogic still gets pose changes and the idle fallback.
			if (this.ExpressionLogicObj != null)
			{
				this.expressionTimeCounter += Time.deltaTime;
				if (this.expressionTimeCounter >= CharacterPanelRolePossAnim.EXPRESSION_CHANGE_TIME)
				{
					this.ExpressionLogicObj.Nictation();
					this.ExpressionLogicObj.RandomChangeMouth(this.curRoleType);
					this.expressionTimeCounter = 0f;
				}
			}
			// Once a joke or fail clip ends, this blends back to idle on the first frame that
			// finds nothing playing.
			if (!this.m_Animation.isPlaying)
			{
				this.m_Animation.CrossFade(this.HeroSuitManagerObj.GetIdleAnim());
			}
		}
	}

	public void ResetQinZi()
	{
		this.qinZiWinSound = false;
		// Only rotation is cleared; the raised position from QinZiLoseAnim stays until init runs.
		base.gameObject.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
	}

	public void SetQinZi(int _index, bool _isNpc)
	{
		this.qinZiWinSound = true;
		this.winIndex = _index;
		if (_isNpc)
		{
			this.SetNpcWing();
		}
		else
		{
			this.SetWing(_index);
		}
	}

	public void SetQinZiFail(int _index, bool _isNpc)
	{
		// This path leaves qinZiWinSound as it was, so on the QinZi and PK panels Update keeps
		// ticking only if a win was set earlier.
		this.QinZiLoseAnim(this.m_Animation, _index);
		if (_isNpc)
		{
			this.SetNpcWing();
		}
		else
		{
			this.SetWing(_index);
		}
	}

	private void SetWing(int _index)
	{
		if (GameRunningData.m_pIns.RoleLevelMax(_index))
		{
			this.ShowWing();
		}
		else
		{
			this.HideWing();
		}
	}

	private void SetNpcWing()
	{
		PKCurNPC pKCurNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
		CLOTH_INDEX_TYPE pKClothIndexType4NPC = Singleton<GameRunningInfo>.Instance.PKClothIndexType4NPC;
		// Wing threshold is 60 for the FIRST cloth index, otherwise 60 plus that cloth's update
		// level; with update level 3 it is 63, so an NPC at level 62 hides the wing and one at 63
		// shows it.
		int num = (pKClothIndexType4NPC != CLOTH_INDEX_TYPE.FIRST) ? (60 + Singleton<ClothStarLevelInfo>.Instance.getUpdateLevel(pKClothIndexType4NPC)) : 60;
		if (pKCurNPC.NPCLevel < num)
		{
			this.HideWing();
		}
		else
		{
			this.ShowWing();
		}
	}

	public void RandomChangePoss(DynamicAnimControl4Hero _animation)
	{
		if (!this.qinZiWinSound)
		{
			this.possAndSound(_animation);
		}
		else if (this.qinZiWinSound)
		{
			this.QinZiPlayWinSound(_animation);
		}
	}

	private void possAndSound(DynamicAnimControl4Hero _animation)
	{
		if (null == _animation)
		{
			return;
		}
		_animation.CrossFade(this.HeroSuitManagerObj.GetJokeAnim(false));
		if (Singleton<TutorialControl>.Instance.IsTutorialEnable && UILogic.m_pIns.CurPanelName == PANEL_NAME.UPGRADE_PANEL)
		{
			return;
		}
		// The integer Random.Range excludes its maximum, so the clip is "Stand1" or "Stand2";
		// during the tutorial on the upgrade panel only the sound is skipped, the joke animation
		// still plays.
		CharacterPanelLogic.m_pIns.PlayNowHeroSound(this.curRoleType, "Stand" + UnityEngine.Random.Range(1, 3));
	}

	private void QinZiLoseAnim(DynamicAnimControl4Hero _animation, int _index)
	{
		if (null == _animation)
		{
			return;
		}
		base.gameObject.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
		// Adds 0.38 to the height on every call, so repeated fail calls stack the offset.
		base.gameObject.transform.localPosition += new Vector3(0f, 0.38f, 0f);
		_animation.Play("Fail");
	}

	private void QinZiPlayWinSound(DynamicAnimControl4Hero _animation)
	{
		if (null == _animation)
		{
			return;
		}
		string arg = UnityEngine.Random.Range(1, 3).ToString();
		_animation.CrossFade(this.HeroSuitManagerObj.GetJokeAnim(false));
		// Uses winIndex rather than curRoleType, so the winning hero's voice is the one heard.
		RoleRunLogic.m_pIns.PlaySpecifyHeroSound(this.winIndex, "Stand" + arg);
	}

	public void AppearPoss(bool _playSound = true)
	{
		if (_playSound && !Singleton<TutorialControl>.Instance.IsTutorialEnable)
		{
			CharacterPanelLogic.m_pIns.PlayNowHeroSound(this.curRoleType, "Characteristic");
		}
		// init resets placement and both counters, so the first random pose comes a full 8 seconds
		// after appearing.
		this.init();
	}

	private void OnEnable()
	{
		base.transform.localRotation = Quaternion.identity;
		// Rotation is cleared before RoleModel.m_pIns.Reset receives this transform.
		RoleModel.m_pIns.Reset(base.transform);
	}

	private void OnDisable()
	{
		base.transform.localRotation = Quaternion.identity;
	}

	public void ShowWing()
	{
		this.Wing.SetActive(true);
	}

	public void HideWing()
	{
		// HideWing does nothing when no wing is found.
		if (null != this.Wing)
		{
			this.Wing.SetActive(false);
		}
	}

	public void Init(int _roleType, bool _needRandomImm = false)
	{
		this.curRoleType = _roleType;
		if (_needRandomImm)
		{
			// The immediate pose does not clear animTimeCounter, so the next scheduled change
			// keeps its own timing.
			this.RandomChangePoss(this.m_Animation);
		}
	}
}
