/*
 * Plays the character panel through taps on a booted game, reaching Start, Tap and Errors through
 * P3Play. One test moves to a neighbouring hero and compares the panel's labels and model with the
 * hero's config, skill and level cap. Another clicks a suit button twice to preview a suit and
 * then cancel it. The last buys a hero with gems and checks that the unlock button cannot charge
 * again. Each test stops the program in a finally block, so a failed assertion does not leave it
 * running.
 */
using UnityEngine;
using Xunit;
using static P3Play;

// The character panel's hero: its model, name, level and skill text; and the suit buttons that try a suit on.
public class CharacterTests
{
	[Fact]
	public void TheNextHeroShowsItsModelNameLevelAndSkillText()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			// The panel may open on the last hero, where the code hides the next button: then the one before it.
			Tap("UI Root/CharacterPanel/" + (GameObject.Find("UI Root/CharacterPanel/Invoke_NextPresentShowRole") != null ? "Invoke_NextPresentShowRole" : "Invoke_LastPresentShowRole"));
			// The hero the panel previews must be the one CharacterManager shows.
			int hero = CharacterPanelLogic.m_pIns.PreSeeRoleType;
			Assert.Equal(hero, CharacterManager.m_pIns.CurShowRoleType);
			CharacterBase shown = CharacterPanelLogic.m_pIns.GetComponent<CharacterBase>();
			Assert.Equal(GameRunningData.m_pIns.LoadedHeroInfoMap[hero].NewRolePropertyConfigInfoObj.Name, shown.HeroNameTxt.text);
			Assert.Equal(SkillLogicManager.m_pIns.GetRoleSkill(hero).SkillIntroduce, shown.HeroSkillDes.text);
			// "[-]" closes an NGUI colour tag; the hero is expected at level 1 of its current cap.
			Assert.Equal("Lv:1[-]/" + RolePropertyManager.m_pIns.GetCurMaxRoleLevel(hero), shown.HeroCurLevel.text);
			// Models are indexed from zero while hero types count from one, hence hero - 1.
			Assert.True(CharacterManager.m_pIns[hero - 1].activeSelf);
			// Instantiated models carry Unity's "(Clone)" suffix, which is stripped before
			// comparing.
			Assert.Equal("ROLE" + hero, shown.RoleModelObj.name.Replace("(Clone)", ""));
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void ASuitButtonTriesItsSuitOnAndTakesItOffAgain()
	{
		Start();
		try
		{
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			int hero = CharacterPanelLogic.m_pIns.PreSeeRoleType;
			SuitPreviewLogic.m_pIns.UpdateSuitButton();
			// The first button in child order is the one that previews the SECOND suit, as the
			// assertion after the click shows.
			SuitButtonItem second = SuitPreviewLogic.m_pIns.GetComponentsInChildren<SuitButtonItem>()[0];
			UILabel desc = second.transform.Find("descTxt").GetComponent<UILabel>();
			Assert.Equal("试穿", desc.text);
			// Click returns whether the object was there to be clicked.
			Assert.True(UICamera.Click(second.transform.Find("Invoke_ClickSuitBtn").gameObject));
			Assert.Equal(CLOTH_INDEX_TYPE.SECOND, Singleton<SuitManager>.Instance.PreviewSuit(hero));
			Assert.Equal("取消", desc.text);
			Assert.Equal("Icon_Try", second.transform.Find("tagSpr").GetComponent<UISprite>().spriteName);
			// A second click on the same button cancels the preview back to the FIRST suit.
			Assert.True(UICamera.Click(second.transform.Find("Invoke_ClickSuitBtn").gameObject));
			Assert.Equal(CLOTH_INDEX_TYPE.FIRST, Singleton<SuitManager>.Instance.PreviewSuit(hero));
			Assert.Equal("试穿", desc.text);
			// When the count is not zero, the message lists every logged error.
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	// 图图妈妈 bought once with gems at the unlock button: she is owned at once, the button is gone and the gems stay.
	[Fact]
	public void AnOwnedHeroHasNoUnlockButtonSoItsGemsAreNotSpentAgain()
	{
		Start();
		try
		{
			GameRunningData.m_pIns.UpdateGem(1000);
			Tap("UI Root/InitPanel/Invoke_CharacterPanel");
			// Starting from the son, two taps on the next button reach TTMother.
			CharacterPanelLogic.m_pIns.SelectSon();
			Tap("UI Root/CharacterPanel/Invoke_NextPresentShowRole");
			Tap("UI Root/CharacterPanel/Invoke_NextPresentShowRole");
			Tap("UI Root/CharacterPanel/Invoke_UnlockCharacter");
			int gems = (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			Assert.True(gems < 1000);
			// After the purchase her state is no longer UNLOCK.
			Assert.NotEqual(HERO_STATE.UNLOCK, GameRunningData.m_pIns.LoadedHeroInfoMap[GameLogicNew.RoleLogicNew.HeroType.TTMother].RoleRunningInfoObj.HeroState);
			// The button object is gone, so the click fails and the balance read above must stay
			// unchanged.
			Assert.False(UICamera.Click(GameObject.Find("UI Root/CharacterPanel/Invoke_UnlockCharacter")));
			Assert.Equal(gems, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		}
		finally { Program.Stop(); }
	}
}
