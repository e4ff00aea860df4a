/*
 * Exercises the parts a run uses. The first two tests work on a fresh game without a run, covering
 * skill rows with their effects and the item collection with its save. The last two begin a run
 * with P3Play.Start and stop the program in finally, covering the jewel pickup and weapon reuse.
 */
using UnityEngine;
using Xunit;
using static P3Play;

// Parts a run uses, driven on their own: the hero's skills, collected snacks, gems drawn in by the magnet, the thrown-weapon pool.
public class RunPartsTests
{
	[Fact]
	public void AHerosSkillsComeFromItsRowAndApplyTheirValues()
	{
		TestSupport.FreshGame();
		NewRoleSkill row = SkillLogicManager.m_pIns.GetRoleSkill(GameLogicNew.RoleLogicNew.HeroType.TuTu);
		Assert.Equal(SkillType.EndlessCoinBuff, row.SkillType_1);
		// As the hero's properties load: each unlocked skill's value, then the skill.
		SkillLogicManager.m_pIns.LevelEVMap.Clear();
		SkillLogicManager.m_pIns.LevelEVMap.Add(row.SkillType_1, row.SkillParam_1);
		SkillLogicManager.m_pIns.LevelEVMap.Add(row.SkillType_2, row.SkillParam_2);
		var coins = (SkillCoinBuff)SkillLogicManager.m_pIns.GetSkill(row.SkillType_1);
		// The coin buff turns 200 into 20, a tenth.
		Assert.Equal(20, coins.UseCoinBuffSkill(200));
		var time = (SkillMoreTime4Item)SkillLogicManager.m_pIns.GetSkill(row.SkillType_2);
		// An item time of 5 becomes 25.
		Assert.Equal(25f, time.UseMoreTime4ItemSkill(5f));
		Assert.Null(SkillLogicManager.m_pIns.GetSkill(SkillType.None));
	}

	[Fact]
	public void SnacksCollectedInARunAreSavedAtItsEndAndSpentFromTheSave()
	{
		TestSupport.FreshGame();
		var snacks = new ItemCollectionManager();
		snacks.CollectItem(StudyItemType.APPLE_GOLDEN, 3);
		snacks.CollectItem(StudyItemType.APPLE_GOLDEN, 2);
		// Items collected in the run are not yet in the save, so even 1 is not enough.
		Assert.False(snacks.IsEnough(StudyItemType.APPLE_GOLDEN, 1));
		snacks.SumbitAndSave2Local();
		// Submitting moves the run's 5 into the save and empties the running map.
		Assert.Empty(snacks.RunningCollectionMap);

		var next = new ItemCollectionManager();
		// A new manager reads the saved 5, which is enough for 5 chips but not 6.
		Assert.True(next.CanUnLockHeroByChips(StudyItemType.APPLE_GOLDEN, 5));
		Assert.False(next.CanUnLockHeroByChips(StudyItemType.APPLE_GOLDEN, 6));
		next.UseItem(StudyItemType.APPLE_GOLDEN, 4);
		next.GetItem(StudyItemType.APPLE_GOLDEN, ItemCollection.MaxCount);
		// After using 4 and adding MaxCount, the saved count reads MaxCount rather than 1 +
		// MaxCount.
		Assert.Equal(ItemCollection.MaxCount, (int)new ItemCollectionManager().PersistantCollectionMap[StudyItemType.APPLE_GOLDEN].ItemCount);
	}

	[Fact]
	public void AGemNearTheHeroIsDrawnInAndCounted()
	{
		Start();
		try
		{
			var gem = new GameObject("Jewel").AddComponent<Jewel>();
			gem.m_JewelValue = 3;
			// Placed 8 units ahead of the hero on its path and half a unit up.
			gem.transform.position = RoleControl.m_pIns.transform.position + new Vector3(0, 0.5f, 8f);
			int before = RoleRunLogic.m_pIns.CurStatisticsInfo.Gem;
			// Polls up to five seconds; Unity's overloaded == makes a destroyed component compare
			// equal to null.
			for (int i = 0; i < 100 && gem != null; i++) Program.Wait(0.05f);
			Assert.True(gem == null);
			Assert.Equal(before + 3, (int)RoleRunLogic.m_pIns.CurStatisticsInfo.Gem);
		}
		finally { Program.Stop(); }
	}

	[Fact]
	public void AThrownWeaponReturnsToItsPoolAfterTwoSecondsAndIsThrownAgain()
	{
		Start();
		try
		{
			Hero hero = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<Hero>();
			Weapon first = hero.CreateWeapon();
			// The weapon type index is (heroType - 1) × 4 + suitIndex - 1; for example, hero 1 in
			// suit 1 gives 0.
			Assert.Equal((WeaponType)((hero.HeroType - 1) * 4 + Singleton<SuitManager>.Instance.NowDressSuit(hero.HeroType).GetSuitIndex() - 1), first.WeaponType);
			// After 2.2 s, past the weapon's two-second life, it is deactivated and then handed
			// back by the next CreateWeapon.
			Program.Wait(2.2f);
			Assert.False(first.gameObject.activeSelf);
			Assert.Same(first, hero.CreateWeapon());
		}
		finally { Program.Stop(); }
	}
}
