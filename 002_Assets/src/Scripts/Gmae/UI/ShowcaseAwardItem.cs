/*
 * Shows a map reward once the player's level reaches unlockLevel. Whether its bubble can be
 * claimed is kept in a local bool keyed by unlockLevel, which defaults to true. Claiming clears
 * that flag, hides the bubble and grants gems or gold, and Refurbish with true sets the flag
 * again.
 */
using UnityEngine;

// 关卡地图上的橱窗奖励：到达 unlockLevel 后解锁；奖励气泡领取后隐藏，每次刷新（首次登录、每 8 小时）重新出现
public class ShowcaseAwardItem : MonoBehaviour
{
    [SerializeField]
    private int unlockLevel;
    [SerializeField]
    private CURRENCY_TYPE awardType;
    [SerializeField]
    private int awardNum;
    [SerializeField]
    private GameObject bubbleObj;
    [SerializeField]
    private GameObject lockObj;

    private bool unlocked;

    private string bubbleKey
    {
        get { return "ShowcaseBubble" + unlockLevel; }
    }

    public void Refurbish(bool _showAllBubb)
    {
        if (_showAllBubb)
        {
            LocalInfoLogic.m_pIns.SetBool(bubbleKey, true);
        }
        // unlocked is only set by RefurbishUnlockShow, so until that runs the bubble stays hidden.
        bubbleObj.SetActive(unlocked && LocalInfoLogic.m_pIns.GetBool(bubbleKey, true));
    }

    public void RefurbishUnlockShow(int _levelID, bool _fingerShow)
    {
        unlocked = _levelID >= unlockLevel;
        lockObj.SetActive(!unlocked);
        // 手指引导显示时先不出气泡
        bubbleObj.SetActive(unlocked && !_fingerShow && LocalInfoLogic.m_pIns.GetBool(bubbleKey, true));
    }

    public void Invoke_AcceptAward()
    {
        if (!bubbleObj.activeSelf)
        {
            return;
        }
        LocalInfoLogic.m_pIns.SetBool(bubbleKey, false);
        bubbleObj.SetActive(false);
        // Any award type other than gems is paid out as gold.
        if (awardType == CURRENCY_TYPE.GEM)
        {
            GameRunningData.m_pIns.UpdateGem(awardNum);
        }
        else
        {
            GameRunningData.m_pIns.UpdateGold(awardNum);
        }
        LevelChoicePanelLogic.m_pIns.PlayAcceptAward(awardType, awardNum);
    }
}
