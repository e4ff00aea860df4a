/*
 * Drives the pre-run item panel, the powerups upgrade shop and a run that starts with a pre-run
 * dash, using P6Play taps on UI paths. It checks gold, owned item counts, saved levels and the
 * flattened screen text from P6Play.Screen. Each test boots the game itself and stops it in a
 * finally block, so a failed assertion does not leave the game running for the next test.
 */
using GameLogicNew.ItemLogic;
using UnityEngine;
using Xunit;

// Items in the shops: the pre-run items on the item panel, item upgrades in the powerups shop, the in-run item buttons.
public class ItemShopTests
{
	[Fact]
	public void PreRunItemIsBoughtWithGoldWhenNoneIsLeftAndTappedAgainPutsItBack()
	{
		try
		{
			P6Play.Boot(false);
			// 1500 gold pays for exactly one 1000-gold item and leaves too little for a second.
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 1500);
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
			P6Play.Tap("UI Root/CharacterPanel/Invoke_StartGame");
			Assert.Equal(PANEL_NAME.ITEMBEGIN_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("IBDashInShop/ItemName: 极限冲刺", P6Play.Screen());

			// With no dash owned, the tap buys one: gold drops from 1500 to 500, one dash is held,
			// and the item's description replaces the hint.
			P6Play.Tap("UI Root/ItemBeginPanel/IBDashInShop/Invoke_UseBeginItem");
			Assert.Equal(500, P6Play.Gold);
			Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
			Assert.Contains("itemDesc: 开局冲刺5~9秒（等级越高越久）", P6Play.Screen());

			// not enough gold for a second item: nothing is taken, the shortage tip comes up
			P6Play.Tap("UI Root/ItemBeginPanel/IBPlaneInShop/Invoke_UseBeginItem");
			Assert.Equal(500, P6Play.Gold);
			Assert.False(ItemBeginPanelLogic.m_pIns.IBPlaneInShop.IsItemUse);
			Assert.Contains("text_Tips: 金币不够了", P6Play.Screen());

			// A second tap takes the item off again. Its count stays at 1, so it is kept for later
			// rather than refunded or spent.
			P6Play.Tap("UI Root/ItemBeginPanel/IBDashInShop/Invoke_UseBeginItem");
			Assert.Contains("itemDesc: 点击图标使用道具", P6Play.Screen());
			Assert.False(ItemBeginPanelLogic.m_pIns.IBDashInShop.IsItemUse);
			Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void UpgradingAnItemInTheShopCostsTheLevelsPriceAndStopsAtTheTop()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			// 12000 gold covers all four upgrades and leaves 1000.
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 12000);
			P6Play.Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			P6Play.Tap("UI Root/CharacterPanel/Invoke_Powerups");
			Assert.Equal(PANEL_NAME.POWERUPS_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Contains("ICPMagnetInShop/CurLevel: Lv1", P6Play.Screen());

			for (int i = 0; i < 4; i++) P6Play.Tap("UI Root/PowerupsPanel/OptionItems1/ICPMagnetInShop/Invoke_UpgradeItem");

			// 500 + 1500 + 3000 + 6000 to level 5, the top, where the upgrade button hides
			Assert.Equal(1000, P6Play.Gold);
			Assert.Equal(5, ItemClassManager.m_pIns.GetCurLevel(ItemType.ICPMagnet));
			// The new level is stored under the ICPMagnetLevel key, so it lasts past this session.
			Assert.Equal(5, LocalInfoLogic.m_pIns.GetInt("ICPMagnetLevel", 1));
			Assert.Contains("ICPMagnetInShop/CurLevel: Lv5", P6Play.Screen());
			Assert.False(PowerupsPanelLogic.m_pIns.transform.Find("OptionItems1/ICPMagnetInShop/Invoke_UpgradeItem").gameObject.activeSelf);
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void APreRunDashIsSpentAtTheStartAndTurnsTheFirstFallIntoADashWithTheMagnet()
	{
		try
		{
			P6Play.Boot();
			P6Play.Home();
			// 1000 gold buys one dash at the item panel.
			GameRunningData.m_pIns.AcceptReward(ChipType.Coin, 1000);
			P6Play.Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
			P6Play.Tap("UI Root/CharacterPanel/Invoke_StartGame");
			if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL) P6Play.Tap("UI Root/CharacterPanel/Invoke_StartGame"); // past the locked-hero offer
			P6Play.Tap("UI Root/ItemBeginPanel/IBDashInShop/Invoke_UseBeginItem");
			P6Play.Tap("UI Root/ItemBeginPanel/Invoke_StartGame");
			// Waits up to 5 s for the game to be unpaused and truly started. Only then is the
			// start item spent, so the dash count is 0 and the dash is armed.
			Assert.True(Engine.RunUntil(() => !GameUIController.m_pIns.m_PauseGame && CameraFocus.GameStartTruly, 5f));
			Assert.Equal(0, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IBDash));
			Assert.True(RoleRunLogic.m_pIns.IBDash);

			// The armed dash waits for a fall. When the dash begins the hero is alive, the armed
			// flag is used up, the magnet is on and the limit-dash HUD shows.
			Assert.True(Engine.RunUntil(() => RoleControl.m_pIns.m_bDash, 5f));
			Assert.False(RoleControl.m_pIns.m_bDead);
			Assert.False(RoleRunLogic.m_pIns.IBDash);
			Assert.True(RoleRunLogic.m_pIns.BeSorbCoin());
			Assert.True(MainPanelLogic.m_pIns.LimitDash.activeSelf);
			// five seconds on (the item's level-1 time), dash and magnet end together
			Assert.True(Engine.RunUntil(() => !RoleControl.m_pIns.m_bDash, 6f));
			// The magnet ends together with the dash.
			Assert.False(RoleRunLogic.m_pIns.BeSorbCoin());
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
