/*
 * Holds the layout data for each road. Small structs describe placed tricks, scene objects,
 * multi-layer sections and bend sections. RoadInfo gathers a road's ordered section list, its gaps
 * between sections, and object lists that are each created on first access. The constructor turns
 * a "type,count;..." string into sections and gaps. CalRoadLength then sums these into the total
 * length, the turn point and the start of the last section. Every position query compares a z
 * value against those sums, so CalRoadLength must run before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LitJson;
using UnityEngine;

public struct DecelerateTrickInfo
{
	public DecelerateType Type;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	
	public DecelerateTrickInfo(DecelerateType _type,Vector3 _pos,Vector3 _rot,Vector3 _scale)
	{
		Type = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
	}
}
public struct BounceTrickInfo
{
	public BounceType Type;
	public float SpeedFactor;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	public float Speed;
	public float Height;
	public ROW_TYPE RowType;
	public bool CanChangeRow;
	public BounceEffectType BounceEffectType;
	public BounceArrowType BounceArrowType;
	
	public BounceTrickInfo(BounceType _type,Vector3 _pos,Vector3 _rot,Vector3 _scale,float speedFactor,float speed,float height,ROW_TYPE rowType,bool canChangeRow,BounceEffectType bounceEffectType,BounceArrowType bounceArrowType)
	{
		SpeedFactor = speedFactor;
		Type = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
		Speed = speed;
		Height = height;
		RowType = rowType;
		CanChangeRow = canChangeRow;
		BounceEffectType = bounceEffectType;
		BounceArrowType = bounceArrowType;
	}
}
public struct MudTrickInfo
{
	public MudTrpType Type;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	
	public MudTrickInfo(MudTrpType _type,Vector3 _pos,Vector3 _rot,Vector3 _scale)
	{
		Type = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
	}
}

public struct RoadSceneObj
{
	public Vector3 pos;
	public Vector3 angle;
	public Vector3 Scale;

	public RoadSceneObj(Vector3 _pos,Vector3 _angle,Vector3 _scale)
	{
		pos = _pos;
		angle = _angle;
		Scale = _scale;
	}
}
    
/// <summary>
/// 多少加线的数据结构
/// </summary>
public struct MultiLayerRoadSection
{
	public MultiRoadType SecType;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;

	public MultiLayerRoadSection(MultiRoadType _type, Vector3 _pos, Vector3 _rot, Vector3 _scale)
	{
		SecType = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
	}
}
public struct BendRoadSection
{
	public BEND_TYPE BendType;
	public Vector3 Pos;
	public Vector3 Rot;
	public Vector3 Scale;
	///缓冲数
	public float CriticalValue;
	///渐变要控制的道数
	public CURVE_TYPE CurveType;
	///第二个点到第三个点
	public ROW_TYPE ThenRowType;
	/// 弯道跟随方式
	public FOLLOW_TYPE CurFollowType;

	/// <summary>
	/// If _others is "-1", the defaults stay: CriticalValue 2, ALL, MIDDLE, CONTROL. Otherwise at
	/// least three ';'-separated fields are read, and a fourth is optional. For example, "1.5;0;2"
	/// gives CriticalValue 1.5, CurveType 0, ThenRowType 2, and CurFollowType stays CONTROL. The
	/// float uses the invariant culture, so "1.5" parses the same on every locale. Fewer than three
	/// fields raises IndexOutOfRangeException.
	/// </summary>
	public BendRoadSection(BEND_TYPE _type, Vector3 _pos, Vector3 _rot, Vector3 _scale,string _others)
	{
		BendType = _type;
		Pos = _pos;
		Rot = _rot;
		Scale = _scale;
		CriticalValue = 2;
		CurveType = CURVE_TYPE.ALL;
		ThenRowType = ROW_TYPE.MIDDLE;
		CurFollowType = FOLLOW_TYPE.CONTROL;
		if (_others.Equals("-1") == false)
		{
			string[] SetArray = _others.Split(';');
			CriticalValue = float.Parse(SetArray[0], System.Globalization.CultureInfo.InvariantCulture);
			CurveType = (CURVE_TYPE)int.Parse(SetArray[1]);
			ThenRowType = (ROW_TYPE)int.Parse(SetArray[2]);
			if (SetArray.Length >= 4)
			{
				CurFollowType = ExMethod.Convert2EnumType<FOLLOW_TYPE>(SetArray[3]);
			}
		}
	}
}
/// <summary>
///  跑道数据统计类
/// </summary>
public class RoadInfo
{
	public RoadID m_ID = RoadID.RoadID_None; // 跑道ID
	public RoadType m_type; // 跑道类型
	public RoadShapeType m_shapeType;
	public RoadHardLevel m_hardLevel;
	
	public int m_SectionNum; // 区块数
	
	
	public float roadHeight;//跑道高
	
	
	private List<SectionInfo> _sectionList;

	// 区块列表,区块初始化时要有顺序.
	public List<SectionInfo> m_SectionList
	{
		get
		{
			if (_sectionList == null)
			{
				_sectionList = new List<SectionInfo>();
			}
			return _sectionList;
		}
	}
	
	public float m_Length;

	public float m_TurnPoint; // 转弯点

	public float m_LastSectionPos; // 从起点到最后一段区块的开始位置的长度.

	public SectionType m_SectionType; // 场景类型



	//装饰型物体列表
	private List<OrnamentPos> _ornamentPosList;
	public List<OrnamentPos> m_OrnamentPosList {
		get {
			if(_ornamentPosList == null)
			{
				_ornamentPosList = new List<OrnamentPos>();
			}
			return _ornamentPosList;
		}
	}

	//硬币列表
	private List<CoinListPosInfo> _coinList;
	public List<CoinListPosInfo> m_CoinList
	{
		get
		{
			if (_coinList == null)
			{
				_coinList = new List<CoinListPosInfo>();
			}
			return _coinList;
		}
	}

	//障碍物列表
	private List<RoadBlock> _roadBlockList;
	public List<RoadBlock> m_RoadBlockList
	{
		get
		{
			if (_roadBlockList == null)
			{
				_roadBlockList = new List<RoadBlock>();
			}
			return _roadBlockList;
		}
	}

	//道具位置列表
	private List<Vector3> _itemPosList;
	public List<Vector3> m_ItemPosList
	{
		get
		{
			if (_itemPosList == null)
			{
				_itemPosList = new List<Vector3>();
			}
			return _itemPosList;
		}
	}

	//道具信息列表
	private List<ItemCreateInfo> _itemInfoList;
	public List<ItemCreateInfo> m_ItemInfoList
	{
		get
		{
			if (_itemInfoList == null)
			{
				_itemInfoList = new List<ItemCreateInfo>();
			}
			return _itemInfoList;
		}
	}
	
	//学习型道具信息列表
	private List<CreateInfo4SI> _studyItemInfoLst;
	public List<CreateInfo4SI> m_StudyItemInfoLst {
		get
		{
			if (_studyItemInfoLst == null)
			{
				_studyItemInfoLst = new List<CreateInfo4SI>();
			}
			return _studyItemInfoLst;
		}
	}

	// 障碍物列表
	private List<ObstacleInfo> obstacleInfoLst;

	public List<ObstacleInfo> ObstacleInfoLst
	{
		get
		{
			if (obstacleInfoLst == null)
			{
				obstacleInfoLst = new List<ObstacleInfo>();
			}
			return obstacleInfoLst;
		}
	}
    // 公路怪物列表
	private List<RoadSideMonsterInfo> roadSideMonsterInfoLst;

	public List<RoadSideMonsterInfo> RoadSideMonsterInfoLst
	{
		get
		{
			if (roadSideMonsterInfoLst == null)
			{
				roadSideMonsterInfoLst = new List<RoadSideMonsterInfo>();
			}
			return roadSideMonsterInfoLst;
		}
	}

	//装饰型物体列表
	private List<RoadOrnamentalInfo> roadOrnamentalInfoList;
	public List<RoadOrnamentalInfo> RoadOrnamentalInfoList {
		get {
			if(roadOrnamentalInfoList == null)
			{
				roadOrnamentalInfoList = new List<RoadOrnamentalInfo>();
			}
			return roadOrnamentalInfoList;
		}
	}

	//加速道具位置列表
	private List<AccelerateTrickInfo> _accelerateTrickInfoList;
	public List<AccelerateTrickInfo> m_AccelerateTrickInfoList {
		get {
			if(_accelerateTrickInfoList == null)
			{
				_accelerateTrickInfoList = new List<AccelerateTrickInfo>();
			}
			return _accelerateTrickInfoList;
		}
	}

	//减速道具位置列表
	private List<DecelerateTrickInfo> _decelerateTrickInfoList;
	public List<DecelerateTrickInfo> m_DecelerateTrickInfoList {
		get {
			if(_decelerateTrickInfoList == null)
			{
				_decelerateTrickInfoList = new List<DecelerateTrickInfo>();
			}
			return _decelerateTrickInfoList;
		}
	}

	//弹簧道具类型列表
	private List<BounceTrickInfo> _bounceTrickInfoList;
	public List<BounceTrickInfo> m_BounceTrickInfoList {
		get {
			if(_bounceTrickInfoList == null)
			{
				_bounceTrickInfoList = new List<BounceTrickInfo>();
			}
			return _bounceTrickInfoList;
		}
	}

	//泥潭道具类型列表
	private List<MudTrickInfo> _mudTrickInfoList;
	public List<MudTrickInfo> m_MudTrickInfoList {
		get {
			if(_mudTrickInfoList == null)
			{
				_mudTrickInfoList = new List<MudTrickInfo>();
			}
			return _mudTrickInfoList;
		}
	}

	//跑到道路类型
	private IDictionary<int,KeyValuePair<RoadGullyType, float>> _gullyInfoMap;
	public IDictionary<int,KeyValuePair<RoadGullyType, float>> m_GullyInfoMap
	{
		get
		{
			if (_gullyInfoMap == null)
			{
				_gullyInfoMap = new Dictionary<int, KeyValuePair<RoadGullyType, float>>();
			}
			return _gullyInfoMap;
		}
	}
	//两个跑到道路中间的悬崖跑道类型
	private float gullyLength = -1;

	public float GullyLength
	{
		get
		{
			if (gullyLength<0)
			{
				gullyLength = 0;
				foreach (var keyValuePair in m_GullyInfoMap)
				{
					gullyLength += keyValuePair.Value.Value;	
				}
			}

			return gullyLength;
		}
	}

	//多少的均匀线路
	private  List<MultiLayerRoadSection> multiLayerRoadSectionList;

	public  List<MultiLayerRoadSection> MultiLayerRoadSectionList {
		get {
			if(multiLayerRoadSectionList == null)
			{
				multiLayerRoadSectionList = new List<MultiLayerRoadSection>();
			}
			return multiLayerRoadSectionList;
		}
	}
	//弯道的各项数据
	private List<BendRoadSection> bendRoadSectionList;

	public List<BendRoadSection> BendRoadSectionList
	{
		get
		{
			if (bendRoadSectionList == null)
			{
				bendRoadSectionList = new List<BendRoadSection>();
			}
			return bendRoadSectionList;
		}
	}
	/// <summary>
	/// 	初始化 RoadInfo
	/// </summary>
	/// <param name="_indexData">Index data.</param>
	public RoadInfo(RoadIndexData _indexData)
	{
		m_ID = (RoadID)_indexData.Id;
		m_type = _indexData.RoadType;
		m_hardLevel = _indexData.HardLevel;
		m_shapeType = _indexData.ShapeType;
		m_SectionType = _indexData.SectionType;

		roadHeight = _indexData.RoadHeight;

		// Entries are "type,value". A non-negative type appends value sections of that type. A
		// negative type records a gap of length value, keyed by the number of sections listed
		// before it. For example, "1,3;-2,12.5;4,2" gives three type-1 sections, a gap of 12.5
		// under key 3, then two type-4 sections. Entries with fewer than two fields, such as a
		// trailing empty one, are skipped. Two gaps at the same count make Dictionary.Add throw.
		string[] datas = _indexData.ComplexSectionType.Split(';');
		int nowStep = 0;
		for (int i = 0; i < datas.Length; i++)
		{
			string[] info = datas[i].Split(',');
			if (info.Length < 2)
			{
				continue;
			}
			int type = int.Parse(info[0]);
			if (type >= 0)
			{
				AddSection((SectionType)type, int.Parse(info[1]));
				nowStep += int.Parse(info[1]);
				// This counts requested sections, even ones AddSection drops; CalRoadLength later
				// resets m_SectionNum to the real list count.
				m_SectionNum += int.Parse(info[1]);
			}
			else
			{
				m_GullyInfoMap.Add(nowStep, new KeyValuePair<RoadGullyType, float>((RoadGullyType)type, float.Parse(info[1], System.Globalization.CultureInfo.InvariantCulture)));
			}
		}
		// The object lists stay empty until RoadInfoManager.checkDetailRoadInfo fills them and
		// sets this flag to true.
		IsInitFinished = false;
    }

    /// <summary>
    /// 	给跑道添加区块
    /// </summary>
    /// <param name="type"></param>
    public void AddSection(SectionType type,int _count=1)
    {
	    for (int i = 0; i < _count; i++)
	    {
		    // Each copy gets its own SectionInfo from SectionTools. Types that come back as
		    // SECTION_NONE are dropped, so the list can grow by fewer than _count.
		    SectionInfo tmpSectionInfo = SectionTools.GetSectionInfo(type);
		    if (tmpSectionInfo.m_type == SectionType.SECTION_NONE)
		    {
			    continue;
		    }
		    m_SectionList.Add(tmpSectionInfo);
	    }
    }

	/// <summary>
	/// 	计算跑道总长度
	/// </summary>
	public void CalRoadLength()
	{
		// Every section's length goes into m_Length. For every section except the last, the full
		// length plus any gap keyed by its index goes into both m_TurnPoint and m_LastSectionPos.
		// For the last section, only its turnPoint.z (plus its gap) goes into m_TurnPoint. For
		// example, lengths 50, 50, 60 with a last turnPoint.z of 40 and no gaps give m_Length 160,
		// m_TurnPoint 140 and m_LastSectionPos 100.
		m_SectionNum = m_SectionList.Count;
		m_Length = 0;
		m_TurnPoint = 0;
		m_LastSectionPos = 0;
		for (int i = 0; i < m_SectionList.Count; i++)
		{
			m_Length += m_SectionList[i].m_length;
			if(m_SectionList.Count - 1 == i)
			{
				m_TurnPoint += m_SectionList[i].m_turnPoint.z;
				if (m_GullyInfoMap.ContainsKey(i))
				{
					m_TurnPoint += m_GullyInfoMap[i].Value;
				}
			}
			else
			{
				m_TurnPoint += m_SectionList[i].m_length;
				m_LastSectionPos += m_SectionList[i].m_length;
				if (m_GullyInfoMap.ContainsKey(i))
				{
					m_TurnPoint += m_GullyInfoMap[i].Value;
					m_LastSectionPos += m_GullyInfoMap[i].Value;
				}
			}
		}

		// All gaps are added once at the end, so m_Length covers both sections and gaps.
		m_Length += GullyLength;
	}

	private SectionInfo getLastSectionInfo()
	{
		// For an empty list, a SECTION_NONE placeholder stands in, so the turn-area queries read
		// its values instead of indexing past the list.
		if (m_SectionList.Count > 0)
			return m_SectionList[m_SectionList.Count - 1];
		else
			return new SectionInfo(SectionType.SECTION_NONE);
	}

	/// <summary>
	/// 	计算左转向终端点
	/// </summary>
	/// <returns></returns>
	public Vector3 CalLeftTurnVector()
	{
		// The guard returns zero when fewer sections loaded than were counted. After
		// CalRoadLength, the two counts are equal.
		if (m_SectionList.Count < m_SectionNum)
		{
			return Vector3.zero;
		}

		// The result is the last section's left-turn position, shifted forward by m_Length minus
		// that section's length. Because m_Length includes gaps, this shift includes them too.
		float addLength = m_Length - m_SectionList[m_SectionNum - 1].m_length;
		Vector3 pos = new Vector3(0, 0, addLength);
		pos += m_SectionList[m_SectionNum - 1].m_leftTurnPos;
		return pos;
	}
	
	

	/// <summary>
	/// 	检查给出的地面点是在第几个区块中
	/// </summary>
	/// <param name="pos">Position.</param>
	public int CalPosInSectionIndex(Vector3 pos)
	{
		// Each section's length plus its keyed gap is subtracted from z until the remainder fits.
		// For example, with lengths 50 and 50, z 70 does not fit the first section, leaves 20, and
		// returns index 1. Positions past every section return m_SectionNum - 1.
		float posZ = pos.z;
		for (int i = 0; i < m_SectionList.Count; i++)
		{
			float tmpLen = m_SectionList[i].m_length + (m_GullyInfoMap.ContainsKey(i) ? m_GullyInfoMap[i].Value : 0);
			if (tmpLen > posZ)
			{
				return i;
			}
			posZ -= tmpLen;
		}

		// error
		return m_SectionNum - 1;
	}

	/// <summary>
	/// 	判断是否到达转弯点
	/// </summary>
	/// <returns><c>true</c>, if turn point was reached, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	/// <param name="step">Step.</param>
	public bool BReachTurnPoint(Vector3 pos, float step)
	{
		float posZ = pos.z;
		
		// This is true only on the step that crosses the turn point. For example, with a turn
		// point of 140, z 141 and step 3 give 138 < 140 < 141, so it returns true.
		return (posZ > m_TurnPoint) && (posZ - step < m_TurnPoint);
	}

	/// <summary>
	/// 	检测给出的高度有没有在转弯区域内
	/// </summary>
	/// <returns><c>true</c>, if in turn area was bed, <c>false</c> otherwise.</returns>
	public bool BInTurnArea(Vector3 pos)
	{
		float posZ = pos.z;
		SectionInfo tmpLastInfo = getLastSectionInfo();
		// The turn area is the last section's turnMin.z to turnMax.z, shifted by m_LastSectionPos.
		// Both bounds are exclusive.
		float tmpMin = m_LastSectionPos + tmpLastInfo.m_turnMin.z;
		float tmpMax = m_LastSectionPos + tmpLastInfo.m_turnMax.z;
		return (posZ > tmpMin && posZ < tmpMax);
	}

	/// <returns><c>true</c>, if pass turn area was boled, <c>false</c> otherwise.</returns>
	public bool BPassTurnArea(Vector3 lastPos, Vector3 thisPos)
	{
		SectionInfo tmpLastInfo = getLastSectionInfo();
		float tmpMin = m_LastSectionPos + tmpLastInfo.m_turnMin.z;
		float tmpMax = m_LastSectionPos + tmpLastInfo.m_turnMax.z;
		
		// This is true when the move from lastPos to thisPos overlaps the turn area, even if
		// neither end lies inside it.
		return (thisPos.z > tmpMin && lastPos.z < tmpMax);
	}

	public Vector3 GetTurnAreaCenter(Vector3 thisPos)
	{
		SectionInfo tmpLastInfo = getLastSectionInfo();
		// This equals m_LastSectionPos + (turnMin.z + turnMax.z) / 2. Only z changes; x and y come
		// from thisPos.
		float centerZ = (m_LastSectionPos * 2 + tmpLastInfo.m_turnMin.z + tmpLastInfo.m_turnMax.z) * 0.5f;
		return new Vector3(thisPos.x, thisPos.y, centerZ);
	}

	/// <returns><c>true</c>, if reach object angle distance from end of  the road was boled, <c>false</c> otherwise.</returns>
	public bool ReachObjectDistanceFromTurnPoint(Vector3 lastPos,Vector3 thisPos,float objectDis)
	{
		SectionInfo tmpLastInfo = getLastSectionInfo();
		float tmpMin = m_LastSectionPos + tmpLastInfo.m_turnMin.z;

		// The distances are absolute, so the result is true on the step where the distance to the
		// start of the turn area first drops below objectDis, from either side.
		float lDis = Mathf.Abs(lastPos.z - tmpMin);
		float tDis = Mathf.Abs(thisPos.z - tmpMin);
		
		return (lDis>=objectDis) && (tDis<objectDis);
	}

	/// <returns><c>true</c>, if reach object angle distance from end of  the road was boled, <c>false</c> otherwise.</returns>
	public bool ReachObjectDistanceFromBlocks (Vector3 lastPos, Vector3 thisPos, float objectDis)
	{
		// This applies the same threshold test to each block's m_Depth and returns on the first
		// match. An empty block list gives false.
		for (var i = 0; i < m_RoadBlockList.Count; i++)
		{
			float tmpMin = m_RoadBlockList[i].m_Depth;
			float lDis = Mathf.Abs(lastPos.z - tmpMin);
			float tDis = Mathf.Abs(thisPos.z - tmpMin);
		
			if (lDis >= objectDis && tDis < objectDis)
			{
				return true;
			}
		}
		
		return false;
	}

	/// <returns><c>true</c>, if large than turn max boled, <c>false</c> otherwise.</returns>
	/// <param name="pos">Position.</param>
	public bool LargeThanTurnMax(ref Vector3 pos)
	{
		float posZ = pos.z;
		SectionInfo tmpLastInfo = getLastSectionInfo();
		// When z is past the end of the turn area, pos is clamped to that end through the ref
		// parameter, and the method returns true.
		float tmpMax = m_LastSectionPos + tmpLastInfo.m_turnMax.z;
		if (posZ > tmpMax)
		{
			pos.z = tmpMax;
			return true;
		}
		return false;
	}

	public float getSectionPos(int index)
	{
		// This returns the start distance of section index, as the sum of the earlier sections and
		// their gaps. Indexes above Count are clamped, which gives the full length. Zero or
		// negative indexes give 0.
		if (index > m_SectionList.Count)
		{
			index = m_SectionList.Count;
		}

		float length = 0;
		for (var i = 0; i < index; i++)
		{
			length += m_SectionList[i].m_length + (m_GullyInfoMap.ContainsKey(i) ? m_GullyInfoMap[i].Value : 0);
		}

		return length;
	}

	public bool IsInitFinished;
}
