/*
 * Gift popup that opens only when the ZhuangZhuang hero is in the UNLOCK state, then plays its
 * sounds, sets up the strategy view and records the display. It keeps a purchase callback, which
 * it hands to PayManager when the buy button is pressed. Init must run before the close handler,
 * because closing goes through the stored PopPackageLogic.
 */
using UnityEngine;
using System;
using GameLogicNew;

public class KeNanPackageTip : MonoBehaviour {

	private PopPackageLogic popPackageLogic;
	protected System.Action callbackWhenSuccessPay;
	
	public void Init(PopPackageLogic _popPackageLogic) {
		popPackageLogic = _popPackageLogic;
	}
	
	/// <summary>
	/// Returns true only when the popup was shown; if the hero is not unlocked, nothing changes and
	/// false is returned.
	/// </summary>
	public bool ShowPackage(bool _autoPop = false)
	{
		if(GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.ZhuangZhuang].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
		{
			SoundController.m_pIns.PlaySoundByName("GetProp",false);
			gameObject.SetActive(true);
			curStrategyView.InitView(RoleGiftManager.Instance.EnableKeNanGift,RoleGiftManager.Instance.EnableKeNanFingerGuid,_autoPop);
			SoundPlayerController.m_pIns.FadAllSound();
			SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.IAPSoundData.KeNanGift,false);
			CollectManager.Instance.IAPShow(TD_GIFT_TYPE.KENAN);
			return true;
		}
		return false;
	}

    public void Invoke_BuyKeNan()
	{
		PayManager.m_pIns.Invoke_BuyKeNan (callbackWhenSuccessPay);
		// Cleared after being handed over, so one callback serves only one purchase attempt.
		callbackWhenSuccessPay = null;
	}

    public void Invoke_CloseKeNanPackage()
	{
		popPackageLogic.Invoke_CloseKeNanPackage();
		
		if(CharacterPanelLogic.m_pIns.ShowNeedUnlockBeforeStartGame){
           CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
	}

	private StrategyView _curStrategyView;
	protected StrategyView curStrategyView
	{
		get
		{
			if(null == _curStrategyView)
			{
				_curStrategyView = GetComponent<StrategyView>();
			}
			return _curStrategyView;
		}
	}

    public void Show(bool _state, Action _callbackWhenSuccessPay) {
		// The callback is stored after the hero check, so it is kept even when the popup stayed
		// hidden.
		ShowPackage (false);
		callbackWhenSuccessPay = _callbackWhenSuccessPay;
	}
}
