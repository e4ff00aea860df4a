/*
 * Fixed-text request-failure popup: Show restarts its scale tween, the tween's finish calls
 * PopPackageLogic.CallBack_RefreshUI, and closing goes to
 * PopPackageLogic.Invoke_CloseRequestFailTip, so Init must run first.
 */
#region Using Libraries

using UnityEngine;

#endregion

public class RequestFailTip : MonoBehaviour
{
    #region 成员变量

    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private TweenScale requestFailTween;

    #endregion

    #region 函数

    public void Init(PopPackageLogic _popPackageLogic)
    {
        popPackageLogic = _popPackageLogic;
        EventDelegate.Set(requestFailTween.onFinished, new EventDelegate.Callback(() =>
        {
            popPackageLogic.CallBack_RefreshUI(gameObject);
        }));
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);

        if (_state)
        {
            requestFailTween.ResetToBeginning();
            requestFailTween.PlayForward();
        }
    }

    public void Invoke_CloseRequestFailTip()
    {
        // This tip doesn't hide itself; PopPackageLogic handles the close.
        popPackageLogic.Invoke_CloseRequestFailTip();
    }
    #endregion
}
