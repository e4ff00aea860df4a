/*
 * Holds a road counter that starts at zero and only rises through AddRoadNum.
 */
using UnityEngine;

public class SceneRoadQueue
{
	int m_RoadNum;
	public SceneRoadQueue () {
	}
	public void AddRoadNum()
	{
		m_RoadNum++;
	}
	public int GetRoadNum()
	{
		return m_RoadNum;
	}
}
