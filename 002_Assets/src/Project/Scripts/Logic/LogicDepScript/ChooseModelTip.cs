/*
 * Popup with three actions. Each handler hides the popup and plays the button sound, and the two
 * mode handlers then hand control to the InitPanelLogic passed to Init. Init must therefore run
 * before either mode handler.
 */
using UnityEngine;

// 大奖赛模式选择弹窗：普通大奖赛或趣味大奖赛
public class ChooseModelTip : MonoBehaviour
{
    private InitPanelLogic initPanelLogic;

    public void Init(InitPanelLogic _initPanelLogic)
    {
        initPanelLogic = _initPanelLogic;
    }

    public void Show(bool _state)
    {
        gameObject.SetActive(_state);
    }

    public void Invoke_EnterRankModel()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
        initPanelLogic.Invoke_EnterRankModel();
    }

    public void Invoke_EnterFunnyRankModel()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
        initPanelLogic.Invoke_EnterFunnyRankModel();
    }

    public void Invoke_Close()
    {
        Show(false);
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
