/*
 * Tests for the rank screens, split into two kinds. The first test builds rank rows and a season
 * straight from JSON text, writing single quotes and swapping them for double quotes before
 * parsing. The other two start the game and tap through panels by their scene paths. They read
 * labels and the screen dump, and wait a short while wherever a server reply is needed. Each of
 * these stops the game in a finally block, so a failed assertion does not leave it running for the
 * next test.
 */
using System;
using LitJson;
using UnityEngine;
using Xunit;
using static P3Play;

// Accounts and ranks: the server's rows and seasons, registering a nickname and an avatar, the Grand Prix list with a row's detail, the funny rank.
public class AccountRankTests
{
	[Fact]
	public void RankRowsAndSeasonsReadTheServersJson()
	{
		TestSupport.FreshGame();
		var row = new RankItem();
		// The row's fields arrive as strings; the assertions show that rank "3" and season_id "9"
		// are read as numbers, and that icon Head_Dad maps to the TTFather role's icon name.
		row.Init(JsonMapper.ToObject("{'rank':'3','u_id':'U1','name':'兔兔','channel':'7','score':'1200','time':'2016-05-01 10:00:00','icon':'Head_Dad','season_id':'9'}".Replace('\'', '"')));
		Assert.Equal(3, row.CurRank);
		Assert.Equal(9, row.CurSeasonID);
		Assert.Equal("Role" + GameLogicNew.RoleLogicNew.HeroType.TTFather, row.IconName);
		// Empty pre_score and pre_rank leave LastSeasonRank at -1, the value for "no rank last
		// season".
		row.FillValue(JsonMapper.ToObject("{'role':'1','lv':'4','equip':'2','pre_score':'','pre_rank':''}".Replace('\'', '"')));
		Assert.Equal("3", row.DecorateInfo);
		Assert.Equal(-1, row.LastSeasonRank);

		var season = new RankSeasonInfo(JsonMapper.ToObject("{'season_id':'9','start_time':'2016-05-01 00:00:00','end_time':'2016-05-08 00:00:00','name':'第9期'}".Replace('\'', '"')));
		// Both checks together show the start time counts as inside the season and the end time as
		// outside it.
		Assert.True(season.BInRank(new DateTime(2016, 5, 1)));
		Assert.False(season.BInRank(new DateTime(2016, 5, 8)));

		var rows = new RankItemManager();
		rows.Init(JsonMapper.ToObject("[{'rank':'1','u_id':'U2','name':'a','channel':'1','score':'5','time':'2016-05-01','icon':'Role2'}]".Replace('\'', '"')));
		// The list's JSON carries no season_id, so the season is stamped on every parsed row
		// afterwards.
		rows.FillSeasonID(9);
		Assert.Equal(9, rows.ItemLst[0].CurSeasonID);
	}

	/// <summary>
	/// Looked up on each use, so it finds the input of whichever RegistPanel is open at that
	/// moment.
	/// </summary>
	static UILabel NameInput { get { return GameObject.Find("UI Root/RegistPanel/userNameTxt").GetComponent<UILabel>(); } }

	[Fact]
	public void ANicknameIsCheckedThenRegisteredAndTheGrandPrixListShowsTheOwnRowAndItsDetail()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			Assert.Equal(PANEL_NAME.REGIST_PANEL, UILogic.m_pIns.CurPanelName);
			// An all-digit name is refused at once, with no wait, so this check happens before any
			// request is made.
			NameInput.text = "12345678";
			Tap("UI Root/RegistPanel/Invoke_Regist");
			Assert.Contains("用户名不能是纯数字，请加入汉字或拼音！", Screen());
			NameInput.text = "大笨蛋";
			Tap("UI Root/RegistPanel/Invoke_Regist");
			// This name passes the local checks; the half-second wait lets the word check answer
			// before the screen is read.
			Program.Wait(0.5f);
			Assert.Contains("名字内有不和谐的词语，换个试试看！", Screen());
			Assert.False(UserAccount.Instance.IsRegisted);

			Tap("UI Root/RegistPanel/Invoke_OpenIconSelectPanel");
			Assert.Equal(6, IconViewManager.m_pIns.GetComponentsInChildren<IconViewItem>().Length);
			// Picking the first icon and confirming sets the register panel's icon to Role1.
			Tap("UI Root/IconSelectPanel/uiGridObj/viewItemPrefab/Invoke_Click");
			Tap("UI Root/IconSelectPanel/Invoke_Confirm");
			Assert.Equal("Role1", RegistPanel.m_pIns.UserIcon.spriteName);

			NameInput.text = "阳光小厨";
			Tap("UI Root/RegistPanel/Invoke_Regist");
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.RANKLST_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal("阳光小厨", UserAccount.Instance.UName);
			Assert.StartsWith("剩余时间：", GameObject.Find("UI Root/CurRankPanel/bottomDescTxt").GetComponent<UILabel>().text);
			Assert.Equal("阳光小厨", GameObject.Find("UI Root/CurRankPanel/ownRankInfoObj/unameTxt").GetComponent<UILabel>().text);

			// A Grand Prix run ends with 1200 points; the list, opened again, shows them, and the row opens its detail.
			Singleton<ClientRankLogic>.Instance.UpdateServerRankInfo(1200, GameRunningData.m_pIns.CurHeroType, 1, "1");
			// The wait gives the score upload time to finish before the list is reopened and read.
			Program.Wait(0.5f);
			Tap("UI Root/CurRankPanel/Invoke_Return");
			Tap("UI Root/InitPanel/Invoke_EnterRankModel");
			Program.Wait(0.5f);
			Assert.Equal("1200", GameObject.Find("UI Root/CurRankPanel/ownRankInfoObj/uScoreTxt").GetComponent<UILabel>().text);
			Tap("UI Root/CurRankPanel/ownRankInfoObj/detailObj/Invoke_Detail");
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.RANKDETAIL_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("highestScoreTxt: 1200", Screen());

			Tap("UI Root/CurRankDetailPanel/Invoke_Return");
			// Joining from the list leads to the character panel with the game mode set to rank
			// mode.
			Tap("UI Root/CurRankPanel/Invoke_AttendRank");
			Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(Singleton<GameModeControl>.Instance.IsInRankMode());
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void TheFunnyRankShowsItsSeasonAndOwnRowAndItsButtonStartsTheThemedRun()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_EnterFunnyRankModel");
			Assert.Contains("titleTxt: 加入趣味大奖赛", Screen());
			// The register button is tapped with no name typed in, and after the wait the funny
			// rank list opens.
			Tap("UI Root/RegistPanel/Invoke_Regist");
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.FUNNYRANKLST_PANEL, UILogic.m_pIns.CurPanelName);
			FunnyRankLogic funny = Singleton<FunnyRankLogic>.Instance;
			// The current season's id is saved locally under LocalCurFunnyRankSeasonID, so it can
			// be compared on later visits.
			Assert.Equal(funny.CurRankSeasonInfo.SeasonID, LocalInfoLogic.m_pIns.GetInt("LocalCurFunnyRankSeasonID", -1));
			Assert.Equal(funny.CurRankSeasonInfo.RankName, GameObject.Find("UI Root/CurFunnyRankPanel/themeName").GetComponent<UILabel>().text);
			Assert.Equal("暂无排名", GameObject.Find("UI Root/CurFunnyRankPanel/ownFunnyRankInfoObj/uRankTxt").GetComponent<UILabel>().text);

			// The first season has no past one: the past list opens with the own row empty, and the list opens again after it.
			Tap("UI Root/CurFunnyRankPanel/Invoke_ShowLastRankLst");
			Assert.Equal("暂无排名", GameObject.Find("UI Root/CurFunnyRankPanel/ownFunnyRankInfoObj/uRankTxt").GetComponent<UILabel>().text);
			Tap("UI Root/CurFunnyRankPanel/Invoke_Return");
			Tap("UI Root/InitPanel/Invoke_EnterFunnyRankModel");
			Program.Wait(0.5f);
			Assert.Equal(PANEL_NAME.FUNNYRANKLST_PANEL, UILogic.m_pIns.CurPanelName);

			// Besides opening the character panel, this button marks the run as started from the
			// funny rank panel.
			Tap("UI Root/CurFunnyRankPanel/btnEvent");
			Assert.Equal(PANEL_NAME.CHARACTER_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(funny.IsFromFunnyRankPanel);
		}
		finally { Program.Stop(); }
	}
}
