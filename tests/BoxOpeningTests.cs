/*
 * Drives the level map's box UI in a booted game and checks both the screen and the saved state
 * after taps. OnLevelMap sets up a returning player, boots to home and opens the level-choice
 * panel. It then runs the test body and checks that no exception was logged, and Program.Stop runs
 * even when an assertion fails. The tests cover a chest slot going from locked to timing to
 * unlocked and opened, and buying an unlock with gems. They also cover the card-by-card reveal of
 * an opened box and the star box exchange.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Boxes on the level map and their opening: a chest slot (LevelBoxColumnView) timed and opened, the card-by-card reveal
// (OpenBoxPanelLogic), and the star box (DailyBoxViewStar).
public class BoxOpeningTests
{
	/// <summary>
	/// Waits a tenth of a second after each tap so the UI has reacted before the next assertion.
	/// </summary>
	static void Tap(string path) { TestSupport.Tap(path); Program.Wait(0.1f); }
	static int Gold { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GOLD].CurrencyValue; } }
	/// <summary>
	/// Paths are relative to the NGUI root object, so callers leave out "UI Root/".
	/// </summary>
	static Transform Find(string _path) { return GameObject.Find("UI Root").transform.Find(_path); }
	static string Label(string _path) { return Find(_path).GetComponent<UILabel>().text; }

	// A returning player on the level map once the server clock is in; no exception may be logged.
	static void OnLevelMap(Action body)
	{
		SettingsTests.ReturningPlayer();
		LocalInfoLogic.m_pIns.SetInt("LevelProgress", 1);
		HomeTests.BootToHome();
		try
		{
			UILogic.m_pIns.BringIn(PANEL_NAME.CHOICELEVEL_PANEL);
			Program.Wait(0.2f);
			body();
			// Checked only after the body, so an exception logged by any tap inside it fails the
			// test.
			HomeTests.NoException();
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AChestInASlotIsTimedThenOpenedIntoTheBoxPanelAndLeavesTheSlot()
	{
		OnLevelMap(() =>
		{
			// Slot 0 is the one behind the BoxColumn1 path and BOX_INDEX_1 used below.
			LevelBoxColumnView slot = LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[0];
			slot.PutABox(Singleton<BoxContentManager>.Instance.GetLevelBox(1, 3, 1));
			Assert.Equal(BOX_STATE_TYPE.LOCK, slot.Data.CurState);
			// The state objects are offset by one from the state enum, so the LOCK view sits at
			// LOCK + 1.
			Assert.True(slot.BoxColumnStateObj[(int)BOX_STATE_TYPE.LOCK + 1].activeSelf);
			Assert.Equal("UI_Blue frame", slot.FrameSpr.spriteName);

			Tap("LevelChoicePanel/BoxColumn1/Invoke_ClickBoxColumn");
			CheckLevelBoxTip tip = UnityEngine.Object.FindObjectOfType<CheckLevelBoxTip>();
			Assert.True(tip.gameObject.activeSelf);
			// The 1.1 second wait gives the timer time to start before the state is read.
			tip.Invoke_StartTimingBtn();
			Program.Wait(1.1f);
			Assert.Equal(BOX_STATE_TYPE.TIMING, slot.Data.CurState);
			Assert.True(slot.BoxColumnStateObj[(int)BOX_STATE_TYPE.TIMING + 1].activeSelf);
			//钻石宝箱 720 分钟；刚开始计时时立即打开要 120 宝石
			Assert.Equal("120", slot.OpenImmediatelyCandy.text);

			// UnlockRightNow moves the slot straight from TIMING to UNLOCK.
			slot.UnlockRightNow();
			Assert.Equal(BOX_STATE_TYPE.UNLOCK, slot.Data.CurState);
			Assert.True(slot.BoxColumnStateObj[(int)BOX_STATE_TYPE.UNLOCK + 1].activeSelf);
			// Gold and the coin content are read before the tap, because opening pays the coins
			// and the assertions below compare against these values.
			int gold = Gold, coins = slot.Data.BoxContentMap[ChipType.Coin];
			Tap("LevelChoicePanel/BoxColumn1/Invoke_ClickBoxColumn");
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(gold + coins, Gold);
			Assert.False(slot.HaveBox);
			// Opening also clears the saved slot, so the box is gone from the running info and not
			// only from the view.
			Assert.Null(Singleton<BoxInfoManager>.Instance.BoxRunningInfo.GetOwnBox(BOX_INDEX_TYPE.BOX_INDEX_1));
		});
	}

	[Fact]
	public void ALockedChestOpenedAtOnceCostsTheGemsOfItsWholeUnlockTime()
	{
		OnLevelMap(() =>
		{
			LevelBoxColumnView slot = LevelChoicePanelLogic.m_pIns.CurBoxPanelLogic.BoxColumn[0];
			slot.PutABox(Singleton<BoxContentManager>.Instance.GetLevelBox(1, 3, 1));
			Tap("LevelChoicePanel/BoxColumn1/Invoke_ClickBoxColumn");
			//钻石宝箱 720 分钟，每颗宝石抵 6 分钟
			Assert.Equal("120", Label("PopPackage/CheckLevelBoxTip(Clone)/openGemTxt"));
			// The first try runs with too few gems: the chest must stay locked and the shortage
			// message must appear.
			Tap("PopPackage/CheckLevelBoxTip(Clone)/Invoke_OpenImmediately");
			Assert.Equal(BOX_STATE_TYPE.LOCK, slot.Data.CurState);
			Assert.Contains("宝石不够了", HomeTests.Screen());

			// The expected balance below assumes 150 gems before the purchase; with no gems in the
			// box, 150 - 120 leaves 30.
			GameRunningData.m_pIns.UpdateGem(150);
			int gemsInTheBox;
			// A box may hold no gems, in which case TryGetValue leaves 0.
			slot.Data.BoxContentMap.TryGetValue(ChipType.Gem, out gemsInTheBox);
			Tap("PopPackage/CheckLevelBoxTip(Clone)/Invoke_OpenImmediately");
			Assert.Equal(PANEL_NAME.OPENBOX_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.Equal(150 - 120 + gemsInTheBox, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
			Assert.False(slot.HaveBox);
		});
	}

	[Fact]
	public void AnOpenedBoxPaysAllAtOnceDropsAnOwnedSuitAndShowsOneCardATap()
	{
		OnLevelMap(() =>
		{
			GameRunningData.m_pIns.AcceptReward(ChipType.SonCloth_B, 1);
			int gold = Gold;
			UILogic.m_pIns.BringIn(PANEL_NAME.OPENBOX_PANEL);
			// The level-choice panel is pushed under the box panel, so the last tap returns there.
			UILogic.m_pIns.PushPanel(PANEL_NAME.CHOICELEVEL_PANEL);
			OpenBoxPanelLogic box = OpenBoxPanelLogic.m_pIns;
			// InitShow pays everything at once, before any card is shown, as the next two
			// assertions check.
			box.InitShow(new Dictionary<ChipType, int> { { ChipType.Coin, 300 }, { ChipType.Lantern, 2 }, { ChipType.SonCloth_B, 1 } }, BOX_TYPE.GOLD);
			Assert.Equal(gold + 300, Gold);
			Assert.Equal(2, (int)GameRunningData.m_pIns.CollectionManager.PersistantCollectionMap[StudyItemType.LANTERN].ItemCount);

			//箱子出现、翻牌的动画播完（动画事件）才亮出第一件奖品，之前的点击不算
			Tap("OpenBoxPanel/Invoke_ClickAcceptNext");
			Program.Wait(1.5f);
			Assert.Equal("金币", Label("OpenBoxPanel/noSuitObj/awardName"));
			Assert.Equal("+300", Label("OpenBoxPanel/noSuitObj/awardNumber"));
			Assert.Equal((gold + 300).ToString(), Label("OpenBoxPanel/noSuitObj/itemNumber"));
			// The box has three entries, but the suit is already owned, so only two cards are
			// shown; after the first, 1 remains.
			Assert.Equal("1", Label("OpenBoxPanel/lastNumber"));

			Tap("OpenBoxPanel/Invoke_ClickAcceptNext");
			Program.Wait(0.5f);
			Assert.Equal("小萝卜", Label("OpenBoxPanel/noSuitObj/awardName"));
			Assert.Equal("0", Label("OpenBoxPanel/lastNumber"));
			Tap("OpenBoxPanel/Invoke_ClickAcceptNext");
			// A tap with no cards left closes the box panel.
			Assert.Equal(PANEL_NAME.CHOICELEVEL_PANEL, UILogic.m_pIns.CurPanelName);
		});
	}

	[Fact]
	public void TheStarBoxTellsHowManyStarsItWantsAndTakesThemWhenThereAreEnough()
	{
		OnLevelMap(() =>
		{
			PlayerLevelInfo stars = Singleton<BoxInfoManager>.Instance.CurPlayerLevelInfo;
			// 3 stars are short of the 10 the box needs, so the tap only shows the hint and
			// exchanges nothing.
			stars.GetStar(3);
			Tap("LevelChoicePanel/DailyBoxStar/Invoke_ClickBox");
			Assert.Equal("在关卡中累计获得10个星星可兑换星星宝箱", Label("LevelChoicePanel/DailyBoxStar/remindTxt"));
			Assert.Equal(0, (int)stars.StarBoxNum);

			// 7 more stars make 10, which sets StarState.
			stars.GetStar(7);
			Assert.True(stars.StarState);
			Tap("LevelChoicePanel/DailyBoxStar/Invoke_ClickBox");
			Assert.Equal(1, (int)stars.StarBoxNum);
			// The exchange takes all 10 stars, so the counter starts again at 0/10 and StarState
			// clears.
			Assert.Equal("0/10", stars.GetStr());
			Assert.False(stars.StarState);
		});
	}
}
