/*
 * God gift popup. Opening it plays sounds, records the display, sets up the strategy view and
 * switches from a first animation clip to a second one. Buying hands the stored callback to
 * PayManager for one attempt.
 */
using UnityEngine;
using System;

public class MrRightPackageTip : MonoBehaviour {

	private Animation _anim;
	protected System.Action callbackWhenSuccessPay;
	
	/// <summary>
	/// Fetched from the same GameObject on first use and cached, like curStrategyView below.
	/// </summary>
	protected Animation anim
	{
		get
		{
			if(null == _anim)
			{
				_anim = GetComponent<Animation>();
			}
			return _anim;
		}
	}
	
	public void Show(bool _state, bool _autoPop = false)
	{
		if(_state)
		{
			SoundController.m_pIns.PlaySoundByName("LevelUp");
            CollectManager.Instance.IAPShow(TD_GIFT_TYPE.GOD);
		}
		
		gameObject.SetActive(_state);
		
		if(_state)
		{
			curStrategyView.InitView(RoleGiftManager.Instance.EnableGodGift,RoleGiftManager.Instance.EnableGodFingerGuid,_autoPop);
			SoundPlayerController.m_pIns.FadAllSound();
			SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.IAPSoundData.GodGift,false);
            // Scheduled for the length of MrRightPackageAnim, so the cross-fade starts as that
            // clip ends.
            InvokeManager.Instance.Invoke( anim["MrRightPackageAnim"].length, () =>{
                anim.CrossFade("MrRightPackageAnim1");
            });
		}
	}

    public void Invoke_BuyMrRightPackage() 
	{
		PayManager.m_pIns.Invoke_BuyMrRightPackage (callbackWhenSuccessPay);

		callbackWhenSuccessPay = null;
		
		SoundController.m_pIns.PlaySoundByName ("Button");
	}

    public void Invoke_NextTimes()
	{
		// Unlike the Magic and Mars tips, closing this one does not go on into starting the game.
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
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
		Show (_state, false);
		callbackWhenSuccessPay = _callbackWhenSuccessPay;
	}
}
