/*
 * Shows the PK bracket: each round gets a player icon and an NPC icon from the history map,
 * relative to the current turn, along with the theme goal and the champion awards. SetAndInit must
 * run first, because the award step can refresh the theme from the room info. A pointing-finger
 * hint is shown until the panel is disabled after showing it; that writes a local flag so the hint
 * stays hidden later. The buttons hand control to the character panel or start the match.
 */
using UnityEngine;

public class PKTreeViewPanelLogic : BaseWin {
	public static PKTreeViewPanelLogic m_pIns = null;

	public UILabel GoalDesc;
	public PKTreeRoleInfo[] PlayerInfo;
	public PKTreeRoleInfo[] NPCInfo;
	public GameObject ChangeRoleBtn;
	public GameObject BigBtnObj;
	public UILabel BigBtnTxt;
	public UISprite ChampingIcon;
	public UISprite[] ChampionAwardIcon;
	public UILabel[] ChampionAwardTxt;

	private PKRoomInfo pkRoomInfo;

	public GameObject FingerAnimObj;

	private bool showThemeFinger = false;

	private static Vector3 TWOAWARDPOS = new Vector3(82f, 157f, 0f);
	private static Vector3 ONEAWARDPOS = new Vector3(126f, 157f, 0f);

	private void Awake(){
		m_pIns = this;
	}

	public void SetAndInit(PKRoomInfo _roomInfo, bool _isChampion){
		pkRoomInfo = _roomInfo;
		Init(_isChampion);
		showFirstFinger();
	}

	private void showFirstFinger(){
		// A stored 0 means the hint has not been seen yet; OnDisable writes 1.
		if(LocalInfoLogic.m_pIns.GetInt("HaveForceSeePKTheme") == 0){
			showThemeFinger = true;
			FingerAnimObj.SetActive(true);
			FingerAnimObj.transform.localPosition = new UnityEngine.Vector3(-1.657104f, 152.359f, 0f);
		}
		else{
			FingerAnimObj.SetActive(false);
		}
	}

	public void Init(bool _isChampion){
		ChampingIcon.spriteName = IconTool.GetChampionIconName(PKLogic.m_pIns.PKProgressInfoObj.CurModelID, "Icon_Kindergarten");
		// This runs before the goal text is set because it may replace ThemeID, so the goal text
		// below reads the updated theme.
		showChampionAward();
		ExMethod.SetText(GoalDesc, PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);
		int turnid = PKRunningLogic.m_pIns.TurnID;
		if(_isChampion){
			BigBtnObj.SetActive(false);
			ChangeRoleBtn.SetActive(false);
		}
		else{
			BigBtnObj.SetActive(true);
			// When TurnID is 4, the big button leads to role selection and the change-role button
			// is hidden; on any other turn it starts the match.
			if(turnid == 4){
				ExMethod.SetText(BigBtnTxt, "选择角色");
				ChangeRoleBtn.SetActive(false);
			}
			else{
				ExMethod.SetText(BigBtnTxt, "开始比赛");
				ChangeRoleBtn.SetActive(true);
			}
		}
		// Rounds are 1-based HistoryMap keys and map to slot i-1, so NPCInfo must be at least as
		// long as PlayerInfo. The player role shows only for rounds above turnid, and the NPC type
		// shows from turnid up. Example with 4 slots and turnid 2: rounds 4 and 3 show both, round
		// 2 shows only the NPC flagged as current, and round 1 gets defaults.
		for(int i=PlayerInfo.Length ; i>=1 ; i--){
			if(!PKLogic.m_pIns.PKHistoryInfo.HistoryMap.ContainsKey(i)){
				PlayerInfo[i-1].SetIcon(0,i,false, false);
				NPCInfo[i-1].SetIcon(PKNPCType.Role1,i,false, false,false);
				continue;
			}
			int myRoleType = 0;
			PKNPCType npcType = PKNPCType.Role1;
			if(i > turnid){
				myRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[i].RoleType;
			}
			if(i >= turnid){
				npcType =  PKLogic.m_pIns.PKHistoryInfo.HistoryMap[i].NPCType;
			}

			PlayerInfo[i-1].SetIcon(myRoleType,i, i==turnid, i>turnid);
			NPCInfo[i-1].SetIcon(npcType,i,i>turnid, i>=turnid, i==turnid);
		}
		if(_isChampion)
			Invoke("intoChampion", 1.5f);
	}

	private void intoChampion(){
		UILogic.m_pIns.BringIn(PANEL_NAME.PKCHAMPIONPANEL);
		PKChampingPanel.m_pIns.InitShow();
	}

	private void showChampionAward(){
		if(PKLogic.m_pIns.PKProgressInfoObj == null)
			return;
		// The flag is cleared here so the theme refreshes once per turn change; the new ID is then
		// copied to the running logic and the progress info.
		if(PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange){
			PKLogic.m_pIns.PKProgressInfoObj.TurnIDChange = false;
			pkRoomInfo.RefreshThemeID();
			PKRunningLogic.m_pIns.ThemeID = pkRoomInfo.CurThemeID;
			PKLogic.m_pIns.PKProgressInfoObj.CurThemeID = pkRoomInfo.CurThemeID;
			ExMethod.SetText(GoalDesc, PKLogic.m_pIns.GetThemeInfo(PKRunningLogic.m_pIns.ThemeID).Desc);
		}
		if(PKRunningLogic.m_pIns.CurModelID < 0)
			return;
		string[] awards = PKLogic.m_pIns.GetAward(PKRunningLogic.m_pIns.CurModelID, 1, true);

		ChampionAwardIcon[0].transform.localPosition = ONEAWARDPOS;
		if(awards.Length > 1)
			ChampionAwardIcon[0].transform.localPosition = TWOAWARDPOS;

		for(int i=0 ; i<awards.Length ; ++i){
			if(awards[i] != string.Empty){
				ChampionAwardIcon[i].gameObject.SetActive(true);
				ChampionAwardTxt[i].gameObject.SetActive(true);
				// Each entry is "type:count", and int.Parse throws if the count is not a number.
				// With the ExTicket skill, Ag, Au and Cu counts gain SkillEV truncated to an int,
				// so "Au:3" with SkillEV 2 shows x5.
				string[] strs = awards[i].Split(':');
				MailAwardIconTools.m_pIns.SetSprite(ref ChampionAwardIcon[i], strs[0].Convert2EnumType<ChipType>(), ATTACHICON_TYPE.MAIN);

				ChipType ctp = strs[0].Convert2EnumType<ChipType>();
				int curNum = int.Parse(strs[1]);
				if(RoleRunLogic.m_pIns.IsContainSkillType(SkillType.ExTicket)){
					if(ctp == ChipType.Ag || ctp == ChipType.Au || ctp == ChipType.Cu)
						curNum += (int)((ExTicket)RoleRunLogic.m_pIns.GetRoleSkill(SkillType.ExTicket)).SkillEV;
				}
				ExMethod.SetText(ChampionAwardTxt[i], "x" + curNum);
			}else if(i < ChampionAwardIcon.Length){
				ChampionAwardIcon[i].gameObject.SetActive(false);
				ChampionAwardTxt[i].gameObject.SetActive(false);
				ChampionAwardIcon[0].transform.localPosition = ONEAWARDPOS;
			}
		}
	}

	public void Invoke_StartPKGame(){
		Singleton<GameModeControl>.Instance.LastGameMode = GAME_MODE.NONE;
		TimeLimitActivityColdDown.instance.m_bIsStart = true;

		int tid = PKRunningLogic.m_pIns.TurnID;
		if(tid == 4){
			if(!GameRunningData.m_pIns.Is4EgameDT){
				CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(
					PKRunningLogic.m_pIns.ThemeID).RecommendRole;
			}
			UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		}else{
			if(!GameRunningData.m_pIns.Is4EgameDT){
				// This reads the next round's entry, which must exist in HistoryMap; it is the
				// same role Init shows for rounds above the turn.
				CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.PKHistoryInfo.HistoryMap[tid+1].RoleType;
			}
			UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
			CharacterPanelLogic.m_pIns.Invoke_StartGame();
		}
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	public void Invoke_ChangeRole(){
		if(!GameRunningData.m_pIns.Is4EgameDT){
			CharacterPanelLogic.m_pIns.PreSeeRoleType = PKLogic.m_pIns.GetThemeInfo(
				PKRunningLogic.m_pIns.ThemeID).RecommendRole;
		}
		UILogic.m_pIns.BringIn(PANEL_NAME.CHARACTER_PANEL);
		UILogic.m_pIns.PushPanel(PANEL_NAME.PKTREEVIEWPANEL);
		SoundController.m_pIns.PlaySoundByName("Button");
	}

	private void OnDisable()
	{
		if(showThemeFinger){
			showThemeFinger = false;
			FingerAnimObj.SetActive(false);
			LocalInfoLogic.m_pIns.SetInt("HaveForceSeePKTheme", 1);
		}
	}

	public void Invoke_BringLastPanelIn(){
		UILogic.m_pIns.BringLastPanelIn();
	}

	public void Invoke_ForceClickGoal(){
		// Only the hint object is hidden; the flag stays set, so OnDisable still records the hint
		// as seen.
		if(showThemeFinger){
			FingerAnimObj.SetActive(false);
		}
	}
}
