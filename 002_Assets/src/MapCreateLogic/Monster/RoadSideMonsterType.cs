/*
 * RoadSideMonsterInfo bundles a roadside monster's type, position, rotation, scale and AI type.
 * RoadSideMonsterManager is a lazily created singleton that lists knocked-away monsters.
 * RoadMonsterTypeBase adds a monster when it is hit and removes it when its flight ends. Pause
 * freezes or resumes their Animation components, and Reset re-enables them and empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public struct RoadSideMonsterInfo
{
	public RoadSideMonsterType RoadSideMonsterType;
	public Vector3 Pos;
	public MonsterAIType AIType;
	public Vector3 Rot;
	public Vector3 Scale;

	public RoadSideMonsterInfo(RoadSideMonsterType _roadSideMonsterTypeType, Vector3 _pos,Vector3 _rot,Vector3 _scale, MonsterAIType _ai)
	{
		RoadSideMonsterType = _roadSideMonsterTypeType;
		Pos = _pos;
		AIType = _ai;
        Rot = _rot;
        Scale = _scale;
	}
}


public class RoadSideMonsterManager
{
    private static readonly object lockHelper = new object();
    private static RoadSideMonsterManager _pIns = null;
    private RoadSideMonsterManager()
    { }
    public static RoadSideMonsterManager m_pIns
    {
        get
        {
            if (_pIns == null)
            {
				// The second null check inside the lock ensures that two threads racing past the
				// first check create only one instance.
				lock(lockHelper)
				{
					if (_pIns == null)
					{
						_pIns = new RoadSideMonsterManager();
					}
				}
            }

            return _pIns;
        }
        private set
        { }
    }



	private IList<RoadMonsterTypeBase> monsterLst = new List<RoadMonsterTypeBase>();
		
	public void Add(RoadMonsterTypeBase _monster)
	{
		monsterLst.Add(_monster);
	}

	public void Remove(RoadMonsterTypeBase _monster)
	{
		monsterLst.Remove(_monster);
	}


	public void Pause(bool _state)
	{
        // Inverted so Pause(true) disables animations and Pause(false) re-enables them.
        _state = !_state;
        for (int i = 0, len = monsterLst.Count; i < len; i++)
        {
            ((Behaviour)monsterLst[i].gameObject.GetComponent<Animation>()).enabled = _state;
        }
	}

    public void Reset()
    {
        for (int i = 0, len = monsterLst.Count; i < len; i++)
        {
            ((Behaviour)monsterLst[i].gameObject.GetComponent<Animation>()).enabled = true;
        }

        monsterLst.Clear();
    }
}
