/*
 * Shows a new-player gift popup with a coin amount and an entrance scale animation. Claiming the
 * gift runs the two character-upgrade tutorial steps, hides the popup and plays the same sound
 * again.
 */
using UnityEngine;

public class NewPlayerPackageTip : MonoBehaviour {

    #region 成员变量
    [SerializeField]
    private UILabel coinUnmTxt;

    public TweenScale NewPlayerTween;

    #endregion

    #region 函数
    public void ShowNewPlayerPackage(int _coins)
    {
        coinUnmTxt.SetText(_coins);

        gameObject.SetActive(true);
        // Resetting first makes the scale animation replay from its start every time the popup is
        // shown.
        NewPlayerTween.ResetToBeginning();
        NewPlayerTween.PlayForward();

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }

    //领取福袋奖励
    public void Invoke_GetNewPlayerPackage()
    {
        Singleton<UpgradeTutorial>.Instance.CharacterUpgradeStep1Tutorial();
        Singleton<UpgradeTutorial>.Instance.CharacterUpgradeStep2Tutorial();

        gameObject.SetActive(false);

        SoundController.m_pIns.PlaySoundByName("LevelUp");
    }
    #endregion
}
