/*
 * Picks a random next terrain type from four fixed road shapes, never returning the current one
 * when it is among them.
 */
using System.Collections.Generic;

// 场景切换：随机选下一种场景地形
public class SceneTools
{
	public static SceneTools m_pIns = new SceneTools();

	private static readonly int[] sceneTypeArr =
	{
		(int)RoadShapeType.ROAD_WALL, (int)RoadShapeType.ROAD_HIGH, (int)RoadShapeType.ROAD_LOW, (int)RoadShapeType.ROAD_SNOW
	};

	// 在墙、高地、低地、雪地中随机选一个与当前不同的
	public int RandNextSceneList(int _curSceneType)
	{
		List<int> lst = new List<int>(sceneTypeArr);
		// Remove drops only the current value; a value outside the four leaves all of them as
		// candidates.
		lst.Remove(_curSceneType);
		return lst[UnityEngine.Random.Range(0, lst.Count)];
	}
}
