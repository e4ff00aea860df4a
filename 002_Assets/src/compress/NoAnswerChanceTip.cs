/*
 * Popup shown when no answer chances remain; confirming hides it and hands control back to
 * QuestionPanelLogic.
 */
using UnityEngine;

public class NoAnswerChanceTip : MonoBehaviour {

    #region 成员变量

    [SerializeField]
    private TweenScale haveNoChanceTween;

    #endregion

    #region 函数


    public void Invoke_HaveNoChanceOK()
    {
        gameObject.SetActive(false);

        QuestionPanelLogic.m_pIns.Invoke_HaveNoChanceOK();
    }

    public void Show()
    {
        gameObject.SetActive(true);
        haveNoChanceTween.PlayForward();

    }
    #endregion


}
