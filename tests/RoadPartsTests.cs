/*
 * Exercises three run components without a running game: road difficulty chosen from the count of
 * roads laid, the see-through material swap with its restore, and per-frame monster movement. The
 * difficulty test is random, so it samples each count many times; the other two tests start from
 * TestSupport.FreshGame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Parts of the run driven directly: road hardness by the count of roads laid (RoadRandManager), the see-through road swap
// (TextureSwitchController from RoadTextureManager) and the roadside monsters' walks (AILogicManager).
public class RoadPartsTests
{
	[Fact]
	public void RoadsGetHarderInStepsAndTheInBetweenStepsMixTheirTwoLevels()
	{
		RoadRandManager rand = new RoadRandManager();
		var seen = new Dictionary<int, HashSet<RoadHardLevel>>();
		foreach (int roads in new[] { 0, 8, 9, 17, 18, 35, 36, 47, 48, 71, 72, 200 })
		{
			seen[roads] = new HashSet<RoadHardLevel>();
			// 200 draws per count make it near certain that a band mixing two levels shows both,
			// while a pure band shows one.
			for (int i = 0; i < 200; i++) seen[roads].Add(rand.GetRoadHardLevel(roads));
		}
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_SIMPLE }, seen[8]);
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_NORMAL }, seen[9]);
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_NORMAL }, seen[17]);
		// 18 opens the band where NORMAL and HARD mix; by 36 only HARD remains, so each boundary
		// is checked from both sides.
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_NORMAL, RoadHardLevel.ROAD_HARD }, seen[18]);
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_HARD }, seen[36]);
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_HARD, RoadHardLevel.ROAD_VERYHARD }, seen[71]);
		Assert.Equal(new HashSet<RoadHardLevel> { RoadHardLevel.ROAD_VERYHARD }, seen[200]);
	}

	[Fact]
	public void ARoadTurnsSeeThroughWithTheGivenTextureAndGetsItsOwnLookBack()
	{
		TestSupport.FreshGame();
		Texture own = new Texture() { name = "Road" }, glass = new Texture() { name = "Glass" };
		Renderer road = new GameObject("Road").AddComponent<MeshRenderer>();
		road.material = new Material(Shader.Find("Diffuse")) { mainTexture = own, color = Color.red };
		TextureSwitchController swap = RoadTextureManager.Instance.GetOneController();
		// The null entry in the list must be passed over without an exception.
		swap.BackUpAll(new List<Renderer> { road, null }, glass);
		Assert.Same(glass, road.material.mainTexture);
		Assert.Equal("Transparent/Diffuse", road.material.shader.name);
		// Alpha 0.3 replaces red's full alpha; restoring brings back the saved red along with the
		// texture and shader.
		Assert.Equal(0.3f, road.material.color.a);

		swap.RestoreAll(new List<Renderer> { road, null });
		Assert.Same(own, road.material.mainTexture);
		Assert.Equal("Diffuse", road.material.shader.name);
		Assert.Equal(Color.red, road.material.color);
		RoadTextureManager.Instance.Recycle(swap);
		// Recycle puts the controller back in the manager's pool, so the next request hands out
		// that same instance.
		Assert.Same(swap, RoadTextureManager.Instance.GetOneController());
	}

	[Fact]
	public void RoadsideMonstersWalkAheadOrBackAtThreeUnitsASecondAndStandersStay()
	{
		TestSupport.FreshGame();
		Engine.Step();
		var walks = new Dictionary<MonsterAIType, AIBase>();
		foreach (MonsterAIType type in new[] { MonsterAIType.WALK, MonsterAIType.WALKBACK, MonsterAIType.STAND })
		{
			walks[type] = AILogicManager.m_pIns.CreateAIBehaviour(new GameObject(type.ToString()), type);
			Assert.Equal(type, walks[type].AIType);
			Assert.True(walks[type].StartAction);
		}
		// Fifty calls must add up to ±3 on z within three decimals, so each call moves a walker
		// 0.06 in its direction.
		for (int i = 0; i < 50; i++)
		{
			foreach (AIBase ai in walks.Values) ai.DoAction();
		}
		Assert.Equal(3f, walks[MonsterAIType.WALK].Monster.transform.localPosition.z, 3);
		Assert.Equal(-3f, walks[MonsterAIType.WALKBACK].Monster.transform.localPosition.z, 3);
		Assert.Equal(Vector3.zero, walks[MonsterAIType.STAND].Monster.transform.localPosition);
	}
}
