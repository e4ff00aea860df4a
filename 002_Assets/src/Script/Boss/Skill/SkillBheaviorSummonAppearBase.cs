/*
 * Spawns a summon skill's objects in timed batches and releases each object to the scene once its
 * appearance is done. Update advances a timer and calls CreateSummon when the timer reaches the
 * next scheduled time. Each batch spawns one object, or three with AllRow, with movement disabled
 * and parented to the boss, and schedules the next batch SummonInterval later until SummonCount
 * batches exist. Subclasses place the batch and call SummonAppearEnd for each object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class SkillBheaviorSummonAppearBase
{
    protected SkillBehaviorSummon _behavior;
    protected List<GameObject> _obj;
    protected List<ObstacleMove> _obstacleMove;
    protected int _curCount;
    protected float _nextCreateTiming;
    protected float _timing;
    protected bool _end;
    protected List<float> _posX;

    public virtual void Trigger(SkillBehaviorSummon behavior)
    {
        _behavior = behavior;
        _curCount = 0;
        _timing = 0;
        // Starting the schedule at 0 makes the first Update spawn the first batch.
        _nextCreateTiming = _timing;
        _end = false;
    }

    public virtual void Update()
    {
        _timing += Time.deltaTime;

        if(_timing>=_nextCreateTiming)
        {
            CreateSummon();
        }
    }

    public virtual void End()
    {
        // Several objects can finish appearing after the last batch, so this flag ends the
        // behavior only once.
        if(_end)
        {
            return;
        }
        _behavior.End();
        _end = true;
    }

    public virtual void CreateSummon()
    {
        // Once all batches exist, Update still calls this every frame, and it returns here.
        if (_curCount >= _behavior.SummonParam.SummonCount)
	   {
		  return;
	   }

        int index = 1;
        if(_behavior.SummonParam.AllRow)
        {
            index = 3;
        }
        else
        {
            index = 1;
        }

        // With "min|max", each row gets a random x in that range, for example "-2|2". Otherwise
        // the whole string must parse as one x, even with AllRow, whose fixed x values overwrite
        // these below.
        string[] posAry = _behavior.SummonParam.PosX.Split('|');

        if (_posX == null)
        {
            _posX = new List<float>();
        }
        else
        {
            _posX.Clear();
        }

        // The lists are cleared per batch, so _obj and _posX hold only the current batch for the
        // subclass to place.
        if (_obj == null)
        {
            _obj = new List<GameObject>();
        }
        else
        {
            _obj.Clear();
        }

        for (int j = 0; j < index; j++)
        {
            if (posAry != null && posAry.Length >= 2)
            {
                _posX.Add(UnityEngine.Random.Range(float.Parse(posAry[0], CultureInfo.InvariantCulture),float.Parse(posAry[1], CultureInfo.InvariantCulture)));
            }
            else
            {
                _posX.Add(float.Parse(_behavior.SummonParam.PosX, CultureInfo.InvariantCulture));
            }
        }

        for (int i = 0; i < index; i++)
        {
            if(_behavior.SummonParam.AllRow)
            {
                // Row i gets x = 2i - 2, which gives -2, 0 and 2 for rows 0, 1 and 2.
                _posX[i] = i * 2 - 2;
            }

            if (_behavior.SummonParam.SummonType == SummonType.SummonObstacle)
            {
                _obj.Add(SceneBuilder.m_pIns.CreateObstacle(SceneBuilder.m_pIns.root, _behavior.SummonParam.ObstacleType, new Vector3(0, -1000, 0),
                    new Vector3(-99, -99, -99),
                    new Vector3(-99, -99, -99), AnimType.Anim1));
            }
            else if (_behavior.SummonParam.SummonType == SummonType.SummonCoin)
            {
                GameObject coin = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
                _obj.Add(SceneBuilder.m_pIns.CreateReallyObject(coin, SceneBuilder.m_pIns.root.transform, new Vector3(0, -1000, 0), Vector3.zero, new Vector3(-99, -99, -99)));
            }
            else if (_behavior.SummonParam.SummonType == SummonType.SummonStudyItem)
            {
                GameObject studyItem = PrefabInterface.m_pIns.GetStudyItem(SceneBuilder.GetStudyItemIndex(_behavior.SummonParam.StudyItemType));
                _obj.Add(SceneBuilder.m_pIns.CreateReallyObject(studyItem, SceneBuilder.m_pIns.root.transform, new Vector3(0, -1000, 0), Vector3.zero, new Vector3(-99, -99, -99)));
            }
            else if (_behavior.SummonParam.SummonType == SummonType.SummonItem)
            {
                GameObject Item = PrefabInterface.m_pIns.GetItem(_behavior.SummonParam.SceneItemType);
                _obj.Add(SceneBuilder.m_pIns.CreateReallyObject(Item, SceneBuilder.m_pIns.root.transform, new Vector3(0, -1000, 0), Vector3.zero, new Vector3(-99, -99, -99)));
            }

            
            if (_obstacleMove == null)
            {
                _obstacleMove = new List<ObstacleMove>();
            }
            else
            {
                // Cleared on every row, so the loop below only touches the object just created.
                _obstacleMove.Clear();
            }

            // SummonType must be one of the four handled values; otherwise no object was added for
            // row i and this index throws.
            _obstacleMove.Add(_obj[i].GetComponent<ObstacleMove>());

            for (int j = 0; j < _obstacleMove.Count; j++)
            {
                if (_obstacleMove[j] != null)
                {
                    _obstacleMove[j].enabled = false;
                    _obstacleMove[j].InitDefault();

                    if (_behavior.SummonParam.Speed == -1)
                    {
                        _obstacleMove[j].MoveRate = _obstacleMove[j].DefaultMoveRate;
                    }
                    else
                    {
                        _obstacleMove[j].MoveRate = _behavior.SummonParam.Speed;
                    }
                }
            }

            // Parenting to the boss makes the object follow it during the appearance and lets
            // subclasses set positions relative to the boss.
            _obj[i].transform.parent = _behavior.SkillCtrl.Character.transform;
        }

        _curCount++;
        // With SummonInterval 0.5, a batch made at _timing 0 schedules the next batch at 0.5, then
        // the one after at 1.0.
        _nextCreateTiming = _timing + _behavior.SummonParam.SummonInterval;
    }

    protected static string path = "Prefabs/Fx/ObstacleAppear";
    public virtual void SummonAppearEnd(GameObject obj)
    {
        // Reparenting to the scene root detaches the object from the boss before its movement is
        // switched back on.
        obj.transform.parent = SceneBuilder.m_pIns.root.transform;
        ObstacleMove move = obj.GetComponent<ObstacleMove>();
        if (move != null)
        {
            move.enabled = true;
        }

        GameObject fx = PoolManager.Instance.BorrowResource(path, true);
        fx.GetComponent<FxBase>().Init(obj.transform, path);
        fx.transform.localPosition = Vector3.zero;
        fx.transform.localScale = Vector3.one;

        // _curCount counts batches, so the first object of the last batch to finish appearing ends
        // the behavior.
        if (_curCount >= _behavior.SummonParam.SummonCount)
        {
            End();
        }
    }
}
