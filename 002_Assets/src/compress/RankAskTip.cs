/*
 * Asks whether to enter the ranking; yes and no go to the FinishPanelLogic stored by Init, which
 * must run before either button is pressed.
 */
using UnityEngine;

public class RankAskTip : MonoBehaviour
{

    #region 成员变量

    private FinishPanelLogic finiPanelLogic;

    #endregion


    #region 函数

    public void Init(FinishPanelLogic _finiPanelLogic)
    {
        finiPanelLogic = _finiPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_Yes()
    {
        finiPanelLogic.Inovke_EnterRankYes();
    }

    public void Invoke_No()
    {
        finiPanelLogic.Invoke_EnterRankNo();
    }
    #endregion


}
