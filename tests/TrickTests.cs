/*
 * Runs against one game, booted for the whole class by the RoleSelectTests.Booted fixture. The
 * first test checks that road pieces load from RoadConfigTools' paths and that PrefabInterface
 * returns the same object when asked again. The second sends OnTriggerEnter to the hero with trick
 * colliders, then checks how the bounce locks the run speed and restores it, and how the mud
 * prompt shows and resets.
 */
using System;
using UnityEngine;
using Xunit;

// Road pieces and tricks: prefab lookup by path (PrefabInterface, RoadConfigTools), a bounce trick taken by the hero
// (RoleControl's trigger, BounceTrickLogic) and the mud trick's wiping prompt (MudTrpLogic). Swiping the mud off needs touches, which the player does not give.
public class TrickTests : IClassFixture<RoleSelectTests.Booted>
{
	/// <summary>
	/// xUnit builds one instance per test, so exceptions left in the shared game by an earlier test
	/// are forgotten here.
	/// </summary>
	public TrickTests(RoleSelectTests.Booted _game) { HomeTests.ForgetExceptions(); }

	[Fact]
	public void RoadPiecesAreLoadedByTheirConfiguredPathOnceAndKeptForTheNextRoad()
	{
		RoadConfigTools paths = TestSupport.NextStart<RoadConfigTools>();
		Assert.Equal("Prefabs/Obstacle/Coco", paths.ObstacleConfig[ObstacleType.Coco_32]);
		Assert.Equal("Prefabs/BendRoad/Bend2", paths.BendConfig[BEND_TYPE.TYPE2]);

		PrefabInterface prefabs = PrefabInterface.m_pIns;
		GameObject coco = prefabs.getRoadObstacle(ObstacleType.Coco_32);
		Assert.Equal("Coco", coco.name);
		// A second request returns the same object, so each piece is loaded once and kept.
		Assert.Same(coco, prefabs.getRoadObstacle(ObstacleType.Coco_32));
		Assert.Contains(coco.tag, Singleton<GameRunningInfo>.Instance.ObstacleTagLst);
		Assert.Equal("Bend2", prefabs.GetBendRoadSecPrefab(BEND_TYPE.TYPE2).name);
		SectionType section = (SectionType)Enum.GetValues(typeof(SectionType)).GetValue(1);
		// Uses the second SectionType value; its scene object is named by the enum's number, an
		// underscore and its name.
		Assert.Equal((int)section + "_" + section, prefabs.getSceneObject(section).name);
		Assert.Same(prefabs.BounceTrickPrefab, prefabs.BounceTrickPrefab);
		HomeTests.NoException();
	}

	[Fact]
	public void ABounceTrickLocksTheRunSpeedToItsOwnAndGivesItBackAfterEvenWhenASecondOneCameFirst()
	{
		RoleControl hero = RoleControl.m_pIns;
		// 10 is the speed that StopBounce must hand back.
		hero.m_runSpeed = 10f;
		int bounces = GameRunningData.m_pIns.CurAchieveStatis.TriggerBounce;
		BounceTrick first = NewBounce(BounceType.Bounce3), second = NewBounce(BounceType.Bounce1);

		// SendMessage calls the hero's trigger handler with the trick's collider, as a physics hit
		// would.
		hero.gameObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		Assert.True(BounceTrickLogic.m_pIns.BInBounceState);
		Assert.Equal(first.ZSpeed, hero.m_runSpeed);
		Assert.True(first.IsTrigger);
		Assert.Equal(bounces + 1, GameRunningData.m_pIns.CurAchieveStatis.TriggerBounce);

		// A used trick does not bounce twice; another one during the bounce starts from the speed before both.
		hero.gameObject.SendMessage("OnTriggerEnter", first.GetComponent<Collider>());
		Assert.Equal(bounces + 1, GameRunningData.m_pIns.CurAchieveStatis.TriggerBounce);
		hero.gameObject.SendMessage("OnTriggerEnter", second.GetComponent<Collider>());
		Assert.Equal(second.ZSpeed, hero.m_runSpeed);
		BounceTrickLogic.m_pIns.StopBounce();
		// The speed returns to 10, the value before the first bounce, and not to the first trick's
		// ZSpeed.
		Assert.Equal(10f, hero.m_runSpeed);
		Assert.False(BounceTrickLogic.m_pIns.BInBounceState);

		// A de-bounce pad bounces the hero too, and plays its own animation.
		BounceTrick pad = (BounceTrick)UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.DeBounceTrickPrefab);
		hero.gameObject.SendMessage("OnTriggerEnter", pad.GetComponent<Collider>());
		Assert.True(BounceTrickLogic.m_pIns.BInBounceState);
		BounceTrickLogic.m_pIns.StopBounce();
		HomeTests.NoException();

		MudTrp mud = (MudTrp)UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.MudTrickPrefab);
		// Init gives the mud its MudTrp2 settings before the hit.
		mud.Init(TrickConfig.Instance.MudTrickInfoMap[MudTrpType.MudTrp2]);
		hero.gameObject.SendMessage("OnTriggerEnter", mud.GetComponent<Collider>());
		Assert.True(MudTrpLogic.m_pIns.StartEraseMud);
		Assert.True(MudTrpLogic.m_pIns.MudText[0].activeSelf);
		Assert.True(MudTrpLogic.m_pIns.FingerAnim.activeSelf);
		MudTrpLogic.m_pIns.ResetMud();
		Assert.False(MudTrpLogic.m_pIns.MudText[0].activeSelf);
		HomeTests.NoException();
	}

	static BounceTrick NewBounce(BounceType _type)
	{
		// Copies the configured speed, height and factor for the type onto a new instance of the
		// bounce prefab.
		BounceTrick trick = (BounceTrick)UnityEngine.Object.Instantiate(PrefabInterface.m_pIns.BounceTrickPrefab);
		BounceInfo info = TrickConfig.Instance.BounceTrickInfoMap[_type];
		trick.ZSpeed = info.ZSpeed;
		trick.YHeight = info.YHeight;
		trick.SpeedFactor = info.SpeedFactor;
		return trick;
	}
}
