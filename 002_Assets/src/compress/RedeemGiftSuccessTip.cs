/*
 * Redeem-success popup: showing restarts its scale tween, whose finish calls
 * PopPackageLogic.CallBack_RefreshUI with this GameObject once Init has run. Closing hides it and
 * plays the button sound.
 */
using UnityEngine;

public class RedeemGiftSuccessTip : MonoBehaviour {

    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale redeemSuccessTween;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        // EventDelegate.Set replaces any callbacks already on onFinished, so calling Init again
        // doesn't stack them.
        EventDelegate.Set(redeemSuccessTween.onFinished, new EventDelegate.Callback(() =>
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        }));
    }
    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            redeemSuccessTween.ResetToBeginning();
            redeemSuccessTween.PlayForward();
        }
    }

    public void Invoke_CloseRedeemFailedPanel()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }
}
