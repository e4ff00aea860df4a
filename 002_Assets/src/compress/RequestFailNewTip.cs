/*
 * Request-failure popup whose text is set through SetContent, separately from Show. Showing
 * restarts its tween, whose finish refreshes the UI through PopPackageLogic once Init has run.
 */
using UnityEngine;

public class RequestFailNewTip : MonoBehaviour {

    private PopPackageLogic popPackageLogic;

    [SerializeField]
    private UILabel requestFailTipTxt;
    [SerializeField]
    private TweenScale requestFailTween;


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

    public void SetContent(string _str)
    {      
        // Can be called before or after Show; the text persists across show and hide.
        requestFailTipTxt.SetText(_str);
    }

    public void Invoke_CloseRequestFail()
    {
        gameObject.SetActive(false);
        SoundController.m_pIns.PlaySoundByName("Button");
    }

    /// <summary>
    /// Same as Invoke_CloseRequestFail but with no sound.
    /// </summary>
    public void Invoke_CloseFunnyFail()
    {
        gameObject.SetActive(false);
    }
}
