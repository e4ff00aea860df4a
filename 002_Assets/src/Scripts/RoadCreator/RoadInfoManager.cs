/*
 * Singleton that builds one RoadInfo per road index row at Init and computes each road's lengths
 * when it is added. GetRoadInfo fills a road's object lists from its detail rows on the first
 * request only; later calls return the cached object. The random pickers filter the loaded roads
 * by type, difficulty and shape, then return one at random. Init must run before any lookup,
 * because both the map and the pickers read from it.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 	用来统计跑道信息的管理类
/// </summary>
public class RoadInfoManager
{
	/// <summary>
	/// Created lazily by GetSingleton; the private constructor leaves that as the only way to get
	/// an instance.
	/// </summary>
	private static RoadInfoManager m_pInstance = null;
 
	private Dictionary<RoadID, RoadInfo> m_RoadMap;//跑道ID，跑道详情

	/// <summary>
	/// These are scratch buffers for the random pickers. Each is cleared after a successful pick so
	/// the next call starts empty.
	/// </summary>
	List<RoadID> list = new List<RoadID>();
	List<RoadID> planeList = new List<RoadID>();

	private RoadInfoManager()
	{
		m_RoadMap = new Dictionary<RoadID, RoadInfo>();
	}
	
	/// <summary>
	/// 	获取实例的方法
	/// </summary>
	/// <returns>The single ton.</returns>
	public static RoadInfoManager GetSingleton()
	{
		if (m_pInstance == null)
		{
			m_pInstance = new RoadInfoManager();
		}
        return m_pInstance;
	}
	/// <summary>
	/// 	向跑道管理器中新增一条跑道信息
	/// </summary>
	/// <param name="info"></param>
	private void AddRoad(RoadInfo info,RoadID id_right,RoadID id_both)
	{
		// CalRoadLength runs before the road is stored, so stored roads already have their
		// lengths. A repeated m_ID makes Dictionary.Add throw.
		info.CalRoadLength();
		m_RoadMap.Add(info.m_ID, info);
	}

	/// <summary>
	/// 增加跑道
	/// </summary>
	private void AddRoad(RoadInfo info)
	{
		info.CalRoadLength();
		m_RoadMap.Add(info.m_ID, info);
	}
	
	/// <summary>
	/// 	通过跑道ID获取跑道信息结构体
	/// </summary>
	/// <param name="id">Id.</param>
	/// <returns>The road info.</returns>
	public RoadInfo GetRoadInfo(RoadID id)
	{
		RoadInfo tmpRoadInfo = checkDetailRoadInfo(id);
		return tmpRoadInfo;
	}

	public void PreloadRoadInfo(RoadID id)
	{
		// This asks DataManager to cache the detail rows for this road ahead of its first
		// GetRoadInfo.
		DataManager.CacheSingleRoadIndex((int)id);
	}
	//检查这个跑道的详情内容是否读取完毕,没有的话则去调用
	RoadInfo checkDetailRoadInfo(RoadID _roadID)
	{
		// An unknown id throws KeyNotFoundException. newInfo and info are the same object, so the
		// lists filled below belong to the stored road.
		RoadInfo info = m_RoadMap[_roadID];
		RoadInfo newInfo = info;

		if (!info.IsInitFinished)
		{
			// Each row is routed by RowName into the matching list. ID2 is cast to that kind's
			// enum, and Others holds extra per-kind data, parsed as an int for most kinds.
			var roadDetailRoadIndex = DataManager.SingleRoadIndex((int) _roadID);
			for (var i = 0; i < roadDetailRoadIndex.Count; i++)
			{
				SingleRoadIndex tempData = roadDetailRoadIndex[i];
				if (tempData.RowName == ROAD_ROW_TYPE.CoinGroup)
				{
					//硬币 - 硬币类型,位置，旋转，大小
					newInfo.m_CoinList.Add(new CoinListPosInfo((CoinListID) tempData.ID2, tempData.Pos, tempData.Rot, tempData.Scale
					));
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.Obstacle)
				{
					
					// For these two obstacle types, Others is parsed as an AnimType and passed on.
					if (tempData.ID2 == (int) ObstacleType.Qiaoqiaoban_21 ||
					    tempData.ID2 == (int) ObstacleType.TuTeng_22)
					{
						//障碍物表头的rot没有用到，改为animType

						newInfo.ObstacleInfoLst.Add(new ObstacleInfo((ObstacleType) tempData.ID2,
							tempData.Pos, tempData.Rot, tempData.Scale, (AnimType) int.Parse(tempData.Others)));
					}
					else
					{
						//障碍物 - 障碍物类型,位置，旋转，大小
						newInfo.ObstacleInfoLst.Add(new ObstacleInfo((ObstacleType) tempData.ID2, 
							tempData.Pos, tempData.Rot, tempData.Scale));
					}
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.Monster)
				{
					//怪物 - 怪物种类,，位置，旋转，大小, 怪物AI类型
					newInfo.RoadSideMonsterInfoLst.Add(new RoadSideMonsterInfo((RoadSideMonsterType) tempData.ID2,
						tempData.Pos, tempData.Rot, tempData.Scale, (MonsterAIType) int.Parse(tempData.Others)));

				}
				else if (tempData.RowName == ROAD_ROW_TYPE.StudyItem)
				{
					newInfo.m_StudyItemInfoLst.Add(new CreateInfo4SI(tempData.Pos,tempData.Rot,tempData.Scale,(StudyItemType)tempData.ID2,int.Parse(tempData.Others)));
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.Item)
				{
					//道具 - 位置，旋转，大小,道具类型
					newInfo.m_ItemInfoList.Add(new ItemCreateInfo(tempData.Pos,
						tempData.Rot, tempData.Scale, tempData.ID2, int.Parse(tempData.Others)));
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.Accelerate)
				{
					//加速 - 加速类型,位置，旋转，大小
					newInfo.m_AccelerateTrickInfoList.Add(new AccelerateTrickInfo((AccelerateType)tempData.ID2,
						tempData.Pos, tempData.Rot, tempData.Scale));
				}

				else if (tempData.RowName == ROAD_ROW_TYPE.Bounce)
				{
					//看看others里面是否有弹力值,真实弹动值
					float speedFactor = TrickConfig.Instance.BounceTrickInfoMap[(BounceType)tempData.ID2].SpeedFactor;
					// Others reads as "speed;height;row;changeRow;effect;arrow", and every field
					// is optional. Speed and height are read only when at least two fields exist,
					// and a zero or missing value falls back to TrickConfig ZSpeed or YHeight. For
					// example, "5" splits into one field, so both fall back. "0;3.5" keeps the
					// configured speed, uses height 3.5, row OLD, and allows row change.
					string[] dataStr = tempData.Others.Split(';');
					float others = 0;
					if (dataStr !=null && dataStr.Length >1)
					{
						others = float.Parse(dataStr[0], System.Globalization.CultureInfo.InvariantCulture);
					}
					
					if (others == 0)
					{
						others = TrickConfig.Instance.BounceTrickInfoMap[(BounceType) tempData.ID2].ZSpeed;
					}
					//高度
					float othersheight = 0;
					if (dataStr !=null && dataStr.Length >1)
					{
						othersheight = float.Parse(dataStr[1], System.Globalization.CultureInfo.InvariantCulture);
					}
					if (othersheight == 0)
					{
						othersheight = TrickConfig.Instance.BounceTrickInfoMap[(BounceType) tempData.ID2].YHeight;
					}
					
					ROW_TYPE curType = ROW_TYPE.OLD;
					if (dataStr !=null && dataStr.Length >2)
					{
						curType = (ROW_TYPE) int.Parse(dataStr[2]);
					}
					bool CanChangeRow = true;
					if (dataStr !=null && dataStr.Length >3)
					{
						CanChangeRow = int.Parse(dataStr[3]) == 1;
					}
					BounceEffectType BounceEffectType = BounceEffectType.Normal;
					if (dataStr !=null && dataStr.Length >4)
					{
						BounceEffectType = (BounceEffectType)int.Parse(dataStr[4]);
					}
					
					BounceArrowType BounceArrowType = BounceArrowType.Old;
					if (dataStr !=null && dataStr.Length >5)
					{
						BounceArrowType = (BounceArrowType) int.Parse(dataStr[5]);
					}
					
					newInfo.m_BounceTrickInfoList.Add(new BounceTrickInfo((BounceType) tempData.ID2,
						tempData.Pos, tempData.Rot, tempData.Scale,speedFactor, others,othersheight,curType ,CanChangeRow,BounceEffectType,BounceArrowType));
				}

				else if (tempData.RowName == ROAD_ROW_TYPE.Mud)
				{
					//泥潭 - 泥潭类型,位置，旋转，大小
					newInfo.m_MudTrickInfoList.Add(new MudTrickInfo((MudTrpType)tempData.ID2,
						tempData.Pos, tempData.Rot, tempData.Scale));
				}

				else if (tempData.RowName == ROAD_ROW_TYPE.Decelerate)
				{
					//减速 - 减速类型,位置，旋转，大小
					newInfo.m_DecelerateTrickInfoList.Add(new DecelerateTrickInfo((DecelerateType)tempData.ID2,
						tempData.Pos, tempData.Rot, tempData.Scale));
				}
				else if (tempData.RowName== ROAD_ROW_TYPE.BlockList)
				{
					//原来的方式设置ID2一样，导致取这个插件中的数据完全只有最后一个的数据,利用左边起始坐标是5的倍数原理，这样得到的ID2不会重复
					newInfo.m_RoadBlockList.Add(new RoadBlock((BlockID) tempData.ID2,Mathf.RoundToInt(tempData.PX/SectionTools.SectionLength)*SectionTools.SectionLength,tempData.PY,SectionShapeType.WALL));
				}
				else if (tempData.RowName== ROAD_ROW_TYPE.Ornament)
				{
					newInfo.RoadOrnamentalInfoList.Add(new RoadOrnamentalInfo((RoadOramentalType)tempData.ID2,tempData.Pos,tempData.Rot,tempData.Scale));
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.MultiRoadSection)
				{
					newInfo.MultiLayerRoadSectionList.Add(new MultiLayerRoadSection((MultiRoadType)tempData.ID2, tempData.Pos, tempData.Rot, tempData.Scale));
				}
				else if (tempData.RowName == ROAD_ROW_TYPE.BendRoadSection)
				{
					newInfo.BendRoadSectionList.Add(new BendRoadSection((BEND_TYPE) tempData.ID2, tempData.Pos, tempData.Rot,tempData.Scale,tempData.Others));
				}
			}
			
			// The flag makes later calls return the cached lists instead of appending the same
			// rows again.
			info.IsInitFinished = true;
			m_RoadMap[_roadID] = info;
		}

		return info;
	}

	/// <summary>
	/// 	通过制定参数，获取满足参数的跑道信息结构体
	/// </summary>
	/// <returns>The road info.</returns>
	/// <param name="type">Type.</param>
	/// <param name="roadNum">Road number.</param>
	public RoadInfo GetRandomRoad(RoadType type, int roadNum,RoadShapeType shape, RoadHardLevel hard)
	{
		foreach (var keyValuePair in m_RoadMap)
		{
			// IDs of 3000 and above never take part in this pick.
			if ((int)keyValuePair.Key >= 3000)
			{
				continue;
			}
			if(keyValuePair.Value.m_type == type && keyValuePair.Value.m_hardLevel == hard && keyValuePair.Value.m_shapeType == shape)

				{
					list.Add(keyValuePair.Key);
				}
			}

		if (list.Count == 0)
		{
			Debug.LogError("Can't found road   " + shape +"   "+ hard);
			return null;
		}
			
		// The int overload of Random.Range excludes its maximum, so each matching road has an
		// equal chance.
		int index =UnityEngine.Random.Range(0, list.Count);
		RoadID roadId = list[index];
		list.Clear();
		return m_RoadMap[roadId];
	}

	
	/// <summary>
	/// 	通过制定参数，获取满足参数的跑道信息结构体
	/// </summary>
	/// <returns>The road info.</returns>
	/// <param name="type">Type.</param>
	/// <param name="roadNum">Road number.</param>
	public RoadInfo GetRandomRoad4Plane(RoadType type, int roadNum, RoadHardLevel hard)
	{
		foreach (var keyValuePair in m_RoadMap)
		{
			// Unlike GetRandomRoad, this picker does not filter by ID and always requires
			// ROAD_PLANE.
			if (keyValuePair.Value.m_type == type && keyValuePair.Value.m_hardLevel == hard && keyValuePair.Value.m_shapeType == RoadShapeType.ROAD_PLANE)
			{
				planeList.Add(keyValuePair.Key);
			}
			
		}

		if (planeList.Count == 0)
		{
			Debug.LogError("Can't found road      " + hard);
			return null;
		}
		
		int index = UnityEngine.Random.Range(0, planeList.Count);
		RoadID roadId = planeList[index];
		planeList.Clear();
		return m_RoadMap[roadId];
	}

	/// <summary>
	/// 	从XML文件中初始化跑道信息
	/// </summary>
	public void Init()
	{
		initRoadInfoFromXML();
	}
	
	/// <summary>
	/// 	初始化所有跑道信息
	/// </summary>
	void initRoadInfoFromXML()
	{
		// Each row of DataManager.RoadIndexs becomes one RoadInfo, with only its sections and gaps
		// parsed at this point.
		for (int i = 0; i < DataManager.RoadIndexs.Objects.Count; i++)
		{
			RoadIndexData indexData = DataManager.RoadIndexs.Objects[i];
			AddRoad(new RoadInfo(indexData));
		}
	}

}
