/*
 * In-game exit confirmation that plays its tween on show, mirrors its visibility into
 * GameRunningData.HaveShowExitInGame, and forwards yes or no to the PKEntrancePanelLogic set by
 * Init.
 */
using UnityEngine;

public class PKExitInGameTip : MonoBehaviour
{
    public TweenScale PExitInGameTween;
    private PKEntrancePanelLogic pkEntrancePanelLogic;

    public void Init(PKEntrancePanelLogic _pkEntrancePanelLogic)
    {
        pkEntrancePanelLogic = _pkEntrancePanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
        if (_state)
        {
            PExitInGameTween.PlayForward();
        }
        // Written on both show and hide, so the flag follows each Show call.
        GameRunningData.m_pIns.HaveShowExitInGame = _state;
    }

    public void Invoke_ExitInGamePopOK()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopOK();
    }

    public void Invoke_ExitInGamePopNO()
    {
        pkEntrancePanelLogic.Invoke_ExitInGamePopNO();
    }
}
