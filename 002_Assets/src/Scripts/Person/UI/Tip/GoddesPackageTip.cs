/*
 * Goddess gift pop-up. Showing it plays sounds, reports the display, sets up the strategy view
 * from the gift manager's state and queues a follow-up animation. Buying hands a stored success
 * callback to the pay manager once, and the other button only hides the pop-up.
 */
using System;
using UnityEngine;

/// <summary>
/// 女神礼包提示框
/// </summary>
public class GoddesPackageTip : MonoBehaviour
{
	private Animation _anim;

    private StrategyView _curStrategyView;
	protected Animation anim
	{
		get
		{
			if (null == _anim)
			{
				_anim = GetComponent<Animation>();
			}
			return _anim;
		}
	}

	protected Action callbackWhenSuccessPay;
	public void Show(bool _state, Action _callbackWhenSuccessPay)
	{
		Show(_state, false);
		// Stored after Show runs; calling the bool-only overload keeps whatever callback was
		// stored before.
		callbackWhenSuccessPay = _callbackWhenSuccessPay;
	}

	/// <summary>
	/// 显示该提示框
	/// </summary>
	/// <param name="_state">If set to <c>true</c> state.</param>
	public void Show(bool _state,bool _autoPop = false)
	{
		if (_state)
		{
			SoundController.m_pIns.PlaySoundByName("LevelUp");
			Singleton<CollectManager>.Instance.IAPShow(TD_GIFT_TYPE.GODDNESS);
		}
		gameObject.SetActive(_state);
		if (_state)
		{
            curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.EnableGodnessGift
				, Singleton<RoleGiftManager>.Instance.EnableGodnessFingerGuid,_autoPop);
			SoundPlayerController.m_pIns.FadAllSound();
			SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.GoddessGift);
			// After the intro clip's length, cross-fades to GoddesPackageAnim1, so both clips must
			// exist on the Animation component.
			Singleton<InvokeManager>.Instance.Invoke(anim["GoddesPackageAnim"].length, () =>
				{
					anim.CrossFade("GoddesPackageAnim1");
				});
		}
	}

	/// <summary>
	/// 调用购买女神礼包
	/// </summary>
	public void Invoke_BuyGoddesPackage()
	{
		PayManager.m_pIns.Invoke_BuyGoddesPackage(callbackWhenSuccessPay);
		// Cleared so that a success callback reaches the pay manager at most once.
		callbackWhenSuccessPay = null;
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	/// <summary>
	/// 关闭下次再送界面
	/// </summary>
	public void Invoke_NextTimes()
	{
		gameObject.SetActive(false);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

    protected StrategyView curStrategyView
    {
        get
        {
            if (null == _curStrategyView)
            {
                _curStrategyView = GetComponent<StrategyView>();
            }
            return _curStrategyView;
        }
    }
}
