/*
 * Magic gift popup. Opening it plays sounds, records the display, initialises the strategy view
 * and chains two animation clips while revealing a second effect. A stored purchase callback is
 * passed to PayManager when the buy button is pressed, then cleared.
 */
using UnityEngine;
using System;

public class MagicTip : MonoBehaviour {

    [SerializeField] private Animation anim;
    [SerializeField] private GameObject effectSecond;
	protected System.Action callbackWhenSuccessPay;
	
	public void Show(bool _state, bool _autoPop = false)
	{
		if(_state)
		{
			SoundController.m_pIns.PlaySoundByName("LevelUp");
            CollectManager.Instance.IAPShow(TD_GIFT_TYPE.MAGIC);
		}
		
		gameObject.SetActive(_state);
		
		if(_state)
		{
			curStrategyView.InitView(RoleGiftManager.Instance.EnableMagicGift,RoleGiftManager.Instance.EnableMagicFingerGuid,_autoPop);
			SoundPlayerController.m_pIns.FadAllSound();
			SoundController.m_pIns.PlaySoundByName(GameRunningInfo.Instance.IAPSoundData.MagicGift,false);
            effectSecond.SetActive(false);
            // After the length of the first clip, this cross-fades to the follow-up clip and turns
            // on the second effect, which was hidden just above.
            InvokeManager.Instance.Invoke( anim["MagicTip_Anim"].length, () =>{
                anim.CrossFade("MagicTip_Anim1");
                effectSecond.SetActive(true);
            });
            

		}
	}

    public void Invoke_BuyMagic() 
	{
		PayManager.m_pIns.Invoke_BuyMagic (callbackWhenSuccessPay);
		// Cleared so the callback applies to a single purchase attempt only.
		callbackWhenSuccessPay = null;
		
		SoundController.m_pIns.PlaySoundByName ("Button");
	}

    public void Invoke_NextTimes()
	{
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
		
		// When the character panel's ShowNeedUnlockBeforeStartGame flag is set, closing the offer
		// continues into starting the game.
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
		// Opens with autoPop false, then stores the callback for the buy button to use.
		Show (_state, false);
		callbackWhenSuccessPay = _callbackWhenSuccessPay;
	}
}
