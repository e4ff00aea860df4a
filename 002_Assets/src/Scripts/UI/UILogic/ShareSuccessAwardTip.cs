/*
 * Shows or hides the share reward tip and forwards its close button to the FinishPanelLogic passed
 * to Init, which must run before closing.
 */
using UnityEngine;

public class ShareSuccessAwardTip : MonoBehaviour
{
    private FinishPanelLogic finishPanelLogic;
    public void Init(FinishPanelLogic _finishPanelLogic)
    {
        finishPanelLogic = _finishPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_CloseShareAwardPanel()
    {
        finishPanelLogic.Invoke_CloseShareAwardPanel();
    }
}
