/*
 * Shows the clown gift popup. On show it reports the display to CollectManager, sets up the
 * StrategyView, fades other sounds and plays the gift sound. After the first animation's length it
 * crossfades to the second animation and reveals the second effect. The second Show overload
 * stores a pay-success callback, which is handed to PayManager once and then dropped.
 */
using System;
using UnityEngine;

// 王牌小丑礼包弹窗（同 MarsTip、MagicTip）
public class ClownTip : MonoBehaviour
{
    [SerializeField]
    private Animation anim;
    [SerializeField]
    private GameObject effectSecond;

    protected Action callbackWhenSuccessPay;

    private StrategyView _curStrategyView;
    /// <summary>
    /// Fetched with GetComponent on first use and then cached.
    /// </summary>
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

    public void Show(bool _state, bool _autoPop = false)
    {
        if (_state)
        {
            SoundController.m_pIns.PlaySoundByName("LevelUp");
            Singleton<CollectManager>.Instance.IAPShow(TD_GIFT_TYPE.CLOWN);
        }

        gameObject.SetActive(_state);

        if (_state)
        {
            curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.EnableClownGift, Singleton<RoleGiftManager>.Instance.EnableClownFingerGuid, _autoPop);
            SoundPlayerController.m_pIns.FadAllSound();
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.ClownGift, false);
            effectSecond.SetActive(false);
            Singleton<InvokeManager>.Instance.Invoke(anim["ClownTip_Anim"].length, () =>
            {
                anim.CrossFade("ClownTip_Anim1");
                effectSecond.SetActive(true);
            });
        }
    }

    public void Show(bool _state, Action _callbackWhenSuccessPay)
    {
        Show(_state, false);
        // Set after Show, so it is also stored when _state is false.
        callbackWhenSuccessPay = _callbackWhenSuccessPay;
    }

    public void Invoke_BuyClown()
    {
        PayManager.m_pIns.Invoke_BuyClown(callbackWhenSuccessPay);
        callbackWhenSuccessPay = null;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_NextTimes()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");

        // If ShowNeedUnlockBeforeStartGame is set, closing starts the game.
        if (CharacterPanelLogic.m_pIns.ShowNeedUnlockBeforeStartGame)
        {
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
    }
}
