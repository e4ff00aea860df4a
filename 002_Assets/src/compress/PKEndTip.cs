/*
 * Builds the PK result popup. ShowPKGameOver picks a message and a win or loss from the end type,
 * the theme and the collected counts. changePopShow then sets the win or lose art, sound and music
 * volume, and on a win playSpecialEffect spawns fireworks. Confirming resurrects through
 * MainPanelLogic and hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class PKEndTip : MonoBehaviour
{
    #region 成员变量

    [SerializeField]
    private TweenScale gameOverTween;

    [SerializeField]
    private UILabel gameOverDesc;
    [SerializeField]
    private GameObject playerWin;
    [SerializeField]
    private GameObject playerDef;

    /// <summary>
    /// Label for the counted item per theme ID. Theme 1 is handled without it, and any other theme
    /// ID reaching the count comparison must be a key here or the indexer throws.
    /// </summary>
    private IDictionary<int, string> descMap = new Dictionary<int, string>
    {
        {2, "拾取的金币"},
        {3, "拾取的食材"},
        {4, "拾取的数字"},
        {5, "击飞的动物"}
    };

    #endregion


    #region 私有函数

    private void changePopShow(bool _win)
    {
        // Music drops to a quarter of its volume on both outcomes.
        GameRunningData.m_pIns.UpdateMusicVolume(0.25f);
        if (_win)
        {
            SoundController.m_pIns.PlaySoundByName("PK_Win");
            playerWin.SetActive(true);
            playerDef.SetActive(false);
            // One firework now and two more at 1 and 2 seconds, three in all.
            playSpecialEffect();
            Singleton<InvokeManager>.Instance.Invoke(1f, playSpecialEffect);
            Singleton<InvokeManager>.Instance.Invoke(2f, playSpecialEffect);
        }
        else
        {
            SoundController.m_pIns.PlaySoundByName("PK_Lose");
            playerWin.SetActive(false);
            playerDef.SetActive(true);
        }
    }

    private void playSpecialEffect()
    {
        GameObject effectObj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_SETTLE, false);
        // Each effect is parented to the description label, placed above it at local (0, 258, -2)
        // and destroyed after 0.8 seconds.
        effectObj.transform.parent = gameOverDesc.transform;
        effectObj.transform.localPosition = new Vector3(0, 258, -2);
        SoundController.m_pIns.PlaySoundByName("FireWork");
        Destroy(effectObj, 0.8f);
    }

    #endregion

    #region 函数

    public void ShowPKGameOver(PKEND_TYPE _type)
    {
        Singleton<ADStrategy>.Instance.Invoke_ShowChapingAdv(100);

        // An NPC death counts as a win whatever the theme.
        if (_type == PKEND_TYPE.NPCDeath)
        {
            gameOverDesc.SetText("对手的血量已经降为0，\n无法继续比赛");
            changePopShow(true);
        }
        else
        {
            if (PKRunningLogic.m_pIns.ThemeID == 1)
            {
                // Theme 1 decides only by who reached the end; for any other end type no text is
                // set and changePopShow isn't called, though the popup still opens.
                if (_type == PKEND_TYPE.PlayerReachEnd)
                {
                    gameOverDesc.SetText("你已经到达终点了！");
                    changePopShow(true);
                }
                else if (_type == PKEND_TYPE.NPCReachEnd)
                {
                    gameOverDesc.SetText("对方已经到达终点了！\nΣ( ° △ °|||)︴");
                    changePopShow(false);
                }
            }
            else
            {
                PKCurNPC npcLogic = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
                // The theme's function returns the player's count as Key and the NPC's count as
                // Value.
                KeyValuePair<int, int> npcFoodMenu = Singleton<GameRunningInfo>.Instance.Map[PKRunningLogic.m_pIns.ThemeID]
                    .Invoke(npcLogic);
                var playerData = npcFoodMenu.Key;
                var npcData = npcFoodMenu.Value;

                var desc = descMap[PKRunningLogic.m_pIns.ThemeID];
                // A tie goes to whoever reached the end first; otherwise the higher count wins,
                // whoever finished. Example: the NPC reaches the end with the player on 5 and the
                // NPC on 3, so the player wins.
                if (_type == PKEND_TYPE.PlayerReachEnd)
                {
                    if (playerData == npcData)
                    {
                        gameOverDesc.SetText("虽然对手" + desc + "和你一样，\n但是你先到达终点，所以你赢了！");
                        changePopShow(true);
                    }
                    else if (playerData > npcData)
                    {
                        gameOverDesc.SetText("你已经到达终点了！\n而且你" + desc + "比对手多！");
                        changePopShow(true);
                    }
                    else
                    {
                        gameOverDesc.SetText("你已经到达终点了！\n但是你" + desc + "比对手少！");
                        changePopShow(false);
                    }
                }
                else if (_type == PKEND_TYPE.NPCReachEnd)
                {
                    if (playerData == npcData)
                    {
                        gameOverDesc.SetText("虽然你" + desc + "和对手一样，\n但是对手先到达终点，所以你输了！");
                        changePopShow(false);
                    }
                    else if (playerData > npcData)
                    {
                        gameOverDesc.SetText("对手已经到达终点了！\n但是对手" + desc + "比你少！");
                        changePopShow(true);
                    }
                    else
                    {
                        gameOverDesc.SetText("对手已经到达终点了！\n而且对手" + desc + "比你多！");
                        changePopShow(false);
                    }
                }
            }
        }

        gameObject.SetActive(true);
        gameOverTween.PlayForward();
    }


    public void Invoke_PKGameOverOK()
    {
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
        gameObject.SetActive(false);
    }


    #endregion
}
