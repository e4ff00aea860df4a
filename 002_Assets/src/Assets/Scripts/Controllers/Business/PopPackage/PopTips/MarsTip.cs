/*
 * Mars gift popup. Opening it plays sounds, records the display, sets up the strategy view and
 * plays an intro clip before switching to a follow-up clip with a second effect. The pending
 * purchase callback goes to PayManager when the buy button is pressed, then is cleared.
 */
using UnityEngine;
using System;

public class MarsTip : MonoBehaviour {

    [SerializeField] private Animation anim;
    [SerializeField] private GameObject effectSecond;
	protected System.Action callbackWhenSuccessPay;
	
	public void Show(bool _state, bool _autoPop = false)
	{
		if(_state)
		{
			SoundController.m_pIns.PlaySoundByName("LevelUp");
            CollectManager.Instance.IAPShow(TD_GIFT_TYPE.MARS);
		}
		
		gameObject.SetActive(_state);
		
		if(_state)
		{
			curStrategyView.InitView(RoleGiftManager.Instance.EnableMarsGift,RoleGiftManager.Instance.EnableMarsFingerGuid,_autoPop);
			SoundPlayerController.m_pIns.FadAllSound();
			SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.IAPSoundData.MarsGift,false);
            effectSecond.SetActive(false);
            // Waits the length of MarsTip_Anim, then cross-fades into MarsTip_Anim1 and turns the
            // second effect back on.
            InvokeManager.Instance.Invoke( anim["MarsTip_Anim"].length, () =>{
                anim.CrossFade("MarsTip_Anim1");
                effectSecond.SetActive(true);
            });
		}
	}

    public void Invoke_BuyMars() 
	{

		PayManager.m_pIns.Invoke_BuyMars (callbackWhenSuccessPay);
		// Dropped once handed to PayManager, so each stored callback covers one purchase attempt.
		callbackWhenSuccessPay = null;
		
		SoundController.m_pIns.PlaySoundByName ("Button");
	}

    public void Invoke_NextTimes()
	{
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
		
		// When the character panel's flag is set, dismissing the popup goes on into starting the
		// game.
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
		// Opens with autoPop false, then keeps the callback for the buy button.
		Show (_state, false);
		callbackWhenSuccessPay = _callbackWhenSuccessPay;
	}
}
