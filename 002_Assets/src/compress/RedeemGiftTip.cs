/*
 * Code-entry popup: the tween's finish refreshes the UI through PopPackageLogic, and both close
 * and submit are handled there, not here.
 */
using UnityEngine;

public class RedeemGiftTip : MonoBehaviour 
{
    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale redeemGiftTween;

    /// <summary>
    /// Public input field for the redeem code; Invoke_Submit doesn't pass its value along.
    /// </summary>
    public UIInput CDK;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(redeemGiftTween.onFinished, new EventDelegate.Callback(() =>
            {
                popPackageLogic.CallBack_RefreshUI(gameObject);
            }));
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            redeemGiftTween.ResetToBeginning();
            redeemGiftTween.PlayForward();
        }
    }

    public void Invoke_CloseRedeemPanel()
    {
        popPackageLogic.Invoke_CloseRedeemPanel();
    }

    public void Invoke_Submit()
    {
        popPackageLogic.Invoke_Submit();
    }
}
