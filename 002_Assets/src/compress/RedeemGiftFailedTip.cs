/*
 * Base redeem-failure popup. Init links it to PopPackageLogic so the finished tween triggers a UI
 * refresh. Show restarts the tween and can replace the message. Show and close are virtual for
 * subclasses.
 */
using UnityEngine;

public class RedeemGiftFailedTip : MonoBehaviour
{
    protected PopPackageLogic popPackageLogic;

    [SerializeField]
    protected TweenScale redeemFailedTween;

    [SerializeField]
    protected UILabel content;

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(redeemFailedTween.onFinished, new EventDelegate.Callback(() =>
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        }));
    }

    public virtual void Invoke_CloseRedeemFailedPanel()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    public virtual void Show(bool _state, string _content = null)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            redeemFailedTween.ResetToBeginning();
            redeemFailedTween.PlayForward();
        }
        // The message is replaced only when showing with non-empty text; otherwise the label keeps
        // its previous content.
        if (_state && !string.IsNullOrEmpty(_content))
        {
            content.SetText(_content);
        }
    }

}
