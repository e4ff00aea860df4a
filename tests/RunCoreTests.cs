using UnityEngine;
using Xunit;

// The run's building blocks: the road catalogue from the road tables, road geometry with gullies, and the object pool.
public class RunCoreTests
{
	[Fact]
	public void TheCatalogueReadsARoadsRowsOnFirstUseAndPicksRoadsByShapeAndHardness()
	{
		TestSupport.FreshGame();
		RoadInfoManager roads = RoadInfoManager.GetSingleton();
		roads.Init();

		RoadInfo road = roads.GetRoadInfo((RoadID)201);
		Assert.Equal(4, road.m_SectionNum);
		Assert.Equal(4 * SectionTools.SectionLength, road.m_Length);
		Assert.Equal(2, road.m_CoinList.Count);
		Assert.Equal(2, road.ObstacleInfoLst.Count);
		Assert.Equal(new Vector3(2, 0, 40), road.ObstacleInfoLst[1].Pos);
		Assert.Equal(2, road.RoadOrnamentalInfoList.Count);
		// a bend row with "-1" keeps the default settings
		BendRoadSection bend = Assert.Single(road.BendRoadSectionList);
		Assert.Equal(2f, bend.CriticalValue);
		Assert.Equal(FOLLOW_TYPE.CONTROL, bend.CurFollowType);
		Assert.Same(road, roads.GetRoadInfo((RoadID)201));
		Assert.Equal(2, road.m_CoinList.Count);

		Assert.Equal((RoadID)201, roads.GetRandomRoad(RoadType.ROAD_LEFT, 1, RoadShapeType.ROAD_WALL, RoadHardLevel.ROAD_NORMAL).m_ID);
		// plane roads (ids from 3000) come only from the plane picker
		Assert.Null(roads.GetRandomRoad(RoadType.ROAD_LEFT, 1, RoadShapeType.ROAD_PLANE, RoadHardLevel.ROAD_SIMPLE));
		Assert.Equal((RoadID)3001, roads.GetRandomRoad4Plane(RoadType.ROAD_LEFT, 1, RoadHardLevel.ROAD_SIMPLE).m_ID);
	}

	[Fact]
	public void AGullyBeforeASectionLengthensTheRoadAndBelongsToThatSection()
	{
		RoadInfo road = new RoadInfo(new RoadIndexData { Id = 1, ComplexSectionType = "1,2;-100,6;1,1" });
		road.CalRoadLength();
		Assert.Equal(3, road.m_SectionNum);
		Assert.Equal(51f, road.m_Length);
		Assert.Equal(RoadGullyType.RoadGully_0, road.m_GullyInfoMap[2].Key);
		Assert.Equal(30f, road.m_LastSectionPos);
		Assert.Equal(1, road.CalPosInSectionIndex(new Vector3(0, 0, 29)));
		Assert.Equal(2, road.CalPosInSectionIndex(new Vector3(0, 0, 33)));
		Assert.Equal(2, road.CalPosInSectionIndex(new Vector3(0, 0, 99)));
	}

	[Fact]
	public void ThePoolLendsItsOwnCopiesAgainAndDestroysStrangers()
	{
		TestSupport.FreshGame();
		PoolManager pool = PoolManager.Instance;
		GameObject a = pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT");
		GameObject b = pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT");
		Assert.NotSame(a, b);
		Assert.Equal("EFFECT_HIT(Clone)", a.name);
		pool.ReturnResource("Prefabs/Fx/FxOld/EFFECT_HIT", a);
		Assert.False(a.activeSelf);
		Assert.Same(a, pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT"));
		Assert.True(a.activeSelf);
		// nothing more to lend and no new copies wanted
		Assert.Null(pool.BorrowResource("Prefabs/Fx/FxOld/EFFECT_HIT", false));

		GameObject stranger = new GameObject("Stranger");
		pool.ReturnResource("Prefabs/Nowhere", stranger);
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
			Assert.Contains(hen, DeathControl.m_pIns.ObstacleLst);

			Collider player = RoleControl.m_pIns.GetComponent<Collider>();
			hen.SendMessage("OnTriggerEnter", player);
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
}
