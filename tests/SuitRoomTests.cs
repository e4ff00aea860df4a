/*
 * Opens the character panel as a returning player with TuTu selected. From there it checks the
 * fitting room's suit list, try-on and owned state, and the upgrade panel's property rows and
 * hearts. OnCharacterPanel wraps each body, fails it if any exception was logged meanwhile, and in
 * finally unhooks the handler and stops the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// From the character panel: the fitting room (WFittingRoom) and the role's property rows on the upgrade panel (PropertyViewManager).
public class SuitRoomTests
{
	/// <summary>
	/// Each tap is followed by a short wait so the UI has reacted before the next check.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }

	// A returning player on the character panel, showing TuTu; no exception may be logged.
	static void OnCharacterPanel(Action body)
	{
		var exceptions = new List<string>();
		// Only Exception entries are collected; other log types are ignored.
		Action<LogType, string> onLog = (type, message) => { if (type == LogType.Exception) exceptions.Add(message); };
		SettingsTests.ReturningPlayer();
		// The handler is attached after the saves are seeded and removed in finally, so a failing
		// body cannot leave it attached for later tests.
		Engine.LogReceived += onLog;
		try
		{
			HomeTests.BootToHome();
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			CharacterPanelLogic.m_pIns.SelectSon();
			body();
			Assert.True(exceptions.Count == 0, string.Join("\n", exceptions));
		}
		finally
		{
			Engine.LogReceived -= onLog;
			Program.Stop();
		}
	}

	static string Label(string _path) { return GameObject.Find(_path).GetComponent<UILabel>().text; }

	[Fact]
	public void TheFittingRoomListsTheRolesSuitsTriesOneOnAndShowsItOnceOwned()
	{
		OnCharacterPanel(() =>
		{
			Assert.True(UICamera.Click(GameObject.Find("UI Root/CharacterPanel/GoToFittingRoom")));
			Program.Wait(0.1f);
			Assert.Equal(PANEL_NAME.PANFITTINGROOM, UILogic.m_pIns.CurPanelName);
			Transform suits = GameObject.Find("UI Root/panFittingRoom/_griCloths").transform;
			// TuTu's suit grid has three entries, and the default label names the suit worn now.
			Assert.Equal(3, suits.childCount);
			Assert.Equal("默认服装", Label("UI Root/panFittingRoom/_lblDefault"));

			//博士装：试穿，显示名字、来历与价格
			Assert.True(UICamera.Click(suits.GetChild(0).Find("_btnChooseCloth").gameObject));
			Program.Wait(0.1f);
			Assert.Equal("试穿中", Label("UI Root/panFittingRoom/_lblCurState"));
			Assert.Equal("博士装", Label("UI Root/panFittingRoom/_conShowInfo/_lblClothName"));
			Assert.Equal("通关第1关获得", Label("UI Root/panFittingRoom/_conShowInfo/_lblClothFrom"));
			// Trying on the first entry sets the preview to SECOND, the suit named above.
			Assert.Equal(CLOTH_INDEX_TYPE.SECOND, Singleton<SuitManager>.Instance.PreviewSuit(GameLogicNew.RoleLogicNew.HeroType.TuTu));

			// Once the suit is granted it is owned: it becomes the default label and the info
			// block that shows its source is hidden.
			GameRunningData.m_pIns.AcceptReward(ChipType.SonCloth_B, 1);
			Program.Wait(0.1f);
			Assert.Equal("博士装", Label("UI Root/panFittingRoom/_lblDefault"));
			Assert.False(GameObject.Find("UI Root/panFittingRoom").transform.Find("_conShowInfo").gameObject.activeSelf);
		});
	}

	[Fact]
	public void TheUpgradePanelShowsEachPropertyNowAndAtTheNextLevelAndTheHearts()
	{
		OnCharacterPanel(() =>
		{
			Tap("UI Root/CharacterPanel/Invoke_Upgrade");
			Assert.Equal(PANEL_NAME.UPGRADE_PANEL, UILogic.m_pIns.CurPanelName);
			PropertyViewManager view = UnityEngine.Object.FindObjectOfType<PropertyViewManager>();
			PropertyViewItem attack = view.ItemMap[GameLogicNew.RoleLogicNew.RolePropertyType.Attack];
			Assert.Equal("攻击", attack.transform.Find("NameTxt").GetComponent<UILabel>().text);
			// At level 1, attack shows 5 now and 6 at the next level.
			Assert.Equal("5", attack.transform.Find("CurValueTxt").GetComponent<UILabel>().text);
			Assert.Equal("6", attack.transform.Find("NextValueTxt").GetComponent<UILabel>().text);
			Assert.Equal("5%", view.ItemMap[GameLogicNew.RoleLogicNew.RolePropertyType.ScoreBuff].transform.Find("NextValueTxt").GetComponent<UILabel>().text);

			//图图 1 级 2 颗心；当前可升到的最高级（5 级）4 颗心一并显示
			UISprite[] hearts = view.GetComponentsInChildren<UISprite>(true);
			// The sprite search includes inactive objects, so the filled count covers hidden
			// hearts too; the second count keeps only active hearts, whether filled or empty.
			Assert.Equal(2, Array.FindAll(hearts, _h => _h.spriteName == "Icon_Blood1").Length);
			Assert.Equal(4, Array.FindAll(hearts, _h => _h.gameObject.activeSelf && (_h.spriteName == "Icon_Blood1" || _h.spriteName == "pic_NoBlood")).Length);
		});
	}
}
