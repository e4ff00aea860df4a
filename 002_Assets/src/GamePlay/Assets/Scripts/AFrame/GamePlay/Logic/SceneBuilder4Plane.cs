/*
 * Builds the road pieces for the plane stage ahead of the player and tears old ones down.
 * CreateFirstRoad places a current road, then a next road at the point given by the current road's
 * left-turn vector. While the role is airborne and its z is past that next point, Update calls
 * MoveToDirection, which promotes the next road to current, computes a new next point and builds
 * another road there. Roads come from the level config sequence in level mode and otherwise from
 * random picks by road count and hard level. Replaced roads go through a delayed two-step
 * teardown, and ClearAllRoads removes everything and resets the counters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneBuilder4Plane : MonoBehaviour
{
    /// <summary>
    /// Road being flown over now; MoveToDirection copies m_NextLeftRoad into it, so its object
    /// reference changes on every advance.
    /// </summary>
    public CreateRoadInfo m_CurrentRoad = new CreateRoadInfo();
    public CreateRoadInfo m_NextLeftRoad = new CreateRoadInfo();
    public Vector3 m_CurrentRoadPoint = Vector3.zero;
    /// <summary>
    /// World point where the next road starts; Update also compares the role's z against it.
    /// </summary>
    public Vector3 m_NextLeftRoadPoint = Vector3.zero;    
    /// <summary>
    /// Count of roads named since Reset, raised by GetRoadID inside every BuildRoad; a value of 1
    /// right after a build means that build was the first one.
    /// </summary>
    public int m_RoadID;
    /// <summary>
    /// Count of roads requested, passed to the random road picker; raised once per road in
    /// CreateFirstRoad and once per advance in MoveToDirection.
    /// </summary>
    public int m_RoadNum;
    /// <summary>
    /// Every built road root is lifted to this y, whatever y the road point had.
    /// </summary>
    public static readonly float SkyHeight = 14f;
    private float m_CurrentRoadAngle;
    /// <summary>
    /// Roads replaced in the latest advance; DestroyObj moves them to m_DestroyObjList instead of
    /// removing them at once.
    /// </summary>
    private List<GameObject> m_LastObjList = new List<GameObject>();
    /// <summary>
    /// Roads waiting one more advance before DestroyObj tears them down.
    /// </summary>
    private List<GameObject> m_DestroyObjList = new List<GameObject>();
    private RoadHardLevel m_HardLevel = RoadHardLevel.ROAD_SIMPLE;

    /// <summary>
    /// Every road section object created by BuildRoad is appended here for the collider toggles;
    /// nothing in this class removes entries.
    /// </summary>
    IList<GameObject> RoadLst = new List<GameObject>();
    void Start()
    {
        Reset();
    }

    /// <summary>
    /// Only resets positions and counters; road objects already built are left in place, which is
    /// why ClearAllRoads runs its teardown first.
    /// </summary>
    public void Reset()
    {
        m_CurrentRoadPoint = Vector3.zero;
        m_NextLeftRoadPoint = Vector3.zero;
        m_CurrentRoadAngle = 0.0f;
        m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
        m_RoadID = 0;
        m_RoadNum = 0;
    }

    /// <summary>
    /// Pre-increments, so the first name after Reset is "ROAD1".
    /// </summary>
    string GetRoadID()
    {
        ++m_RoadID;
        return "ROAD" + m_RoadID;
    }

    /// <summary>
    /// Must run after Reset so that m_RoadID starts at 0; the returned spawn point is filled only
    /// when the current road is the first one named.
    /// </summary>
    public Vector3 CreateFirstRoad(Vector3 _curRoadPoint, float _roadLength = 500.0f)
    {
        // Level mode takes the next two road IDs from the level config; the other branch picks a
        // random left road and then a random right road for the current road count and hard level.
        if (Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            m_CurrentRoadPoint = _curRoadPoint;
            Vector3 initPos = Vector3.zero;

            //	生成一个道路
            ++m_RoadNum;
            RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)Singleton<LevelRoadConfigManager>.Instance.GetNextRoadId(true));
            m_CurrentRoad.m_ID = info.m_ID;
            m_CurrentRoad.m_Obj = this.BuildRoad(info.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle, ref initPos);

            // The next point depends on the current road's left-turn vector, so it has to be
            // computed after m_CurrentRoad.m_ID is set and before the next road is built there.
            UpdateNextPoint();

            ++m_RoadNum;
            info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)Singleton<LevelRoadConfigManager>.Instance.GetNextRoadId(true));
            m_NextLeftRoad.m_ID = info.m_ID;
            // The -90 angle has no effect, because BuildRoad overwrites its angle with 0.
            m_NextLeftRoad.m_Obj = BuildRoad(info.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);

            return initPos;
        }

        m_CurrentRoadPoint = _curRoadPoint;
        Vector3 roadPos = Vector3.zero;

        //	生成一个道路
        ++m_RoadNum;
        RoadInfo temp = RoadInfoManager.GetSingleton().GetRandomRoad4Plane(RoadType.ROAD_LEFT,m_RoadNum,m_HardLevel);
        m_CurrentRoad.m_ID = temp.m_ID;
        m_CurrentRoad.m_Obj = this.BuildRoad(temp.m_ID, m_CurrentRoadPoint, m_CurrentRoadAngle, ref roadPos);

        UpdateNextPoint();

        ++m_RoadNum;
        temp = RoadInfoManager.GetSingleton().GetRandomRoad4Plane(RoadType.ROAD_RIGHT,m_RoadNum,m_HardLevel);
        m_NextLeftRoad.m_ID = temp.m_ID;
        m_NextLeftRoad.m_Obj = BuildRoad(temp.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle - 90.0f);

        return roadPos;
    }

	/// <summary>
	/// In level mode the type argument is ignored and the next ID from the level config is used;
	/// both branches build at m_NextLeftRoadPoint, which UpdateNextPoint has to have set.
	/// </summary>
	void CreateNextRoad(RoadType type) {
		if (Singleton<GameModeControl>.Instance.IsInLevelMode()) {
			RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)Singleton<LevelRoadConfigManager>.Instance.GetNextRoadId(true));
			m_NextLeftRoad.m_ID = info.m_ID;
			m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);
		}else {
			RoadInfo info;
				info = RoadInfoManager.GetSingleton().GetRandomRoad4Plane(type,m_RoadNum,m_HardLevel);
		
			m_NextLeftRoad.m_ID = info.m_ID;
			m_NextLeftRoad.m_Obj = BuildRoad(m_NextLeftRoad.m_ID, m_NextLeftRoadPoint, m_CurrentRoadAngle);
		}
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        if (RoleControl.m_pIns.m_bDead)
        {
            return;
        }

        // Roads advance only while the role is airborne and not landing. Example: with the next
        // point at z 150, the first frame the role reaches z 150.1 calls MoveToDirection, which
        // replaces the threshold and, when the new left-turn vector has positive z, moves it ahead
        // of the role.
        if (RoleControl.m_pIns.BeInAir && !RoleControl.m_pIns.BeLanding)
        {
			if (RoleControl.m_pIns.transform.position.z > m_NextLeftRoadPoint.z) {
				MoveToDirection(ROLE_ACTION.ACTION_NONE);
			}
        }
    }

    /// <summary>
    /// Leaves m_NextLeftRoadPoint unchanged when the current road's info is missing.
    /// </summary>
    private void UpdateNextPoint()
    {
        RoadInfo currentRI = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
        if (currentRI == null)
        {
            return;
        }

        // The builder's own transform is turned to the road angle so TransformDirection converts
        // the road-local left-turn vector into a world offset; with no rotation on this object or
        // its parents, a vector of (0,0,45) and a current point at z 100 give a next point at z
        // 145.
        Quaternion rot = Quaternion.AngleAxis(m_CurrentRoadAngle, Vector3.up);
        transform.localRotation = rot;

        Vector3 value = currentRI.CalLeftTurnVector();

        value = transform.TransformDirection(value);
        m_NextLeftRoadPoint = m_CurrentRoadPoint + value;
    }

    // 这里不再取消烧道路，改为每次都取消老的道路
    private void AddToLastObjList(CreateRoadInfo info)
    {
        if (info == null || null == info.m_Obj)
        {
            return;
        }
        m_LastObjList.Add(info.m_Obj);
    }

    /// <summary>
    /// Teardown runs two steps behind: objects queued on the previous call are destroyed now, then
    /// the latest replaced roads move into the destroy queue. Road A queued on advance 1 is moved
    /// on advance 2 and destroyed on advance 3, so it stays in the scene for two more advances.
    /// </summary>
    private void DestroyObj()
    {
        for (int i = 0; i < m_DestroyObjList.Count; ++i)
        {
            GameObjectList(m_DestroyObjList[i]);
        }
       
        m_DestroyObjList.Clear();
        for (int i = 0; i < m_LastObjList.Count; ++i)
		{
            // Entries for objects already destroyed compare equal to null in Unity and are dropped
            // here.
            if (null == m_LastObjList[i])
            {
                continue;
            }
            m_DestroyObjList.Add(m_LastObjList[i]);
        }
        
        m_LastObjList.Clear();
    }

    /// <summary>
    /// Hands each child of the road root back to the scene pool, then destroys the root itself.
    /// </summary>
    private void GameObjectList(GameObject gameobj)
    {
        if (gameobj == null)
        {
            return;
        }

        // The i--, i++ step leaves i at 0, so every pass takes the current first child; the loop
        // ends only once childCount reaches 0, which needs RecycleGameObject to detach each child
        // from this root.
        for (int i = 0; i < gameobj.transform.childCount; i--, i++)
        {
            Transform curTransform = gameobj.transform.GetChild(i);
            // Children with the CommonStr.Instance.Empty tag have their own children recycled
            // first, with the same first-child loop, before the child itself goes back to the
            // pool.
            if (curTransform.CompareTag(CommonStr.Instance.Empty))
            {
                for (int j = 0; j < curTransform.transform.childCount; j--, j++)
                {
                    MySceneManager.m_pIns.RecycleGameObject(curTransform.GetChild(j).gameObject);
                }
            }
            MySceneManager.m_pIns.RecycleGameObject(curTransform.gameObject);
        }
        Destroy(gameobj);
    }

    /// <summary>
    /// Order matters: the old current road is queued before Copy overwrites m_CurrentRoad, and the
    /// next point is recomputed from the promoted road before CreateNextRoad builds at it.
    /// </summary>
    public void MoveToDirection(ROLE_ACTION act = ROLE_ACTION.ACTION_NONE)
    {
        ++m_RoadNum;
        DestroyObj();
        AddToLastObjList(m_CurrentRoad);
        RoadType type = RoadType.ROAD_LEFT;

        m_CurrentRoadPoint = m_NextLeftRoadPoint;
        m_CurrentRoad.Copy(m_NextLeftRoad);
        UpdateNextPoint();
        CreateNextRoad(type);
    }

    /// <summary>
    /// DontRequireReceiver lets objects without the receiving method pass silently.
    /// </summary>
    public void DeactiveCollider()
    {
        for (int i = 0; i < RoadLst.Count;++i )
        {
            RoadLst[i].BroadcastMessage("SetColliderDisable", SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>
    /// Entries whose objects have been destroyed compare equal to null and are skipped.
    /// </summary>
    public void ActiveCollider()
    {
        for (int i = 0; i < RoadLst.Count; ++i)
        {
            if (RoadLst[i] != null)
            {
                RoadLst[i].BroadcastMessage("SetColliderEnable", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    /// <summary>
    /// Because GetRoadID runs inside the inner build, m_RoadID already counts this road here; only
    /// the first road after Reset writes the spawn position.
    /// </summary>
    private GameObject BuildRoad(RoadID id, Vector3 roadPos, float angle, ref Vector3 _initPos)
    {
        GameObject obj = this.BuildRoad(id, roadPos, angle);
        if (m_RoadID == 1)  // 第一个道路就是出生点
        {
            _initPos = obj.transform.position;
        }
        return obj;
    }

    /// <summary>
    /// Builds one road root holding a container with the sections laid end to end along local z,
    /// adds coins, scene items and study items, and places the root at roadPos lifted to SkyHeight.
    /// Returns null when the road info is missing.
    /// </summary>
    private GameObject BuildRoad(RoadID id, Vector3 roadPos, float angle)
    {
        // Any angle passed in is discarded, so every road root is built unrotated.
        angle = 0;

        RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(id);

        if (info == null)
        {
            Debug.LogError("Build Road Can't Find Road Information  " + id);
            return null;
        }

        float nextValue = 0.0f;

        // The road root and the section container both come from the scene's empty-object pool.
        GameObject obj = MySceneManager.m_pIns.GetEmptyObj();
        obj.transform.parent = null;

        GameObject emptyroad = MySceneManager.m_pIns.GetEmptyObj();
        emptyroad.transform.parent = obj.transform;

        for (int i = 0; i < info.m_SectionList.Count; ++i)
        {
            RoadSection prefab = PrefabInterface.m_pIns.getSceneObject(info.m_SectionList[i].m_type);
            if (null != prefab)
            {
                // Sections are taken from the pool by prefab tag and instantiated only when the
                // pool gives no object carrying a RoadSection.
                GameObject instance = MySceneManager.m_pIns.GetGameObj(prefab.tag);
                RoadSection instanceOne = null;
                if (instance != null)
                { 
                    instanceOne = instance.GetComponent<RoadSection>();
                }
                
                if (instanceOne == null)
                {
                    instanceOne = (RoadSection)Instantiate(prefab, Vector3.zero, Quaternion.identity);
                }

                instanceOne.Init();
                instanceOne.gameObject.SetActive(true);

                Transform trans = instanceOne.transform;
                trans.position = Vector3.zero;
                trans.rotation = Quaternion.identity;
                trans.localScale = info.m_SectionList[i].m_localScale;
                trans.parent = emptyroad.transform;

                // Local z is set after parenting so the section sits at the running offset inside
                // the container.
                Vector3 temp = trans.localPosition;
                temp.z = nextValue;
                trans.localPosition = temp;

                RoadLst.Add(instanceOne.gameObject);
            }
            // Runs even when a section has no prefab, so a missing prefab leaves a gap instead of
            // shifting later sections. Example: lengths 15, 20, 15 put sections at z 0, 15 and 35.
            nextValue += info.m_SectionList[i].m_length; // 这里要加此部分道路区域的长度，每部分长度都会不一样
        }

        obj.name = GetRoadID() + "_Plane";
        _createCoins(obj, info);
        _createSpecifiedSceneItem(obj, info);
        _createSpecifiedStudyItem(obj, info);
        // Children added above move with the root when it is rotated and placed here.
        Quaternion rot = Quaternion.AngleAxis(angle, Vector3.up);
        obj.transform.localRotation = rot;
        obj.transform.position = roadPos;

        // Only y is replaced; x and z of roadPos are kept.
        obj.transform.position = new Vector3(obj.transform.position.x, SkyHeight, obj.transform.position.z);
        return obj;
    }

    /// <summary>
    /// Skips entries whose study item type has no index (-1) or no prefab; items come from the pool
    /// by tag or are instantiated.
    /// </summary>
    private void _createSpecifiedStudyItem(GameObject root, RoadInfo info)
    {
        if (info.m_StudyItemInfoLst.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < info.m_StudyItemInfoLst.Count; ++i)
        {
            StudyItemType tempItem = info.m_StudyItemInfoLst[i].SIType;
            int index = SceneBuilder.GetStudyItemIndex(tempItem);
            if (index == -1)
            {
                continue;
            }

            GameObject fatherObj = PrefabInterface.m_pIns.GetStudyItem(index);

            if (null == fatherObj)
            {
                continue;
            }

            GameObject instance = MySceneManager.m_pIns.GetGameObj(fatherObj.tag);
			if (instance == null) {
                instance = (GameObject)GameObject.Instantiate(fatherObj, info.m_StudyItemInfoLst[i].ItemPos, Quaternion.identity);
			}
            instance.SetActive(true);
            // Position is applied in world space before parenting, and attaching keeps that world
            // position, so the item follows the root's later placement from wherever the root sits
            // now.
            instance.transform.position = info.m_StudyItemInfoLst[i].ItemPos;
            instance.transform.parent = root.transform;
            instance.transform.localEulerAngles = info.m_StudyItemInfoLst[i].Rot;
        }
    }

    /// <summary>
    /// Identity mapping from the stored item type number to the prefab index.
    /// </summary>
    private int GetItemIndex(int _itemType)
    {
        return _itemType;
    }

    private void _createSpecifiedSceneItem(GameObject root, RoadInfo info)
    {
        // Skips every item on this road when RoleLogic reports that items cannot be created for
        // the current m_RoadID.
        if (info.m_ItemInfoList.Count <= 0 || !RoleLogic.m_pIns.BeCanCreateItem(m_RoadID))
        {
            return;
        }

        for (int i = 0; i < info.m_ItemInfoList.Count; ++i)
        {
            int tempItem = info.m_ItemInfoList[i].ItemType;
			// Item type values of 100 or more are skipped here.
			if (tempItem >= 100) {
				continue;
			}
            int index = GetItemIndex(tempItem);
            GameObject fatherObj = PrefabInterface.m_pIns.GetItem((SceneItemType)index);

            if (null == fatherObj)
            {
                continue;
            }
            
            GameObject instance = MySceneManager.m_pIns.GetGameObj(fatherObj.tag);
			if (instance == null) {
                instance = (GameObject)GameObject.Instantiate(fatherObj, info.m_ItemInfoList[i].ItemPos, Quaternion.identity);
			}

            instance.SetActive(true);
            instance.transform.position = info.m_ItemInfoList[i].ItemPos;
            instance.transform.localEulerAngles = info.m_ItemInfoList[i].Rot;
            instance.transform.parent = root.transform;

            // A Scale with -99 in x or in y keeps the object's existing scale; otherwise Scale is
            // applied.
            if(info.m_ItemInfoList[i].Scale.x != -99.0f 
                && info.m_ItemInfoList[i].Scale.y != -99.0f)
            {
                instance.transform.localScale = info.m_ItemInfoList[i].Scale;
            }
        }
    }

    //  创建金币
    private void _createCoins(GameObject root, RoadInfo info)
    {
		// Each coin group gets its own pooled empty parent holding one coin per listed position;
		// groups with no info or no positions are skipped, and nothing is built when no coin
		// prefab is found.
		GameObject fatherObj = null;
		// UseExCoin switches every coin on this road to the COIN_TWO prefab.
		if (LevelStatistic.m_pIns.UseExCoin) {
			fatherObj = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_TWO);
		}else {
			fatherObj = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
		}
        if (null == fatherObj)
        {
            return;
        }
		string tag = fatherObj.tag;
        for (int i = 0; i < info.m_CoinList.Count; ++i)
        {
            CoinListInfo coinInfo = info.m_CoinList[i].m_Info;
            if (coinInfo == null || coinInfo.m_PosList.Count == 0)
            {
                continue;  
            }

            GameObject parent = MySceneManager.m_pIns.GetEmptyObj();
            for (int j = 0; j < coinInfo.m_PosList.Count; ++j)
            {
                GameObject instance = MySceneManager.m_pIns.GetGameObj(tag);
                if (instance == null)
                {
                    instance = (GameObject)GameObject.Instantiate(fatherObj, coinInfo.m_PosList[j], fatherObj.transform.localRotation);
                }
                instance.SetActive(true);
                instance.transform.position = coinInfo.m_PosList[j];
                instance.transform.rotation = instance.transform.localRotation;
                instance.transform.parent = parent.transform;
                
                // Coins in a group get staggered angles, e.g. the fourth coin (j = 3) gets 99
                // degrees. SendMessage uses the default options, so Unity logs an error if no
                // component handles SetAngle.
                float tempAngle = j * 33.0f;
                instance.SendMessage("SetAngle", tempAngle);
            }

            // The group's offset, raised by the shape's coin root height, is set before the group
            // is attached to the root.
            parent.transform.localPosition = info.m_CoinList[i].m_Pos;
            parent.transform.localPosition += new Vector3(0.0f, Common.GetCoinrootHeight(info.m_shapeType), 0.0f);
            parent.transform.parent = root.transform;

            // Rot and Scale use -99 in x or y to mean: leave the group's current value.
            if (info.m_CoinList[i].Rot.x != -99.0f && info.m_CoinList[i].Rot.y != -99.0f)
            {
                parent.transform.localEulerAngles = info.m_CoinList[i].Rot;
            }

            if (info.m_CoinList[i].Scale.x != -99.0f && info.m_CoinList[i].Scale.y != -99.0f)
            {
                parent.transform.localScale = info.m_CoinList[i].Scale;
            }
        }
    }

    public CreateRoadInfo GetCurrentRoad()
    {
        return m_CurrentRoad;
    }

    /// <summary>
    /// Tears down both queues and both live roads, then resets the counters; the next
    /// CreateFirstRoad starts naming from ROAD1 again.
    /// </summary>
    public void ClearAllRoads()
    {
        callGameObjectList(m_LastObjList);
        m_LastObjList.Clear();
       
        callGameObjectList(m_DestroyObjList);
        m_DestroyObjList.Clear();

        callGameObjectList(m_CurrentRoad.m_Obj);
        callGameObjectList(m_NextLeftRoad.m_Obj);

        Reset();
    }

    /// <summary>
    /// Null entries are skipped; the caller clears the list itself.
    /// </summary>
    private void callGameObjectList(List<GameObject> objLst)
    {
        for (int i = 0; i < objLst.Count; ++i )
        {
            if (null == objLst[i])
            {
                continue;
            }
            GameObjectList(objLst[i]);
        }
    }

    private void callGameObjectList(GameObject obj)
    {
        if (null != obj)
        {
            GameObjectList(obj);
        }
    }
}
