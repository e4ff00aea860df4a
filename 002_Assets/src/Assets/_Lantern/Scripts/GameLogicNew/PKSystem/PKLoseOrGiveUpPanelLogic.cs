/*
 * Shows the end of a PK run after a loss or a give-up. It labels the round reached, fills three
 * award rows from entries of the form type:count, and prices a replay of that round. InitShow
 * stores the tournament awards so that AcceptAward can grant them later. Invoke_RestartPK accepts
 * those awards and returns to the entrance panel, while Invoke_RestartThisTurn pays againCost and
 * goes back to character selection for the same turn.
 */
using UnityEngine;

public class PKLoseOrGiveUpPanelLogic : BaseWin {
    public static PKLoseOrGiveUpPanelLogic m_pIns = null;
    /// <summary>
    /// Base position of the first tournament icon; it shifts 58 to the right when not every slot is
    /// filled.
    /// </summary>
    private static Vector3 TournamentAWARDPOS = new Vector3(230f, -73f, 0f);

    public UISprite TitleTex;
    public UILabel AchievementTxt;
    public UISprite[] TournamentAwardIcon;      //top
    public UILabel[] TournamentAwardTxt;        //top
    public UISprite[] ThisGameAwardIcon;        //left middle
    public UILabel[] ThisGameAwardTxt;          //left middle
    public UISprite[] ChampionAwardIcon;        //right middle
    public UILabel[] ChampionAwardTxt;          //right middle
    public UISprite AgainCostIcon;
    public UILabel AgainCostTxt;

    /// <summary>
    /// Tournament awards from the last InitShow, which AcceptAward grants.
    /// </summary>
    private string[] couldAcceptAward;
    private CurrencyTypeValuePair againCost;

    private void Awake()
    {
        m_pIns = this;
    }

    public void InitShow(bool _fail, string[] _tourAward, string[] _thisAward, string[] _chamAward)
    {
        couldAcceptAward = _tourAward;
        string _pkResultStr = string.Empty;
        int _turnIndex = 0;
        // A won saved turn means the run reached the next round, so the round reached is TurnID -
        // 1; otherwise it is TurnID itself.
        if (PKLogic.m_pIns.PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID].Success)
        {
            _turnIndex = PKRunningLogic.m_pIns.TurnID - 1;
        }
        else
        {
            _turnIndex = PKRunningLogic.m_pIns.TurnID;
        }
        // Picks the rank label for the round reached; any other index leaves the label empty.
        switch (_turnIndex)
        {
            case (int)PKTURNTYPE.Final:
                _pkResultStr = "亚军";
                break;
            case (int)PKTURNTYPE.Four:
                _pkResultStr = "4强";
                break;
            case (int)PKTURNTYPE.Eight:
                _pkResultStr = "8强";
                break;
            case (int)PKTURNTYPE.Sixteen:
                _pkResultStr = "16强";
                break;
        }
        AchievementTxt.SetText(_pkResultStr);

        //===============================================================
        #region Tournament Award Fill

        TournamentAwardIcon[0].transform.localPosition = TournamentAWARDPOS;
        // Each entry is split on ':' into a chip type and a count, so an entry with a count of 20
        // shows that type's icon and the text X20. Filling stops at the first empty entry, and
        // _topCount keeps the number of slots filled.
        int _topCount = 0;
        for (; _topCount < _tourAward.Length; _topCount++)
        {
            if (_tourAward[_topCount] != string.Empty)
            {
                TournamentAwardIcon[_topCount].gameObject.SetActive(true);
                TournamentAwardTxt[_topCount].gameObject.SetActive(true);

                string[] _topAward = _tourAward[_topCount].Split(':');
                MailAwardIconTools.m_pIns.SetSprite(ref TournamentAwardIcon[_topCount], _topAward[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);
                TournamentAwardTxt[_topCount].SetText("X" + _topAward[1]);
            }
            else
            {
                break;
            }
        }
        // With slots to spare, the slot right after the last filled one is hidden and the first
        // icon moves 58 to the right.
        if (_topCount < TournamentAwardIcon.Length)
        {
            TournamentAwardIcon[_topCount].gameObject.SetActive(false);
            TournamentAwardTxt[_topCount].gameObject.SetActive(false);

            TournamentAwardIcon[0].transform.localPosition = TournamentAWARDPOS + new Vector3(58, 0, 0);
        }

        #endregion
        //===============================================================

        #region This Time Award Fill
        ThisGameAwardIcon[0].transform.localPosition = new Vector3(70, -96, 0);
        ThisGameAwardTxt[0].transform.localPosition = new Vector3(80, 0, 0);
        ThisGameAwardTxt[0].alignment = NGUIText.Alignment.Left;
        // This row uses the same fill rule; its first award starts left-aligned beside its icon.
        int _leftMidCount = 0;
        for (; _leftMidCount < _thisAward.Length; _leftMidCount++)
        {
            if (_thisAward[_leftMidCount] != string.Empty)
            {
                ThisGameAwardIcon[_leftMidCount].gameObject.SetActive(true);
                ThisGameAwardTxt[_leftMidCount].gameObject.SetActive(true);

                string[] _leftAward = _thisAward[_leftMidCount].Split(':');
                MailAwardIconTools.m_pIns.SetSprite(ref ThisGameAwardIcon[_leftMidCount], _leftAward[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);
                ThisGameAwardTxt[_leftMidCount].SetText("X" + _leftAward[1]);
            }
            else
            {
                break;
            }
        }
        // With slots to spare, the first award is laid out again with its text centred below the
        // icon.
        if (_leftMidCount < ThisGameAwardIcon.Length)
        {
            ThisGameAwardIcon[_leftMidCount].gameObject.SetActive(false);
            ThisGameAwardTxt[_leftMidCount].gameObject.SetActive(false);

            ThisGameAwardIcon[0].transform.localPosition = new Vector3(95, -121, 0);
            ThisGameAwardTxt[0].transform.localPosition = new Vector3(0, -56, 0);
            ThisGameAwardTxt[0].alignment = NGUIText.Alignment.Center;
        }
        #endregion
        //===============================================================

        #region Champion Award Fill
        ChampionAwardIcon[0].transform.localPosition = new Vector3(70, -96, 0);
        ChampionAwardTxt[0].transform.localPosition = new Vector3(80, 0, 0);
        ChampionAwardTxt[0].alignment = NGUIText.Alignment.Left;
        // The champion row follows the same fill and layout rules as the row above.
        int _rightMidCount = 0;
        for (; _rightMidCount < _chamAward.Length; _rightMidCount++)
        {
            if (_chamAward[_rightMidCount] != string.Empty)
            {
                ChampionAwardIcon[_rightMidCount].gameObject.SetActive(true);
                ChampionAwardTxt[_rightMidCount].gameObject.SetActive(true);

                string[] _rightAward = _chamAward[_rightMidCount].Split(':');
                MailAwardIconTools.m_pIns.SetSprite(ref ChampionAwardIcon[_rightMidCount], _rightAward[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);
                ChampionAwardTxt[_rightMidCount].SetText("X" + _rightAward[1]);
            }
            else
            {
                break;
            }
        }
        if (_rightMidCount < ChampionAwardIcon.Length)
        {
            ChampionAwardIcon[_rightMidCount].gameObject.SetActive(false);
            ChampionAwardTxt[_rightMidCount].gameObject.SetActive(false);

            ChampionAwardIcon[0].transform.localPosition = new Vector3(95, -121, 0);
            ChampionAwardTxt[0].transform.localPosition = new Vector3(0, -56, 0);
            ChampionAwardTxt[0].alignment = NGUIText.Alignment.Center;
        }
        #endregion
        //===============================================================
        againCost = PKLogic.m_pIns.GetReplayCostFee(PKRunningLogic.m_pIns.CurModelID, _turnIndex);
        // The replay price was looked up for the round reached, _turnIndex, not for TurnID
        // directly.
        string _iconName = IconTool.GetIconName(againCost.CurrencyType);
        AgainCostIcon.spriteName = _iconName;
        AgainCostTxt.SetText("x" + againCost.CurrencyValue.ToString());
    }

    private UnityEngine.Vector2 getIconSize(string _iconName)
    {
        if (_iconName.StartsWith("Fragment_"))
        {
            return new Vector2(59, 62);
        }
        if (_iconName.Equals("Icon_Gold"))
        {
            return new Vector2(53, 58);
        }
        if (_iconName.Equals("Icon_Candy"))
        {
            return new Vector2(46, 60);
        }
        return new Vector2(59, 62);
    }

    public void Invoke_RestartPK()
    {
        AcceptAward();
        PKEntrancePanelLogic.m_pIns.Init();
        UILogic.m_pIns.BringIn(PANEL_NAME.PKENTERANCEPANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.INIT_PANEL);
        SoundController.m_pIns.PlaySoundByName("Button", false); 
    }

    /// <summary>
    /// Ends the run: resets the NPCs, closes the current room (CurModelID is 1-based), marks
    /// progress finished, grants the awards stored by InitShow and clears the history.
    /// </summary>
    public void AcceptAward()
    {
        PKLogic.m_pIns.NPCReset(false);
        PKEntrancePanelLogic.m_pIns.RoomInfo[PKLogic.m_pIns.PKProgressInfoObj.CurModelID - 1].CloseThisModel();
        PKLogic.m_pIns.PKProgressInfoObj.SetFinish();
        PKLogic.m_pIns.AcceptAwards(couldAcceptAward);
        PKLogic.m_pIns.PKHistoryInfo.ClearHistoryRecord();
    }

    public void Invoke_RestartThisTurn()
    {
        // When the balance is short, nothing changes apart from an error log and the button sound.
        if (!GameRunningData.m_pIns.CurrencyInfoMap.IsCurrencyEnough(againCost))
        {
            MyDebug.LogError("Currency Not Enough To Pay Play Again");
            SoundController.m_pIns.PlaySoundByName("Button", false);
            return;
        }

        // Sets PK as the current mode with no previous mode before the replay begins.
        Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.PK_MODE;
        Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;

        GameRunningData.m_pIns.CurrencyInfoMap.UseCurrency(againCost);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);

        PKLogic.m_pIns.NPCReset(true);

        UILogic.m_pIns.RegistPanel(PANEL_NAME.PKTREEVIEWPANEL);
        PKTreeViewPanelLogic.m_pIns.Init(false);
        // Outside Is4EgameDT, the theme's recommended role is preselected on the character panel.
        if (!GameRunningData.m_pIns.Is4EgameDT)
        {
            CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).RecommendRole;
        }
        UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
        UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);

        Singleton<CollectManager>.Instance.PKReplay(PKRunningLogic.m_pIns.CurModelID, PKRunningLogic.m_pIns.TurnID);

        // android_achieve  Update Achieve item according to type && value
        Singleton<AchieveCollectManager>.Instance.UpdateItem(AchieveType.Achieve_Pk_Again);
    }
}
