/*
 * Shows the result of one PK round. It scores the player and the current NPC with the theme's
 * scoring function, picks the winner and fills both ContrastItem views. It then drives the shared
 * result models, sounds, fireworks and the ad prompt. InitShow must run first because it sets
 * playerWin and againCost, which both button handlers read later. After a win, continuing moves
 * TurnID on and opens the tree view; after a loss it collects three award lists for the
 * lose-or-give-up panel, while the again button spends againCost to replay the same turn.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKContrastPanelLogic : BaseWin
{
    /// <summary>
    /// Set by InitShow and read by Invoke_Continue; it stays false until InitShow has run.
    /// </summary>
    private bool playerWin;
    public GameObject AgainBtn;
    public UISprite AgainCostIcon;
    public UILabel AgainCostTxt;

    public ContrastItem PlayerItem;
    public ContrastItem NPCItem;

    public Animation PKContrastAnim1;
    /// <summary>
    /// Replay price for the current model and turn, filled only after a loss;
    /// Invoke_RestartThisTurn checks and spends it.
    /// </summary>
    private CurrencyTypeValuePair againCost;

    private FireworkEffectBase _curFireworkEffect;
    /// <summary>
    /// Looks up the FireworkEffectBase on this GameObject on first use and caches it.
    /// </summary>
    private FireworkEffectBase curFireworkEffect
    {
        get
        {
            if (null == _curFireworkEffect)
            {
                _curFireworkEffect = GetComponent<FireworkEffectBase>();
            }
            return _curFireworkEffect;
        }
    }

    /// <summary>
    /// Assigned in Awake, so other code can reach the panel only once it has been instantiated.
    /// </summary>
    public static PKContrastPanelLogic m_pIns = null;
    private void Awake()
    {

        m_pIns = this;
    }

    public void InitShow(PKEND_TYPE _endType)
    {
        bool _calcTie = false;
        PKCurNPC _curNPC = PKLogic.m_pIns.CurNPCMap[PKLogic.m_pIns.NPCType];
        // The scoring function is chosen by ThemeID and returns the player's score as Key and the
        // NPC's score as Value.
        KeyValuePair<int, int> _result = Singleton<GameRunningInfo>.Instance.Map[PKRunningLogic.m_pIns.ThemeID](_curNPC);
        int iScore = _result.Key;
        int nScore = _result.Value;
        // When death decides the match and one side died, the death alone picks the winner and the
        // scores are not compared.
        if (PKLogic.m_pIns.DeathIsDefeat && (_endType == PKEND_TYPE.PlayerDeath || _endType == PKEND_TYPE.NPCDeath))
        {
            playerWin = _endType == PKEND_TYPE.NPCDeath;
            PlayerItem.Init(playerWin, iScore, GameRunningData.m_pIns.CurHeroType, _calcTie, true);
            NPCItem.Init(!playerWin, nScore, (int)PKLogic.m_pIns.NPCType, _calcTie, true);
        }
        else
        {
            // A tie on any theme other than LENGTH is scored again with the LENGTH function and
            // flagged through _calcTie. For example, 50 vs 50 becomes the two sides' length
            // scores, and those decide the winner.
            if (iScore == nScore && PKRunningLogic.m_pIns.ThemeID != (int)PKThemeType.LENGTH)
            {
                _result = Singleton<GameRunningInfo>.Instance.Map[(int)PKThemeType.LENGTH](_curNPC);
                _calcTie = true;
                iScore = _result.Key;
                nScore = _result.Value;
            }
            // Because the test is >=, a tie that remains after rescoring, or a tie on the LENGTH
            // theme itself, goes to the player.
            playerWin = iScore >= nScore;
            PlayerItem.Init(playerWin, iScore, GameRunningData.m_pIns.CurHeroType, _calcTie, false);
            NPCItem.Init(!playerWin, nScore, (int)PKLogic.m_pIns.NPCType, _calcTie, false);
        }

        if (playerWin)
        {
            // Only a win is reported to the history here; a loss leaves the record unchanged.
            PKLogic.m_pIns.PKHistoryInfo.FinishPK(true);
        }
        int NPCRoleTypeIndex = (int)PKLogic.m_pIns.NPCType;
        int _roleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].RoleType;
        Singleton<GameRunningInfo>.Instance.InitPKClothIndex(_curNPC.NPC4ThisTurn.GetComponent<HeroSuitManager>(), RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>());
        // Role and NPC types are 1-based, so one is subtracted from each to index the result
        // models.
        QinZiResultPanelLogic.m_pIns.QinZiShowModel(_roleType - 1,
                                              NPCRoleTypeIndex - 1,
                                              Singleton<GameRunningInfo>.Instance.PKClothIndexType4Role,
                                              Singleton<GameRunningInfo>.Instance.PKClothIndexType4NPC);
        if (playerWin)
        {
            // After a win the player's role plays the sound and the NPC's role plays the fail
            // animation; after a loss the two roles swap.
            QinZiResultPanelLogic.m_pIns.PlaySound(true, _roleType - 1, _roleType == NPCRoleTypeIndex, false);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(true, NPCRoleTypeIndex - 1, _roleType == NPCRoleTypeIndex, true);
        }
        else
        {
            // The integer Random.Range excludes its upper bound, so this picks Failure1 or
            // Failure2.
            int _audioIndex = UnityEngine.Random.Range(1, 3);
            RoleRunLogic.m_pIns.PlayHeroSound("Failure" + _audioIndex);
            QinZiResultPanelLogic.m_pIns.PlaySound(false, NPCRoleTypeIndex - 1, _roleType == NPCRoleTypeIndex, true);
            QinZiResultPanelLogic.m_pIns.FailPlayAnim(false, _roleType - 1, _roleType == NPCRoleTypeIndex, false);
        }
        curFireworkEffect.ShowEffect(playerWin);
        AgainBtn.SetActive(!playerWin);
        if (!playerWin)
        {
            againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);
            string _iconName = IconTool.GetIconName(againCost.CurrencyType);
            AgainCostIcon.spriteName = _iconName;
            // The candy icon is drawn narrower, 31 rather than 40 wide.
            AgainCostIcon.width = _iconName == "Icon_Candy" ? 31 : 40;
            AgainCostTxt.SetText(againCost.CurrencyValue.ToString());
        }
        PKContrastAnim1.Play();
        if (playerWin) {
            // android_achieve  Monitor Pk system
            Singleton<AchieveCollectManager>.Instance.MonitorPkSystem(PKLogic.m_pIns.PKProgressInfoObj);
        }
        // The interstitial ad is skipped while the tutorial is enabled or outside ad channels.
        if(!Singleton<TutorialControl>.Instance.IsTutorialEnable && Singleton<ProjectConfigInfoControl>.Instance.IsAdChannel){
            Singleton<ADStrategy>.Instance.Invoke_ShowMarsAdsInterstitial(100);
        }
        
    }


    /// <summary>
    /// Branches on the outcome that InitShow stored, after resetting the result models.
    /// </summary>
    public void Invoke_Continue()
    {
        QinZiResultPanelLogic.m_pIns.ResetPoss();
        if (playerWin)
        {
            // Winning moves the run on to the next round by decrementing TurnID; the tree view is
            // told whether TurnID has reached 0.
            PKRunningLogic.m_pIns.TurnID--;
            PKLogic.m_pIns.NPCReset(true);

            // Game settings are applied again only while the new turn is still at or above Final.
            if (PKRunningLogic.m_pIns.TurnID >= (int)PKTURNTYPE.Final)
            {
                RoleControl.m_pIns.PKGameSet();
            }
            UILogic.m_pIns.BringIn(PANEL_NAME.PKTREEVIEWPANEL);
            PKTreeViewPanelLogic.m_pIns.Init(PKRunningLogic.m_pIns.TurnID == 0);
            SoundController.m_pIns.PlaySoundByName("Button", false); 
        }
        else
        {
            // The lose panel receives three lists: this turn's awards with the false flag, this
            // turn's with the true flag, and the final's with the true flag.
            string[] _awardIndex = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, false);
            string[] _awardIndex01 = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID, true);
            string[] _awardIndex02 = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, (int)PKTURNTYPE.Final, true);
            UILogic.m_pIns.BringIn(PANEL_NAME.PKLOSEORGIVEUPPANEL);
            PKLoseOrGiveUpPanelLogic.m_pIns.InitShow(true, _awardIndex, _awardIndex01, _awardIndex02);
        }
    }


    /// <summary>
    /// Replays the same turn after a loss, using the againCost that InitShow looked up.
    /// </summary>
    public void Invoke_RestartThisTurn()
    {
        // When the balance is short, nothing is spent or reset; the method only logs an error and
        // plays the button sound.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(againCost))
        {
            MyDebug.LogError("Currency Not Enough To Pay Play Again");
            SoundController.m_pIns.PlaySoundByName("Button", false); 
            return;
        }
        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(againCost);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
		
        QinZiResultPanelLogic.m_pIns.ResetPoss();
        PKLogic.m_pIns.NPCReset(true);
        PKTreeViewPanelLogic.m_pIns.Init(false);

        // The character panel comes in with the tree view pushed behind it.
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);

        Singleton<CollectManager>.Instance.PKReplay(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);

        // android_achieve  Update Achieve item according to type && value
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Pk_Again);
    }
}
