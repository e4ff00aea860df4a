/*
 * Exit confirmation for the QinZi panel: showing plays its scale tween, and yes or no forward to
 * the QinZiPanelLogic passed to Init, which must be called before either button.
 */
using UnityEngine;

public class QinZiExitTip : MonoBehaviour {

    public TweenScale QinZiExitTween;
    private QinZiPanelLogic qinZiPanelLogic;



    #region 函数

    public void Init(QinZiPanelLogic _qinZiPanelLogic)
    {
        qinZiPanelLogic = _qinZiPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            QinZiExitTween.PlayForward();
        }
    }

    public void Invoke_QinZiExitYes()
    {
        qinZiPanelLogic.Invoke_QinZiExitYes();
    }

    public void InvokeQinZiExitNo()
    {
        qinZiPanelLogic.InvokeQinZiExitNo();
    }

    #endregion





}
