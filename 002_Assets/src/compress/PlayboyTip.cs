/*
 * Gift-offer popup. Showing it logs the display, sets up the StrategyView on the same GameObject
 * with the gift flags, fades other sound and plays an intro animation, then moves to a loop
 * animation with extra effects. A success callback can be stored for the next purchase.
 */
using UnityEngine;
using System;

public class PlayboyTip : MonoBehaviour
{
    [SerializeField]
    private Animation anim;

    [SerializeField]
    private GameObject[] effectSecond;
    private StrategyView _curStrategyView;
    /// <summary>
    /// Fetched from this GameObject on first use and cached after that.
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

    protected Action callbackWhenSuccessPay;

    public void Show(bool _state, bool _autoPop = false)
    {
        if (_state)
        {
            SoundController.m_pIns.PlaySoundByName("LevelUp");
            Singleton<CollectManager>.Instance.IAPShow(TD_GIFT_TYPE.PLAYBOY);
        }

        gameObject.SetActive(_state);

        if (_state)
        {
            curStrategyView.InitView(Singleton<RoleGiftManager>.Instance.EnablePlayboyGift, Singleton<RoleGiftManager>.Instance.EnablePlayboyFingerGuid, _autoPop);
            SoundPlayerController.m_pIns.FadAllSound();
            SoundController.m_pIns.PlaySoundByName(Singleton<GameRunningInfo>.Instance.IAPSoundData.PlayboyGift);

            // Second-stage effects stay hidden until the intro animation has finished.
            for (int i = 0; i < effectSecond.Length; i++)
            {
                effectSecond[i].SetActive(false);
            }


            // The delay equals the length of the PlayBoy_Anim clip, so the cross-fade to
            // PlayBoy_Anim1 starts when the intro ends.
            Singleton<InvokeManager>.Instance.Invoke(anim["PlayBoy_Anim"].length, () =>
            {
                anim.CrossFade("PlayBoy_Anim1");

                for (int i = 0; i < effectSecond.Length; i++)
                {
                    effectSecond[i].SetActive(true);
                }

            });
        }
    }

    public void Show(bool _state, Action _callbackWhenSuccessPay)
    {
        Show(_state, false);
        // Stored after Show runs; the plain Show overload neither sets nor clears it.
        callbackWhenSuccessPay = _callbackWhenSuccessPay;
    }

    public void Invoke_BuyPlayBoy()
    {
        PayManager.m_pIns.Invoke_BuyPlayBoy(callbackWhenSuccessPay);
        // Cleared after being handed to PayManager, so each stored callback is passed on at most
        // once.
        callbackWhenSuccessPay = null;
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public void Invoke_NextTimes()
    {
        PopPackageLogic.m_pIns.ClosePlayboy();

        // Declining goes on to start the game only when an unlock was required before starting.
        if (CharacterPanelLogic.m_pIns.ShowNeedUnlockBeforeStartGame)
        {
            CharacterPanelLogic.m_pIns.Invoke_StartGame();
        }
    }



}
