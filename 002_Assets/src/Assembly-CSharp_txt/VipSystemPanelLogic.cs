/*
 * Fills the VIP panel from the current VIP level each time it opens: level badge, three daily
 * award counts, that level's effect and award objects, a cloth tip, layout offsets, the button and
 * a level sound. OnEnter stores a close callback and a purchase callback. OnDisable runs the close
 * callback once and refreshes billing on the main panel, while Invoke_InVipInfoPannelBuy passes
 * the purchase callback to PopPackageLogic once. Awake registers the panel as m_pIns, so the last
 * one awakened is the one other code reaches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class VipSystemPanelLogic : BaseWin
{
	public static VipSystemPanelLogic m_pIns = null;

	public UISprite ViplevelLogoSprite;

	public UILabel[] VipEverydayGetNums;

	public GameObject[] VIpEffect_Objs;

	public GameObject[] VIpAward_Objs;

	public GameObject Sprite_EveryDayGet;

	public GameObject Sprite_DailyTag;

	public UILabel BtnDec_Text;

	public UILabel BtnText;

	public UISprite BtnBg;

	public bool m_bIsVipInfoPanel;

	public UISprite GoldVipTipObj;

	public UILabel NomalTipObj;

	public Transform vip0LabelObj;

	public Transform vip1LabelObj;

	private Action callbackWhenClose;

	protected Action callbackWhenSuccessPay;

	public GameObject CancelBtn;

	private VipStrategyView _curStrategyView;

	/// <summary>
	/// Fetched from this object on first use and cached afterwards.
	/// </summary>
	protected VipStrategyView curStrategyView
	{
		get
		{
			if (null == this._curStrategyView)
			{
				this._curStrategyView = base.GetComponent<VipStrategyView>();
			}
			return this._curStrategyView;
		}
	}

	private void Awake()
	{
		VipSystemPanelLogic.m_pIns = this;
	}

	private void Start()
	{
	}

	public void OnEnter(Action _callback = null, Action _callbackWhenSuccessPay = null, bool _tdNeed = true)
	{
		this.callbackWhenClose = _callback;
		this.callbackWhenSuccessPay = _callbackWhenSuccessPay;
		int curVipLevel = Singleton<VipRunningData>.Instance.CurVipLevel;
		// The level indexes ViplevelTagMap here and VIpEffect_Objs and VIpAward_Objs below, so
		// each must cover every level the data can report.
		this.ViplevelLogoSprite.spriteName = Singleton<GameRunningInfo>.Instance.ViplevelTagMap[curVipLevel];
		if (curVipLevel == 0)
		{
			ExMethod.SetText(this.VipEverydayGetNums[0], 1);
			ExMethod.SetText(this.VipEverydayGetNums[1], 1);
			ExMethod.SetText(this.VipEverydayGetNums[2], 1);
		}
		else
		{
			// Levels above 0 read the award table for GetVipInfo(1) and show the IBPlane, IBMoreHP
			// and IBDash counts in that order.
			IDictionary<ChipType, int> vipAward = Singleton<VipManager>.Instance.GetVipAward(Singleton<VipRunningData>.Instance.GetVipInfo(1));
			ExMethod.SetText(this.VipEverydayGetNums[0], vipAward[ChipType.IBPlane]);
			ExMethod.SetText(this.VipEverydayGetNums[1], vipAward[ChipType.IBMoreHP]);
			ExMethod.SetText(this.VipEverydayGetNums[2], vipAward[ChipType.IBDash]);
		}
		this.GoldVipTipObj.gameObject.SetActive(false);
		this.NomalTipObj.gameObject.SetActive(curVipLevel >= 2);
		ChipType vipClothInfo = Singleton<VipRunningData>.Instance.GetVipClothInfo(curVipLevel);
		// A locked VIP cloth shows its icon and both level labels and hides the normal tip; an
		// unlocked cloth shows the normal tip and hides the labels; a non-cloth reward shows the
		// normal tip.
		if (vipClothInfo.IsCloth())
		{
			int roleTypeByClothType = GameLogicNew.RoleLogicNew.HeroType.GetRoleTypeByClothType(vipClothInfo);
			if (!Singleton<SuitManager>.Instance.SuitIsUnlock(roleTypeByClothType, Singleton<SuitManager>.Instance.GetClothIndexType(vipClothInfo)))
			{
				MailAwardIconTools.m_pIns.SetSprite(ref this.GoldVipTipObj, vipClothInfo, 226);
				this.GoldVipTipObj.gameObject.SetActive(true);
				this.vip0LabelObj.gameObject.SetActive(true);
				this.vip1LabelObj.gameObject.SetActive(true);
				this.NomalTipObj.gameObject.SetActive(false);
			}
			else
			{
				this.NomalTipObj.gameObject.SetActive(true);
				this.vip0LabelObj.gameObject.SetActive(false);
				this.vip1LabelObj.gameObject.SetActive(false);
			}
		}
		else
		{
			this.NomalTipObj.gameObject.SetActive(true);
		}
		// All effect and award objects are hidden first, so only the current level's pair stays
		// visible.
		for (int i = 0; i < this.VIpEffect_Objs.Length; i++)
		{
			this.VIpEffect_Objs[i].SetActive(false);
		}
		this.VIpEffect_Objs[curVipLevel].SetActive(true);
		for (int j = 0; j < this.VIpAward_Objs.Length; j++)
		{
			this.VIpAward_Objs[j].SetActive(false);
		}
		this.VIpAward_Objs[curVipLevel].SetActive(true);
		// The default layout is applied first, and level 2 then moves the tag to 179 and the
		// daily-get sprite to 138, scaling it by 1.25.
		this.Sprite_DailyTag.transform.localPosition = new Vector3(0f, 148f, 0f);
		this.Sprite_EveryDayGet.transform.localPosition = new Vector3(0f, 110f, 0f);
		this.Sprite_EveryDayGet.transform.localScale = Vector3.one;
		if (curVipLevel == 2)
		{
			this.Sprite_DailyTag.transform.localPosition = new Vector3(0f, 179f, 0f);
			this.Sprite_EveryDayGet.transform.localPosition = new Vector3(0f, 138f, 0f);
			this.Sprite_EveryDayGet.transform.localScale = Vector3.one * 1.25f;
		}
		this.initBtnAndTip(curVipLevel);
		this.curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.CurVIPGiftType, Singleton<RoleGiftManager>.Instance.EnableVIPFingerGuid, false, Singleton<VipRunningData>.Instance, Singleton<TutorialControl>.Instance.IsTutorialEnable);
		// Level 0 plays Vip1, level 1 Vip2 and level 2 Vip3; higher levels play no sound.
		if (curVipLevel == 0)
		{
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.Vip1, false);
		}
		else if (curVipLevel == 1)
		{
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.Vip2, false);
		}
		else if (curVipLevel == 2)
		{
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.Vip3, false);
		}
		// Display tracking runs only when requested and the player is below the top level;
		// OnEnable passes false.
		if (_tdNeed && !Singleton<VipRunningData>.Instance.IsMaxVipLevel)
		{
			Singleton<CollectManager>.Instance.VipDisplay(Singleton<VipRunningData>.Instance.CurVipLevel);
		}
	}

	private void OnEnable()
	{
		// Enabling calls OnEnter with null callbacks, so callbacks stay set only if OnEnter is
		// called again after the panel is enabled.
		this.OnEnter(null, null, false);
		this.m_bIsVipInfoPanel = true;
	}

	private void OnDisable()
	{
		this.m_bIsVipInfoPanel = false;
		// The callback is cleared after running, so it fires at most once per OnEnter.
		if (this.callbackWhenClose != null)
		{
			this.callbackWhenClose();
			this.callbackWhenClose = null;
		}
		MainPanelLogic.m_pIns.RefreshBilling();
	}

	private void initBtnAndTip(int _vipLevel)
	{
		if (_vipLevel == 0)
		{
			return;
		}
		// Levels 0 to 2 keep the button; any other level hides its background and moves the cancel
		// button to y = -321.
		if (_vipLevel != 1 && _vipLevel != 2)
		{
			this.BtnBg.gameObject.SetActive(false);
			this.CancelBtn.transform.localPosition = new Vector3(0f, -321f);
		}
	}

	public void Invoke_Buy()
	{
		if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
		{
			return;
		}
		// Passes no callback, unlike Invoke_InVipInfoPannelBuy.
		PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy(null);
	}

	public void Invoke_InVipInfoPannelBuy()
	{
		if (Singleton<VipRunningData>.Instance.IsMaxVipLevel)
		{
			return;
		}
		this.m_bIsVipInfoPanel = true;
		PopPackageLogic.m_pIns.Invoke_ButtomVipTipBuy(this.callbackWhenSuccessPay);
		// Cleared after handing over, so a second purchase does not run it again.
		this.callbackWhenSuccessPay = null;
	}

	public void Invoke_CloseVipinfoPanel()
	{
		UILogic.m_pIns.BringLastPanelIn();
		this.m_bIsVipInfoPanel = false;
		SoundController.m_pIns.PlaySoundByName("Button", false);
	}
}
