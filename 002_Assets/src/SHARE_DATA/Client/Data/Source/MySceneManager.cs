/*
 * Pools scene objects in one stack per tag. RecycleGameObject detaches and hides an object and
 * pushes it onto its tag's stack, and GetGameObj pops the next live one and activates it.
 * GetEmptyObj reuses or creates an object with the empty tag and resets its local transform. The
 * preload methods fill the pools ahead of a road from the prefabs for its obstacles or bend
 * sections.
 */
using System.Collections.Generic;
using UnityEngine;

// 场景物体对象池：按 tag 回收与取用跑道、障碍、金币等物体，另有带 CEmpty 标记的空物体
public class MySceneManager
{
	public static MySceneManager m_pIns = new MySceneManager();

	private readonly Dictionary<string, Stack<GameObject>> poolMap = new Dictionary<string, Stack<GameObject>>();

	// 取一个回收过的同 tag 物体（已激活），没有时返回 null
	public GameObject GetGameObj(string _tag)
	{
		Stack<GameObject> pool;
		if (!poolMap.TryGetValue(_tag, out pool))
			return null;
		// Objects destroyed while pooled compare equal to null in Unity and are dropped here.
		while (pool.Count > 0)
		{
			GameObject obj = pool.Pop();
			if (obj != null)
			{
				obj.SetActive(true);
				return obj;
			}
		}
		return null;
	}

	public GameObject GetEmptyObj()
	{
		GameObject obj = GetGameObj(CommonStr.Instance.Empty);
		if (obj == null)
		{
			obj = new GameObject("Empty");
			obj.tag = CommonStr.Instance.Empty;
		}
		obj.transform.localPosition = Vector3.zero;
		obj.transform.localRotation = Quaternion.identity;
		obj.transform.localScale = Vector3.one;
		return obj;
	}

	// 回收：脱离父物体、隐藏，放回池中
	public void RecycleGameObject(GameObject _obj)
	{
		_obj.transform.parent = null;
		_obj.SetActive(false);
		Stack<GameObject> pool;
		if (!poolMap.TryGetValue(_obj.tag, out pool))
		{
			pool = new Stack<GameObject>();
			poolMap.Add(_obj.tag, pool);
		}
		// The Contains check stops an object recycled twice from being pushed twice.
		if (!pool.Contains(_obj))
			pool.Push(_obj);
	}

	public void PreloadObstacle(RoadInfo _info)
	{
		List<GameObject> prefabs = new List<GameObject>();
		foreach (ObstacleInfo obstacle in _info.ObstacleInfoLst)
			prefabs.Add(PrefabInterface.m_pIns.getRoadObstacle(obstacle.ObstacleType));
		preload(prefabs);
	}

	public void PreloadBendRoad(RoadInfo _info)
	{
		List<GameObject> prefabs = new List<GameObject>();
		foreach (BendRoadSection section in _info.BendRoadSectionList)
			prefabs.Add(PrefabInterface.m_pIns.GetBendRoadSecPrefab(section.BendType));
		preload(prefabs);
	}

	// 让池中每种物体至少有这条跑道要用的数量
	private void preload(List<GameObject> _prefabs)
	{
		Dictionary<string, int> needMap = new Dictionary<string, int>();
		foreach (GameObject prefab in _prefabs)
		{
			if (prefab == null)
				continue;
			int need;
			// need counts how many prefabs with this tag the list has asked for so far, so three
			// prefabs sharing a tag on an empty pool create three instances. A new one is made
			// only while the pool is short of that count.
			needMap.TryGetValue(prefab.tag, out need);
			needMap[prefab.tag] = ++need;
			Stack<GameObject> pool;
			if (!poolMap.TryGetValue(prefab.tag, out pool) || pool.Count < need)
				RecycleGameObject((GameObject)Object.Instantiate(prefab, Vector3.zero, prefab.transform.localRotation));
		}
	}
}
