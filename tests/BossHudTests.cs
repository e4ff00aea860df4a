using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static P3Play;

// The chasing boss's head-up display, its fight in an endless run and the chest monster it sends, and the chest monsters' table.
public class BossHudTests
{
	[Fact]
	public void TheBossHudCountsTheMetresThenShowsTheBattleAndTheBossNameAndClampsTheHpBar()
	{
		Start();
		try
		{
			BossViewLogic hud = BossViewLogic.m_pIns;
			hud.OnDistanceChange(60f);
			Assert.Equal("60", hud.DistanceTxt.text);
			Assert.False(hud.BeInBattleObj.activeSelf);
			// At distance 0 the metre text empties and the battle marker shows.
			hud.OnDistanceChange(0f);
			Assert.Equal("", hud.DistanceTxt.text);
			Assert.True(hud.BeInBattleObj.activeSelf);
			// The 0.6 s wait lets the boss name and tip reach full alpha.
			Program.Wait(0.6f);
			Assert.Equal(1f, hud.BossNameLst[BossLogicManager.m_pIns.Index].alpha);
			Assert.Equal(1f, hud.BossShowTip.alpha);

			hud.ShowHP(0.5f, 4f);
			Assert.True(hud.HPSprite.transform.parent.gameObject.activeSelf);
			Assert.Equal(2.5f, hud.HPSprite.transform.parent.localScale.x);
			hud.ShowHP(0f, 1f);
			// HP 0 hides only the bar; the HUD itself stays active.
			Assert.False(hud.HPSprite.transform.parent.gameObject.activeSelf);
			Assert.True(hud.gameObject.activeSelf);
			ChestMonsterViewLogic.m_pIns.HideHP();
			// Hiding the chest monster's HP leaves its view active.
			Assert.True(ChestMonsterViewLogic.m_pIns.gameObject.activeSelf);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}

	// The hero's weapon hitting the boss or the chest monster: the collision the engine would send.
	static void Hit(Collider _target)
	{
		RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
		// Builds the Collision the engine would pass and sends it to the weapon directly. Step
		// then lets its effects apply.
		Object.FindObjectOfType<Weapon>().SendMessage("OnCollisionEnter", new Collision { collider = _target });
		Engine.Step();
	}

	[Fact]
	public void TheEndlessBossHitDropsItsRewardThrowsBombsAndAtItsDeathSendsTheChestMonster()
	{
		RunTests.InEndlessRun(() =>
		{
			RunTests.WaitForTheStart();
			// The boss catches up (its own steps once the run has covered its distance); the camera shows it, then the run goes on.
			BossLogic boss = BossLogicManager.m_pIns.CurBossLogic;
			boss.StartAppear();
			boss.Appear();
			// Waits up to 5 s for the camera pause to end.
			Assert.True(Engine.RunUntil(() => !GameUIController.m_pIns.m_PauseGame, 5f));
			boss.RealAppear();

			float hp = boss.CurHP;
			Hit(DeathControl.m_pIns.GetComponent<Collider>());
			Assert.Equal("-" + (hp - boss.CurHP), BossViewLogic.m_pIns.HPTipTxt.text); // one hit counts once: the HP taken is the damage shown
			Assert.Contains(BossLogicManager.m_pIns.RewardPrefabLst, _reward => GameObject.Find(_reward.name + "(Clone)") != null);
			BossAttackInfoManager.m_pIns.innerCallAttack(0.3f);
			Engine.Run(0.6f);
			Assert.NotNull(Object.FindObjectOfType<BossWeapon>());
			// The hero's weapon takes HP off a bomb (0 HP in endless runs: it explodes); a bomb reaching the hero hurts him.
			CanBeAttacked bomb = Object.FindObjectOfType<CanBeAttacked>();
			Hit(bomb.GetComponent<Collider>());
			// The bomb is destroyed but still referenced. Unity's overloaded == makes it compare
			// equal to null while HPValue can still be read.
			Assert.True(bomb.HPValue < 0 && bomb == null);
			BossAttackInfoManager.m_pIns.innerCallAttack(0.3f);
			Engine.Run(0.6f);
			int heroHP = RoleRunLogic.m_pIns.CurStatisticsInfo.HP;
			// The first bomb is gone, so this finds the one thrown by the second attack.
			RoleControl.m_pIns.SendMessage("OnControllerColliderHit", new ControllerColliderHit { collider = Object.FindObjectOfType<CanBeAttacked>().GetComponent<Collider>() });
			Assert.Equal(heroHP - 1, RoleRunLogic.m_pIns.CurStatisticsInfo.HP);

			// Damage of twice the full HP makes sure one call kills the boss.
			boss.BeAttack((int)boss.AllHP * 2);
			Assert.Equal(BossLogic.BossStatus.Dead, boss.BStatus);
			ChestMonsterLogic chest = ChestMonsterLogicManager.m_pIns.CurChestMonsterLogic;
			chest.DriveStartAppear(400f);
			Engine.Step();
			Assert.Equal(ChestMonsterState.ConstantRate, chest.CurState);
			Assert.True(ChestMonsterViewLogic.m_pIns.HPSprite.transform.parent.gameObject.activeSelf);
			// The limit of 20 hits keeps the loop from running forever if the monster never dies.
			for (int i = 0; i < 20 && chest.CurState != ChestMonsterState.Dead; i++) Hit(ChestMonsterLogicManager.m_pIns.GetComponent<Collider>());
			Assert.Equal(ChestMonsterState.Dead, chest.CurState);
			Assert.False(ChestMonsterViewLogic.m_pIns.HPSprite.transform.parent.gameObject.activeSelf);
		});
	}

	[Fact]
	public void ChestMonsterRowsGiveTheirTargetsRangesRunAwayCoinsAndDeathPrize()
	{
		ChestMonsterInfo fruit = new ChestMonsterConfig().ChestMonsterInfoMap[2];
		Assert.Equal(30, fruit.HP);
		Assert.Equal(new[] { StudyItemType.APPLE_RED, StudyItemType.BANARA }, fruit.DestCollectType);
		Assert.Equal(new KeyValuePair<int, int>(150, 400), fruit.RangeDis2Show);
		Assert.Equal(6, fruit.DropCoinsNumWhenStartRun);
		Assert.Equal(10, fruit.EachCoinValue);
		Assert.Equal(new[] { 3f }, fruit.RazzTimeLst);
		Assert.Equal(new KeyValuePair<StudyItemType, int>(StudyItemType.Coin, 100), fruit.DeadDropReward);
	}
}
