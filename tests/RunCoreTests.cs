/*
 * Most tests boot the game through P6Play or RunTests, drive time with Engine.Run, Engine.Step or
 * Engine.RunUntil, and read state from the game's singletons. Colliders are handed to
 * OnTriggerEnter with SendMessage, standing in for the physics contacts the engine would send.
 * Tests that boot P6Play check NoErrors inside try and call P6Play.Stop in finally, so the next
 * test starts from a stopped game even when an assert fails. StartEndlessRun and BodyTexture are
 * shared helpers. The road-geometry test builds a RoadInfo directly and boots nothing.
 */
using GameLogicNew.ItemLogic;
using UnityEngine;
using Xunit;

// The run's building blocks: the road catalogue from the road tables, road geometry with gullies, the object pool, roadside
// monsters, and, in an endless run started from home, items, dash and the pause panel.
public class RunCoreTests
{
	[Fact]
	public void TheCatalogueReadsARoadsRowsOnFirstUseAndPicksRoadsByShapeAndHardness()
	{
		TestSupport.FreshGame();
		RoadInfoManager roads = RoadInfoManager.GetSingleton();
		// Init must run before any lookup, since GetRoadInfo and the pickers read the catalogue it
		// sets up.
		roads.Init();

		RoadInfo road = roads.GetRoadInfo((RoadID)201);
		Assert.Equal(4, road.m_SectionNum);
		// The road's length is its section count times SectionLength, so 4 sections give 4 *
		// SectionLength.
		Assert.Equal(4 * SectionTools.SectionLength, road.m_Length);
		Assert.Equal(2, road.m_CoinList.Count);
		Assert.Equal(2, road.ObstacleInfoLst.Count);
		Assert.Equal(new Vector3(2, 0, 40), road.ObstacleInfoLst[1].Pos);
		Assert.Equal(2, road.RoadOrnamentalInfoList.Count);
		// a bend row with "-1" keeps the default settings
		BendRoadSection bend = Assert.Single(road.BendRoadSectionList);
		Assert.Equal(2f, bend.CriticalValue);
		Assert.Equal(FOLLOW_TYPE.CONTROL, bend.CurFollowType);
		// A second lookup returns the same RoadInfo object, so the rows are read only once.
		Assert.Same(road, roads.GetRoadInfo((RoadID)201));
		// Checking the coin count again after the second lookup shows its rows were not appended a
		// second time.
		Assert.Equal(2, road.m_CoinList.Count);

		Assert.Equal((RoadID)201, roads.GetRandomRoad(RoadType.ROAD_LEFT, 1, RoadShapeType.ROAD_WALL, RoadHardLevel.ROAD_NORMAL).m_ID);
		// plane roads (ids from 3000) come only from the plane picker
		Assert.Null(roads.GetRandomRoad(RoadType.ROAD_LEFT, 1, RoadShapeType.ROAD_PLANE, RoadHardLevel.ROAD_SIMPLE));
		Assert.Equal((RoadID)3001, roads.GetRandomRoad4Plane(RoadType.ROAD_LEFT, 1, RoadHardLevel.ROAD_SIMPLE).m_ID);
	}

	[Fact]
	public void TheFirstRoadOfARunHoldsEachKindOfObjectItsRowsListAndItsSceneTriggerSetsTheLook()
	{
		try
		{
			// StartEndlessRun returns only once the run is going, so SceneBuilder's current road
			// already exists.
			StartEndlessRun();
			// 第一条雪地路块：金币、障碍、路边怪、学习物品、道具（四叶草）、四种机关、场景触发、装饰、多层路段、弯路
			GameObject road = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj;
			foreach (System.Type kind in new[] { typeof(Coin), typeof(RoadMonsterTypeBase), typeof(StudyItem), typeof(Item_Trigger), typeof(AccelerateTrick), typeof(BounceTrick), typeof(MudTrp), typeof(DecelerateTrick), typeof(RoadOrnamentalBase) })
				Assert.True(road.GetComponentInChildren(kind) != null, kind.Name);
			Assert.Equal((int)SceneItemType.Lottery, road.GetComponentInChildren<Item_Trigger>().ItemType);
			// The names of all descendant transforms are joined into one string, so parts without
			// a component to search for can be found by name.
			string parts = string.Join(" ", System.Array.ConvertAll(road.GetComponentsInChildren<Transform>(), _t => _t.name));
			foreach (string part in new[] { "Snowball_big(Clone)", "TRIGGER_ENTER_SNOW(Clone)", "407_SNOW_LEFT(Clone)", "Bend2(Clone)" })
				Assert.Contains(part, parts);

			// 主角跑进场景触发块：换成雪地的样子
			Assert.NotEqual(SceneType.Normal, ConditionController.m_pIns.CurSceneType);
			RoleControl.m_pIns.SendMessage("OnTriggerEnter", road.transform.Find("TRIGGER_ENTER_SNOW(Clone)/Trigger").GetComponent<Collider>());
			Assert.Equal(SceneType.Normal, ConditionController.m_pIns.CurSceneType);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void AGullyBeforeASectionLengthensTheRoadAndBelongsToThatSection()
	{
		RoadInfo road = new RoadInfo(new RoadIndexData { Id = 1, ComplexSectionType = "1,2;-100,6;1,1" });
		road.CalRoadLength();
		Assert.Equal(3, road.m_SectionNum);
		Assert.Equal(51f, road.m_Length);
		// The gully is keyed by section index 2, the section that follows it.
		Assert.Equal(RoadGullyType.RoadGully_0, road.m_GullyInfoMap[2].Key);
		// The last section starts at z 30, so z 29 falls in section 1 and z 33 in section 2.
		Assert.Equal(30f, road.m_LastSectionPos);
		Assert.Equal(1, road.CalPosInSectionIndex(new Vector3(0, 0, 29)));
		Assert.Equal(2, road.CalPosInSectionIndex(new Vector3(0, 0, 33)));
		// With three sections, 2 is the last index, and a position past the road's 51 m end still
		// maps to it.
		Assert.Equal(2, road.CalPosInSectionIndex(new Vector3(0, 0, 99)));
	}

	[Fact]
	public void ThePoolLendsItsOwnCopiesAgainAndDestroysStrangers()
	{
		TestSupport.FreshGame();
		PoolManager pool = PoolManager.Instance;
		GameObject a = pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT");
		GameObject b = pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT");
		// With nothing returned yet, each borrow makes a new copy.
		Assert.NotSame(a, b);
		Assert.Equal("EFFECT_HIT(Clone)", a.name);
		pool.ReturnResource("Prefabs/Fx/FxOld/EFFECT_HIT", a);
		// Returning a copy deactivates it instead of destroying it.
		Assert.False(a.activeSelf);
		// The returned copy is lent again first and reactivated.
		Assert.Same(a, pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT"));
		Assert.True(a.activeSelf);
		// nothing more to lend and no new copies wanted
		Assert.Null(pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT", false));

		GameObject stranger = new GameObject("Stranger");
		// An object returned under a path the pool did not lend from is destroyed rather than
		// kept.
		pool.ReturnResource("Prefabs/Nowhere", stranger);
		// Unity's Destroy takes effect at the end of the frame, so one step is needed before the
		// destroyed object compares equal to null.
		Engine.Step();
		Assert.True(stranger == null);
	}

	[Fact]
	public void ARoadsideHenHitByThePlayerCountsOnceAndTakesOff()
	{
		try
		{
			P6Play.Boot();
			Singleton<GameModeControl>.Instance.CurGameMode = GAME_MODE.ENDLESS_MODE;
			GameObject hen = Object.Instantiate(PrefabInterface.m_pIns.m_RoadSideMonsterLst[(int)RoadSideMonsterType.HEN]);
			RoadMonsterTypeBase monster = hen.GetComponent<RoadMonsterTypeBase>();
			monster.Init(MonsterAIType.STAND);
			// Init registers the hen in DeathControl's obstacle list.
			Assert.Contains(hen, DeathControl.m_pIns.ObstacleLst);

			Collider player = RoleControl.m_pIns.GetComponent<Collider>();
			hen.SendMessage("OnTriggerEnter", player);
			// The second trigger from the same player must not count a second kill.
			hen.SendMessage("OnTriggerEnter", player);
			Assert.Equal(1, RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
			Assert.True(monster.isFlayAway);
			Assert.True(hen.GetComponent<Animation>().IsPlaying("Fly"));
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void TheHerosThrownWeaponReachingARoadsideMonsterKillsIt()
	{
		RunTests.InEndlessRun(() =>
		{
			RunTests.WaitForTheStart();
			Engine.Step(); // the run's first frame restarts the run animation, which drops a touch begun in it
			GameObject hen = Object.Instantiate(PrefabInterface.m_pIns.m_RoadSideMonsterLst[(int)RoadSideMonsterType.HEN]);
			hen.GetComponent<RoadMonsterTypeBase>().Init(MonsterAIType.STAND);
			// The count is read before the kill so the rise by exactly one can be checked.
			int monsters = Singleton<MultipleSystem>.Instance.CurMonsterCount;
			Program.Command("touch", System.Console.Out);
			// The weapon is fetched before the throw, since afterwards it is no longer under
			// WeaponRoot.
			Weapon weapon = RoleControl.m_pIns.CurHero.WeaponRoot.GetComponentInChildren<Weapon>();
			Engine.Run(0.3f); // the attack clip's event throws it
			Assert.Null(weapon.transform.parent);
			Assert.Null(RoleControl.m_pIns.CurHero.WeaponRoot.GetComponentInChildren<Weapon>());
			// No physics: the monster's trigger gets the thrown weapon's collider, as the collision would give it.
			hen.SendMessage("OnTriggerEnter", weapon.GetComponent<Collider>());
			Assert.Equal(1, RoleRunLogic.m_pIns.CurStatisticsInfo.MonsterKill);
			Assert.Equal(monsters + 1, Singleton<MultipleSystem>.Instance.CurMonsterCount);
			Assert.True(hen.GetComponent<RoadMonsterTypeBase>().isFlayAway);
			Assert.True(hen.GetComponent<Animation>().IsPlaying("Fly"));
		});
	}

	[Fact]
	public void AHitSwapsTheHerosTextureForEightTenthsOfASecondButNotDuringADash()
	{
		try
		{
			P6Play.Boot();
			// The suit texture is captured before the hit so the restore can be compared by
			// reference.
			Texture suit = BodyTexture;
			RoleTexture texture = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<RoleTexture>();
			SwitchRoleTextureLogic.m_pIns.SwitchTexture();
			Assert.Same(texture.Texture2Change, BodyTexture);
			Engine.Run(0.6f);
			// At 0.6 s the hit texture is still shown; at 0.9 s the suit is back, which brackets
			// the eight tenths of a second.
			Assert.Same(texture.Texture2Change, BodyTexture);
			Engine.Run(0.3f);
			Assert.Same(suit, BodyTexture);

			// Setting the dash flag directly is enough to make SwitchTexture leave the suit in
			// place.
			RoleControl.m_pIns.m_bDash = true;
			SwitchRoleTextureLogic.m_pIns.SwitchTexture();
			Assert.Same(suit, BodyTexture);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}

	// A returning player starts an endless run from home; returns once the camera has handed over and the run is going.
	static void StartEndlessRun()
	{
		P6Play.Boot();
		P6Play.Home();
		P6Play.Tap("UI Root/InitPanel/Invoke_EnterEndlessMode");
		P6Play.Tap("UI Root/CharacterPanel/Invoke_StartGame");
		if (UILogic.m_pIns.CurPanelName == PANEL_NAME.CHARACTER_PANEL) P6Play.Tap("UI Root/CharacterPanel/Invoke_StartGame"); // past the locked-hero offer
		P6Play.Tap("UI Root/ItemBeginPanel/Invoke_StartGame");
		// Both conditions are needed: the run is unpaused and the camera reports the true start;
		// up to 10 s is allowed.
		Assert.True(Engine.RunUntil(() => !GameUIController.m_pIns.m_PauseGame && CameraFocus.GameStartTruly, 10f));
	}

	/// <summary>
	/// Reads the main texture of the first skinned mesh renderer's material on the current model.
	/// </summary>
	static Texture BodyTexture { get { return RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponentInChildren<SkinnedMeshRenderer>().material.mainTexture; } }

	[Fact]
	public void PickedUpItemsLastTheirTableTimeAndTheInRunDashButtonSpendsOne()
	{
		try
		{
			StartEndlessRun();
			Texture suit = BodyTexture;
			RoleRunLogic.m_pIns.AddItem(ItemType.ICPShield);
			RoleRunLogic.m_pIns.AddItem(ItemType.ICPMagnet);
			RoleRunLogic.m_pIns.AddItem(ItemType.ICPCoin);
			// The coin item alone adds 50 gold to the run's statistics.
			Assert.Equal(50, RoleRunLogic.m_pIns.CurStatisticsInfo.Gold);
			RoleRunLogic.m_pIns.AddItem(ItemType.ICPDash);
			Assert.True(RoleRunLogic.m_pIns.BeInShield);
			Assert.True(RoleRunLogic.m_pIns.BeSorbCoin());

			// dash: 4 s at rising speed in the rage texture, then back to the start speed and the suit
			Engine.Run(1f);
			Assert.True(RoleControl.m_pIns.m_bDash);
			Assert.True(SpeedManager.m_pIns.speed > 1.5f);
			Assert.Equal("RageTex", BodyTexture.name);
			// 1 s plus 3.5 s is 4.5 s, past the dash's 4 s, so the dash has ended and the speed
			// has fallen back.
			Engine.Run(3.5f);
			Assert.False(RoleControl.m_pIns.m_bDash);
			Assert.True(SpeedManager.m_pIns.speed < 1.1f);
			Assert.Same(suit, BodyTexture);

			// the in-run dash button spends one of the two owned
			ItemClassManager.m_pIns.GetItem(ItemType.IPDash, 2);
			SpeedManager.m_pIns.speed = 1.8f; // as after a long run
			P6Play.Tap("UI Root/MainPanel/Invoke_UseIPDash");
			Assert.True(RoleControl.m_pIns.m_bDash);
			Assert.Equal(1, ItemClassManager.m_pIns.GetItemSurplusNumber(ItemType.IPDash));
			Assert.Contains("MainSurplusNumber1: 1", P6Play.Screen());

			// magnet: 6 s
			Engine.Run(2f);
			// The magnet came at the start: 1 + 3.5 + 2 = 6.5 s, past its 6 s, so coins are no
			// longer drawn in.
			Assert.False(RoleRunLogic.m_pIns.BeSorbCoin());
			// leaving the run mid-dash (pause, back): the next run starts at the lowest speed, not at the dash's start speed
			Assert.True(RoleControl.m_pIns.m_bDash);
			UILogic.m_pIns.BringLastPanelIn();
			// Back opens the pause panel; its own back button then leaves the run.
			P6Play.Tap("UI Root/PausePanel/Invoke_BringLastPanelIn");
			Assert.Equal(SpeedManager.MIN_SPEED, SpeedManager.m_pIns.speed);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}

	[Fact]
	public void BackDuringARunPausesItAndBackToGameResumesAfterTheCountdown()
	{
		try
		{
			StartEndlessRun();
			float length = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
			UILogic.m_pIns.BringLastPanelIn();
			Assert.Equal(PANEL_NAME.PAUSE_PANEL, UILogic.m_pIns.CurPanelName);
			Assert.True(GameUIController.m_pIns.m_PauseGame);
			// The first half-second lets the pause settle before the length is sampled and
			// compared half a second later.
			Engine.Run(0.5f);
			float paused = RoleRunLogic.m_pIns.CurStatisticsInfo.Length;
			Engine.Run(0.5f);
			Assert.Equal(paused, RoleRunLogic.m_pIns.CurStatisticsInfo.Length);

			P6Play.Tap("UI Root/PausePanel/Invoke_BackToGame");
			Assert.Equal(PANEL_NAME.MAIN_PANEL, UILogic.m_pIns.CurPanelName);
			// Back on the main panel the game stays paused until the countdown ends.
			Assert.True(GameUIController.m_pIns.m_PauseGame);
			Engine.Run(4.5f); // a four-second countdown
			Assert.False(GameUIController.m_pIns.m_PauseGame);
			Assert.True(RoleRunLogic.m_pIns.CurStatisticsInfo.Length > paused);
			P6Play.NoErrors();
		}
		finally
		{
			P6Play.Stop();
		}
	}
}
