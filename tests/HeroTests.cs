/*
 * Runs hero unlock and suit scenarios inside MoneyTests.InGame, reading gems and hero states
 * straight from GameRunningData. The unlock window is opened first with too few gems and then with
 * enough. The new-hero offer's buy button is clicked while AndroidJavaObject calls are recorded,
 * so the billed pack can be checked. Dressing a suit is checked on the running hero's body texture
 * and pendant objects.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// Heroes and suits (survey part 2, jobs J12-J16): unlocking a hero with chips and currency, the unlock pop-ups, dressing a suit.
public class HeroTests
{
	static int Gems { get { return GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue; } }
	/// <summary>
	/// LoadedHeroInfoMap is keyed by the HeroType value.
	/// </summary>
	static HERO_STATE State(int hero) { return GameRunningData.m_pIns.LoadedHeroInfoMap[hero].RoleRunningInfoObj.HeroState; }

	[Fact]
	public void TheUnlockWindowCountsTheMissingChipsOffersGemsWhenShortAndUnlocksWhenThePurseCovers()
	{
		MoneyTests.InGame(() =>
		{
			UnLockCharacterWin win = UnLockCharacterWin.m_pInstance;
			win.OnEnter(HeroType.TTFather);
			// The window shows a cost of 150 and 30 missing chips. With too few gems it offers to
			// buy 150 gems at the shown price.
			Assert.Equal("150", win.UnlockCostLabel.text);
			Assert.Equal("/30", win.NeedRoleChipNumLabel.text);
			Assert.Equal("还需30个碎片才能解锁图图爸爸", win.BuyRoleNameLabel.text);
			Assert.Equal("宝石不足,是否购买150宝石?", win.TipInfoLabel.text);
			Assert.Equal("仅需￥20.00", win.BuyPriceLabel.text);
			win.OnExit();

			// 200 gems cover the 150 cost, so the confirm button shows, and clicking the currency
			// unlock leaves 50.
			GameRunningData.m_pIns.UpdateGem(200);
			win.OnEnter(HeroType.TTFather);
			Assert.True(win.ComfirmBtn.activeSelf);
			Assert.True(UICamera.Click(win.transform.Find("Invoke_LockRoleByCurrency").gameObject));
			Assert.Equal(50, Gems);
			Assert.NotEqual(HERO_STATE.UNLOCK, State(HeroType.TTFather));
			UnlockSuccessTip done = UnityEngine.Object.FindObjectOfType<UnlockSuccessTip>();
			Assert.Equal("图图爸爸", done.unlockRoleNameTxt.text);
			// The tip's icon array starts at zero with one entry per hero, hence the hero's value
			// minus one.
			Assert.True(done.unlockRoleIconArr[HeroType.TTFather - 1].activeSelf);
		});
	}

	[Fact]
	public void TheNewHeroOfferShowsThePriceAndItsBuyButtonBillsThePackThatCoversTheShortage()
	{
		MoneyTests.InGame(() =>
		{
			var billed = new List<string>();
			// Records only Billing calls, keeping their first argument as text.
			Action<string, object[]> onCall = (method, args) => { if (method == "Billing") billed.Add(Convert.ToString(args[0])); };
			AndroidJavaObject.Called += onCall;
			try
			{
				SuitCharacterPanel.m_pInstance.ShowUnlockNewRolePop(HeroType.XiaoMei);
				UnlockNewRoleTip tip = SuitCharacterPanel.m_pInstance.unlockNewRoleTip;
				Assert.Equal("x400", tip.RoleNeedBuyCandyTxt.text);
				Assert.True(tip.RoleCandyNotEnoughObj.activeSelf);
				Assert.Equal("宝石不足，是否花费￥30 购买", tip.CandyNotEnough2Role.text);
				Assert.Equal("250", tip.CandyNotEnough2RoleCandy.text);
				// UICamera.Click returns false for a hidden button, which proves the enough-gems
				// part is not shown.
				Assert.False(UICamera.Click(tip.transform.Find("RoleCandyEnoughObj/Invoke_BuyNewRoleEnough").gameObject)); // the enough part's button is hidden
				Assert.True(UICamera.Click(tip.transform.Find("RoleCandyNotEnoughObj/Invoke_BuyNewRoleNotEnough").gameObject));
				Program.Wait(0.2f);
				// Exactly one Billing call is made, for pack 9, and the hero is unlocked after it.
				Assert.Equal(new[] { "9" }, billed);
				Assert.Equal(HERO_STATE.UNLOCK, State(HeroType.XiaoMei));
			}
			finally
			{
				AndroidJavaObject.Called -= onCall;
			}
		});
	}

	[Fact]
	public void DressingTheThirdSuitPutsItsTextureOnTheBodyAndHangsItsPendants()
	{
		MoneyTests.InGame(() =>
		{
			HeroSuitManager hero = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<HeroSuitManager>();
			Assert.Equal(HeroType.TuTu, hero.RoleType);
			hero.ChangeSuit(CLOTH_INDEX_TYPE.THIRD);
			// TuTu is the running hero, and its body texture name is made from the hero name and
			// the suit number.
			Assert.Equal("TuTu_Suit3", hero.HeroBody.GetComponent<Renderer>().material.mainTexture.name);
			IList<string> pendants = Singleton<ClothPendentInfoManager>.Instance.GetClothPendentSprList(HeroType.TuTu, CLOTH_INDEX_TYPE.THIRD);
			Assert.NotEmpty(pendants);
			foreach (string p in pendants)
			{
				// Each pendant sprite name matches a root object under HeroSuitRoot, and that
				// root's first child is the part that gets shown.
				GameObject root = hero.HeroSuitRoot.Find(r => r.name == p);
				Assert.True(root.transform.GetChild(0).gameObject.activeSelf);
			}
			hero.ChangeSuit(CLOTH_INDEX_TYPE.FIRST);
			Assert.Equal("TuTu_Suit1", hero.HeroBody.GetComponent<Renderer>().material.mainTexture.name);
			// Going back to the first suit hides the pendant again.
			Assert.False(hero.HeroSuitRoot.Find(r => r.name == pendants[0]).transform.GetChild(0).gameObject.activeSelf);
		});
	}

	[Fact]
	public void TheChipTableTellsWhichHeroAChipUnlocks()
	{
		// The chip-to-hero lookup returns an array; the father chip maps to a single hero.
		Assert.Equal(new[] { HeroType.TTFather }, ChipManager.m_pIns.ConfigInfo.GetHeroTypeByChipType(StudyItemType.FatherChip));
		Assert.Equal(40, ChipManager.m_pIns.ConfigInfo.ConfigInfoMap[HeroType.XiaoMei].ChipNeedInfo.CCount);
	}
}
