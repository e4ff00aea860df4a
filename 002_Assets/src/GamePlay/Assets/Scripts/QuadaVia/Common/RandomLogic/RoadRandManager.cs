/*
 * Picks a difficulty level for a road from how many roads have been passed, using a fixed table
 * built on first access.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadRandManager : IRandRoad {
	/// <summary>
	/// RoadNum is the road count from which an entry applies; RateMap lists percentage thresholds
	/// in ascending order, each with the level chosen when its own roll falls at or below it.
	/// </summary>
	struct RoadRandInfo {
		public int RoadNum;
		public IList<KeyValuePair<int,RoadHardLevel>> RateMap;
		public RoadRandInfo Init(int _roadNum,IList<KeyValuePair<int,RoadHardLevel>> _map) {
			RoadNum = _roadNum;
			RateMap = _map;
			return this;
		}
	}
	
	private IList<RoadRandInfo> _lst;
	public RoadRandManager() {
	}

	private IList<RoadRandInfo> lst {
		get {
			if (_lst == null) {
				_lst = new List<RoadRandInfo> () {
					new RoadRandInfo().Init(9,new List<KeyValuePair<int, RoadHardLevel>>() {
						new KeyValuePair<int, RoadHardLevel> (100, RoadHardLevel.ROAD_NORMAL)
					}),
					new RoadRandInfo().Init(18,new List<KeyValuePair<int, RoadHardLevel>>() {
						new KeyValuePair<int, RoadHardLevel>(50,RoadHardLevel.ROAD_NORMAL),
						new KeyValuePair<int, RoadHardLevel> (100, RoadHardLevel.ROAD_HARD)
					}),
					new RoadRandInfo().Init(36,new List<KeyValuePair<int, RoadHardLevel>>() {
						new KeyValuePair<int, RoadHardLevel> (100, RoadHardLevel.ROAD_HARD)
					}),
					new RoadRandInfo().Init(48,new List<KeyValuePair<int, RoadHardLevel>>() {
						new KeyValuePair<int,RoadHardLevel>(50,RoadHardLevel.ROAD_HARD),
						new KeyValuePair<int, RoadHardLevel> (100, RoadHardLevel.ROAD_VERYHARD)
					}),
					new RoadRandInfo().Init(72,new List<KeyValuePair<int, RoadHardLevel>>() {
						new KeyValuePair<int, RoadHardLevel> (100, RoadHardLevel.ROAD_VERYHARD)
					}),
				};
			}
			return _lst;
		}
	}
	
	/// <summary>
	/// Uses the last table entry whose RoadNum is at most _roadNum, then tries its pairs in order
	/// with a fresh roll of 0 to 99 each. Example: road 20 uses the 18 entry and gets NORMAL on
	/// rolls 0–50 (51 in 100), otherwise HARD; roads below 9 match no entry and get SIMPLE.
	/// </summary>
	public RoadHardLevel GetRoadHardLevel(int _roadNum) {
		IList<KeyValuePair<int,RoadHardLevel>> map = null;
		for (int i=0;i<lst.Count;i++) {
			if (_roadNum < lst[i].RoadNum) {
				break;
			}
			map = lst[i].RateMap;
		}
		if (map != null) {
			for (int i=0;i<map.Count;i++) {
				if (Random.Range(0,100) <= map[i].Key) {
					return map[i].Value;
				}
			}
		}
		// Also reached when no pair's roll succeeds.
		return RoadHardLevel.ROAD_SIMPLE;
	}
}
