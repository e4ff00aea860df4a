/*
 * Checks of PKLogic's tournament flow inside MoneyTests.InGame: turn progress through PKGameSet,
 * rivals' scores, and prize lists with owned items swapped for gems. PKGameSet takes the turn by
 * ref and writes back the turn it set up. Each turn's item is saved under PKHistoryItem plus the
 * turn number.
 */
using System;
using System.Collections.Generic;
using GameLogicNew.RoleLogicNew;
using UnityEngine;
using Xunit;

// PK rounds (survey part 2, jobs J34-J35): the tournament's turns and rivals, the rivals' scores, the prizes.
public class PKRoundTests
{
	[Fact]
	public void ATournamentStartsAtTheLastSixteenRetriesALostTurnWithTheSameRivalAndEndsWithTheChampion()
	{
		MoneyTests.InGame(() =>
		{
			PKLogic pk = PKLogic.m_pIns;
			pk.PKProgressInfoObj.CurModelID = 1;
			int turn = 0;
			// The first call on room 1 starts at turn 4 and saves an unfinished item, with last
			// field 0.
			pk.PKGameSet(ref turn, HeroType.TuTu, 1, 1);
			Assert.Equal(4, turn);
			PKHistoryItem first = pk.PKHistoryInfo.HistoryMap[4];
			Assert.Equal(first.ToString(), LocalInfoLogic.m_pIns.GetString("PKHistoryItem4", ""));
			Assert.EndsWith(";0;", first.ToString());

			// Without FinishPK, a second call replays turn 4 with the same rival.
			pk.PKGameSet(ref turn, HeroType.TuTu, 1, 1);
			Assert.Equal(4, turn);
			Assert.Equal(first.NPCType, pk.PKHistoryInfo.HistoryMap[4].NPCType);

			var rivals = new List<PKNPCType>();
			for (int expected = 4; expected >= 1; expected--)
			{
				pk.PKGameSet(ref turn, HeroType.TuTu, 1, 1);
				Assert.Equal(expected, turn);
				rivals.Add(pk.PKHistoryInfo.HistoryMap[turn].NPCType);
				// FinishPK(true) marks the current turn won, so the next PKGameSet moves one turn
				// down. The four rivals must all differ.
				pk.PKHistoryInfo.FinishPK(true);
			}
			Assert.Equal(4, new HashSet<PKNPCType>(rivals).Count);
			// After the final is won, PKGameSet shows the champion panel instead of another turn.
			pk.PKGameSet(ref turn, HeroType.TuTu, 1, 1);
			Assert.Equal(PANEL_NAME.PKCHAMPIONPANEL, UILogic.m_pIns.CurPanelName);
		});
	}

	[Fact]
	public void ARivalsSkillBonusCountsForThatRivalOnly()
	{
		MoneyTests.InGame(() =>
		{
			PKLogic pk = PKLogic.m_pIns;
			PKCurNPC dad = new PKCurNPC(PKNPCType.Role2, new GameObject("Dad"), 1), mum = new PKCurNPC(PKNPCType.Role3, new GameObject("Mum"), 1);
			pk.CurNPCMap[PKNPCType.Role2] = dad;
			pk.CurNPCMap[PKNPCType.Role3] = mum;
			dad.CurStatisticsInfo.Length = 300;
			mum.CurStatisticsInfo.Length = 300;
			mum.CurStatisticsInfo.MonsterKill = 1;
			// Dad gets 300 length plus the 40 bonus, which is 340. Mum gets 300 plus one kill,
			// which is 350, so here a kill adds 50 and dad's bonus does not reach her.
			pk.UpdateScore(PKNPCType.Role2, 40);
			pk.UpdateScore(PKNPCType.Role3);
			Assert.Equal(340, dad.CurStatisticsInfo.Score);
			Assert.Equal(350, mum.CurStatisticsInfo.Score);
		});
	}

	[Fact]
	public void PrizesFollowTheTurnAndTheResultAndWhatThePlayerOwnsAlreadyTurnsIntoGems()
	{
		MoneyTests.InGame(() =>
		{
			PKLogic pk = PKLogic.m_pIns;
			Assert.True(Singleton<PKActivityManager>.Instance.IsActive());
			// With the activity running, winning turn 1 in room 1 gives 600 coins and 4 Cu, and
			// losing gives 150 coins. Each list ends with an empty entry.
			Assert.Equal(new[] { "Coin:600", "Cu:4", "" }, pk.GetAward(1, 3, true));
			Assert.Equal(new[] { "Coin:150", "" }, pk.GetAward(1, 3, false));

			string[] gift = { "FatherChip:3", "BHFatherCloth_B:1", "Coin:10", "" };
			Assert.Equal(new[] { "FatherChip:3", "BHFatherCloth_B:1", "Coin:10", "" }, pk.CorrectAward(gift));
			// Once the father hero and that suit are owned, the chip and cloth entries become one
			// 65-gem entry, and the coin entry stays.
			GameRunningData.m_pIns.LoadedHeroInfoMap[HeroType.TTFather].RoleRunningInfoObj.ChangeState(HERO_STATE.ACTIVE);
			Singleton<SuitManager>.Instance.UnlockOneSuit(HeroType.TTFather, Singleton<SuitManager>.Instance.GetClothIndexType(ChipType.BHFatherCloth_B), false);
			Assert.Equal(new[] { "Gem:65", "Coin:10", "" }, pk.CorrectAward(gift));

			int gems = GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue;
			// AcceptAwards credits the corrected list, so the 65 gems reach the balance.
			pk.AcceptAwards(pk.CorrectAward(gift));
			Assert.Equal(gems + 65, (int)GameRunningData.m_pIns.CurrencyInfoMap[CURRENCY_TYPE.GEM].CurrencyValue);
		});
	}
}
