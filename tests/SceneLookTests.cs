/*
 * Switches the sky controller between road shapes and reads back the fog settings and the star
 * object it leaves behind: a snow road brings night fog with stars, and a wall road turns the
 * stars off.
 */
using UnityEngine;
using Xunit;
using static P3Play;

// The sky, fog, light and clouds that each kind of road brings.
public class SceneLookTests
{
	[Fact]
	public void ASnowRoadBringsTheNightSkyWithStarsAndAWallRoadTakesThemAway()
	{
		Start();
		try
		{
			ConditionController sky = ConditionController.m_pIns;
			sky.OnSceneTypeChange(RoadShapeType.ROAD_SNOW);
			Assert.Equal(30f, RenderSettings.fogStartDistance);
			Assert.Equal(120f, RenderSettings.fogEndDistance);
			Assert.Equal(new Color(60 / 255f, 70 / 255f, 120 / 255f), RenderSettings.fogColor);
			Assert.True(sky.StarAll.activeSelf);

			sky.OnSceneTypeChange(RoadShapeType.ROAD_WALL);
			Assert.False(sky.StarAll.activeSelf);
			// The sky table has two rows for the wall road, so either row's fog end may be chosen.
			Assert.True(RenderSettings.fogEndDistance == 160f || RenderSettings.fogEndDistance == 180f);
			Assert.True(Errors.Count == 0, string.Join("\n", Errors));
		}
		finally { Program.Stop(); }
	}
}
