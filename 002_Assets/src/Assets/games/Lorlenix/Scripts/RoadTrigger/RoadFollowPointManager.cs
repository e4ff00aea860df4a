/*
 * Tracks the active RoadFollowPoint and every point that has started a curve. Regist skips
 * duplicates, and Reset clears the active point, then resets and removes each registered point.
 */
using System.Collections.Generic;

public class RoadFollowPointManager {
	public RoadFollowPoint CurFollowPoint4Role;
	private IList<RoadFollowPoint> followPointLst;

	private RoadFollowPointManager() {
		followPointLst = new List<RoadFollowPoint>();
	}

	public void Regist(RoadFollowPoint _roadFollowPoint) {
		if(!followPointLst.Contains(_roadFollowPoint)) {
			followPointLst.Add(_roadFollowPoint);
		}
	}

	public void Reset() {
		CurFollowPoint4Role = null;
		for(int i = followPointLst.Count - 1; i >= 0; i--) {
			followPointLst[i].Reset();
			followPointLst.RemoveAt(i);
		}
	}
}
