/*
 * Builds an endless-runner track one road block at a time and recycles the blocks the runner has
 * passed. The builder keeps two blocks alive, the current block and the next block whose start
 * sits at m_NextLeftRoadPoint. CreateFirstRoad must run first: it fills a queue of shape types,
 * builds both blocks and picks road IDs according to the game mode. After that, Update checks each
 * frame whether the runner has passed the next block's start point and calls MoveToDirection,
 * which retires the old block, refills the shape queue and builds the next block. BuildRoad fills
 * each block's root with sections and content, taking pooled objects by tag from MySceneManager
 * before instantiating new ones.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneBuilder : MonoBehaviour {

	/// <summary>
	/// Used as the yaw in UpdateNextPoint and passed to BuildRoad. Reset sets it to zero.
	/// </summary>
	private float m_CurrentRoadAngle;

    [HideInInspector]
    public RoadShapeType CurRoadType = RoadShapeType.ROAD_WALL;

	private bool _bEnableHelpCollider;
	/// <summary>
	/// Raises OnHelpColliderStateChangeEvent only when the value actually changes, so setting the
	/// same value twice notifies listeners once.
	/// </summary>
	private bool m_bEnableHelpCollider {
		get {
            return this._bEnableHelpCollider;
        }
		set {
            if (this._bEnableHelpCollider != value) {
                // 开启Debug前辅助碰撞盒子
                this._bEnableHelpCollider = value;

                if (null != SceneBuilder.OnHelpColliderStateChangeEvent) {
                    SceneBuilder.OnHelpColliderStateChangeEvent(value);
                }
            }
		}
	}
    /// <summary>
    /// Static event, so subscribers receive state changes from whichever builder instance sets the
    /// flag.
    /// </summary>
    public static event System.Action<bool> OnHelpColliderStateChangeEvent;


    /// <summary>
    /// Countdown of roads left before CalRoadShapeType refills the shape queue. It starts at zero,
    /// so the first call refills right away.
    /// </summary>
    private int m_ShapeNum;
    /// <summary>
    /// Counts calls to CalRoadShapeType since the last scene change. When it reaches
    /// RoadNumberToChange at a refill, a new scene type is chosen.
    /// </summary>
    private int roadPassedNum;
    /// <summary>
    /// Singleton reference assigned in Awake. Other code reaches the builder through it.
    /// </summary>
    public static SceneBuilder m_pIns = null;
    public int m_RoadID;
    /// <summary>
    /// Number of road blocks requested so far. It rises by one per block in CreateFirstRoad and by
    /// one per MoveToDirection, and it is passed to the random road pickers and difficulty
    /// calculation.
    /// </summary>
    public int m_RoadNum;

    public SceneBuilder4Plane PlaneSceneBuilder;

    public GameObject root;
    /// <summary>
    /// Stage one of deferred teardown: blocks that have just stopped being current wait here for
    /// one more advance.
    /// </summary>
    private List<GameObject> m_LastObjList = new List<GameObject> ();
    /// <summary>
    /// Stage two of deferred teardown: blocks here are recycled and destroyed on the next
    /// DestroyObj call.
    /// </summary>
    private List<GameObject> m_DestroyObjList = new List<GameObject>();

	/// <summary>
	/// The block the runner is on. MoveToDirection overwrites it with a copy of m_NextLeftRoad.
	/// </summary>
	public CreateRoadInfo m_CurrentRoad = new CreateRoadInfo();
	public CreateRoadInfo m_NextLeftRoad = new CreateRoadInfo();
	
	public Vector3 m_CurrentRoadPoint = Vector3.zero;
	public Vector3 m_NextLeftRoadPoint = Vector3.zero;
	
	/// <summary>
	/// Shape types waiting to be used, one dequeued per block in most modes. CalRoadShapeType adds
	/// RoadNumberToChange entries each time the countdown runs out, which matches one dequeue per
	/// advance.
	/// </summary>
	private Queue<RoadShapeType> m_QueueShape = new Queue<RoadShapeType> ();

    private RoadShapeType curRoadType = RoadShapeType.ROAD_WALL;

    private GameObject _finishLineObj;
    /// <summary>
    /// Created on first read by loading and instantiating the finish-line prefab. Later reads
    /// return the same instance.
    /// </summary>
    private GameObject finishLineObj
    {
        get
        {
            if (null == _finishLineObj)
            {
                var prefab = Resources.Load("NPC/FinishLinePrefab");
                _finishLineObj = (GameObject)Instantiate(prefab, Vector3.zero, Quaternion.identity);
                prefab = null;
                Resources.UnloadAsset(prefab);
            }
            return _finishLineObj;
        }
    }

    /// <summary>
    /// Returns the runner's z rounded down to a multiple of 15, then pushed 45 ahead. For example,
    /// z = 37 gives 37 + 45 - 7 = 75.
    /// </summary>
    private float computePlaneRoadPointZ(float _rolePosZ)
    {
        return _rolePosZ + 45 - _rolePosZ % 15;
    }
    /// <summary>
    /// Starts a plane road from the rounded point ahead of the runner and returns whatever position
    /// PlaneSceneBuilder reports back.
    /// </summary>
    public Vector3 CreatePlaneRoad(float _length = 500)
    {
        Vector3 pos = new Vector3(0, 0, computePlaneRoadPointZ(RoleControl.m_pIns.transform.position.z));
        pos = PlaneSceneBuilder.CreateFirstRoad(pos, _length);
        return pos;
    }
    /// <summary>
    /// Same as CreatePlaneRoad but starts at the fixed z of -65 instead of near the runner.
    /// </summary>
    public Vector3 CreateBeginPlaneRoad(float _length = 500)
    {
        Vector3 pos = new Vector3(0, 0, -65);
        pos = PlaneSceneBuilder.CreateFirstRoad(pos, _length);
        return pos;
    }

	// Use this for initialization
	void Awake () {
        // Registers the singleton before anything else. FirstRoadTypeBak is captured after Reset
        // so RestoreFirstRoadType can return to this starting shape later.
        m_pIns = this;
		Reset();
        FirstRoadTypeBak = FirstRoadType;
	}
	
	/// <summary>
	/// Clears positions, counters and difficulty. It does not touch the shape queue, the cached
	/// road ID or the object lists; ClearAllRoads handles the lists before calling this.
	/// </summary>
	void Reset(){

        this.m_CurrentRoadPoint = Vector3.zero;
        this.m_NextLeftRoadPoint = Vector3.zero;
		this.m_CurrentRoadAngle = 0.0f;
		this.m_bEnableHelpCollider = false;
		this.m_ShapeNum = 0;
        this.roadPassedNum = 0;
		this.m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
		this.m_RoadID = 0;
		this.m_RoadNum = 0;
	}


    /// <summary>
    /// Maps study item types whose numeric value is 100 or more to prefab indices for
    /// GetStudyItemIndex. The food entries reuse indices 10 to 16, so Egg resolves to the same
    /// index as APPLE_GOLDEN, Meat to APPLE_GREEN, and so on.
    /// </summary>
    public static readonly IDictionary<StudyItemType, int> SITypeIndexPairMap = new Dictionary<StudyItemType, int>()
    {
        {StudyItemType.APPLE_GOLDEN,    10},
        {StudyItemType.APPLE_GREEN,     11},
        {StudyItemType.APPLE_RED,       12},
        {StudyItemType.BANARA,          13},
        {StudyItemType.PEAR,            14},
        {StudyItemType.CHERRY,          15},
        {StudyItemType.WATERMELON,      16},
        {StudyItemType.WATERMELON_HALF, 17},
        {StudyItemType.PAN,             18},
        {StudyItemType.MotherChip,      19},
        {StudyItemType.FatherChip,      20},
        {StudyItemType.XiaoMingChip,    21},
        {StudyItemType.SugarChip,       22},
        {StudyItemType.MeiXianChip,     23},
        {StudyItemType.LANTERN,         24},
        {StudyItemType.YellowStar,      25},
        {StudyItemType.RainbowStar,     26},
        {StudyItemType.Egg,             10},
        {StudyItemType.Meat,            11},
        {StudyItemType.Milk,            12},
        {StudyItemType.Veget,           13},
        {StudyItemType.Fruit,           14},
        {StudyItemType.Chicken,         15},
        {StudyItemType.Fish,            16},
    };
	#region "Create Road"	
	/// <summary>
	/// Increments the counter before building the name, so the first block is called "ROAD1".
	/// BuildRoad uses this as the prefix of the root's name.
	/// </summary>
	string GetRoadID(){
		m_RoadID++;
		return "ROAD" + m_RoadID;
	}

	/// <summary>
	/// Must be called before Update starts advancing. It seeds the shape queue, builds the current
	/// block at m_CurrentRoadPoint, computes the next point, then builds the next block there. In
	/// PK, Rank, Endless and Level mode it also prefetches a third road ID into cachedRoadID.
	/// </summary>
	public void CreateFirstRoad() {
        curSceneTypeIndex = (int)RoadShapeType.ROAD_WALL;
        curRoadType = FirstRoadType;

        BuildReset();

        // 初始化存放路块形状的队列
        m_QueueShape.Clear();

        // 塞入前3个路块的数据;
        for (int i = 0; i < 3; i++)
        {
            // Three entries cover the current block, the next block and the prefetched ID. Only
            // PK, Rank and Endless use all three; the fallback mode dequeues two and Level mode
            // dequeues none.
            m_QueueShape.Enqueue(FirstRoadType);
        }

        // clear created ids
        roadIdLst.Clear();

        // pk is not use raondom create road
        if (GameModeControl.Instance.IsInPKMode())
        {
            // The finish line is placed along z at the distance the PK progress bar reports.
            this.finishLineObj.SetActive(true);
            this.finishLineObj.transform.localPosition = new Vector3(0, 0, PKProgressbar.m_pIns.GetFinishLinePosZ());

            m_RoadNum++;
            // PK road IDs come from PKRunningLogic, keyed by block count and the dequeued shape.
            RoadInfo initRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            this.m_CurrentRoad.m_ID = initRoadInfo.m_ID;
            this.m_CurrentRoad.m_Obj = BuildRoad(initRoadInfo.m_ID, this.m_CurrentRoadPoint, this.m_CurrentRoadAngle);

            UpdateNextPoint();

            // 创建下一个路块
            m_RoadNum++;
            // The next block is built only after UpdateNextPoint, because it is placed at
            // m_NextLeftRoadPoint, which that call computes from the current block.
            initRoadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            this.m_NextLeftRoad.m_ID = initRoadInfo.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(initRoadInfo.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle - 90);

            // 预加载接下来的路块
            cachedRoadID = PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue());

            CollectManager.Instance.PKStart(PKRunningLogic.m_pIns.CurModelID);
           
        }
        else if (GameModeControl.Instance.IsInRankMode() || GameModeControl.Instance.IsInEndlessMode())
        {
            // Uses the backing field, so a finish line that was never loaded is not created just
            // to be hidden.
            if (null != this._finishLineObj) {
                this._finishLineObj.SetActive(false);
            }

            m_RoadNum++;
            RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(RankConfigManager.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            this.m_CurrentRoad.m_ID = info.m_ID;
            this.m_CurrentRoad.m_Obj = BuildRoad(info.m_ID, this.m_CurrentRoadPoint, this.m_CurrentRoadAngle);

            UpdateNextPoint();

            // 创建下一个路块
            m_RoadNum++;
            info = RoadInfoManager.GetSingleton().GetRoadInfo(RankConfigManager.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(info.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle - 90);

            // 预加载接下来的路块
            cachedRoadID = RankConfigManager.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue());

            // Rank and Endless share road selection and differ only in which collection session
            // starts.
            if (GameModeControl.Instance.IsInEndlessMode())
            {
                CollectManager.Instance.EndlessStart();
            }
            else 
            {
                CollectManager.Instance.ChampionshipStart();
            }
        }
        else if (GameModeControl.Instance.IsInLevelMode())
        {
            #region set finish line
            // Boss levels show no finish line. Other levels place it at the level's FinishDis. If
            // the level info is missing, the finish line is left as it is.
            LevelConfig levelInfo = BoxContentManager.Instance.GetLevelInfo(LevelRoadConfigManager.Instance.CurLevelId);
            if (null != levelInfo && ExLevelGoalType.IsBoss(levelInfo.MajorGoal)) {
                if (null != this._finishLineObj) {
                    this._finishLineObj.SetActive(false);
                }
            } else if(null != levelInfo){
                this.finishLineObj.SetActive(true);
                this.finishLineObj.transform.localPosition = new Vector3(0, 0, levelInfo.FinishDis);
            }
            #endregion

            m_RoadNum++;
            // Level roads come in configured order from LevelRoadConfigManager, and no shape is
            // dequeued in this branch.
            RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)LevelRoadConfigManager.Instance.GetNextRoadId(false));
            this.m_CurrentRoad.m_ID = info.m_ID;
            this.m_CurrentRoad.m_Obj = BuildRoad(info.m_ID, this.m_CurrentRoadPoint, this.m_CurrentRoadAngle);

            UpdateNextPoint();

            // 创建下一个路块
            m_RoadNum++;
            info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)LevelRoadConfigManager.Instance.GetNextRoadId(false));
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(info.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle - 90);

            // 预加载接下来的路块
            cachedRoadID = (RoadID)LevelRoadConfigManager.Instance.GetNextRoadId(false);
        }
        else 
        {
            // Reading finishLineObj here loads and instantiates the prefab if it does not exist
            // yet.
            if (null != this.finishLineObj)
            {
                this.finishLineObj.SetActive(false);
            }

            // other mode not create
            m_RoadNum++;
            // The fallback mode picks random left-turn roads by shape and the current difficulty,
            // and prefetches nothing.
            RoadInfo info = RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
            this.m_CurrentRoad.m_ID = info.m_ID;
            this.m_CurrentRoad.m_Obj = BuildRoad(info.m_ID, this.m_CurrentRoadPoint, this.m_CurrentRoadAngle);

            UpdateNextPoint();

            // 创建下一个路块
            m_RoadNum++;
            info = RoadInfoManager.GetSingleton().GetRandomRoad(RoadType.ROAD_LEFT, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(info.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle - 90);

            CollectManager.Instance.QinziStart();
        }
	}

    /// <summary>
    /// While a boss is present and not running away, dismissed or dead, roads stay at the simplest
    /// difficulty. Otherwise the difficulty comes from the random road manager for the current
    /// block count.
    /// </summary>
    private void CalRoadHardLevel()
    {
        var curBoss = BossLogicManager.m_pIns.CurBossLogic;
        if (null != curBoss
            && curBoss.BStatus != BossLogic.BossStatus.StartRunAway
            && curBoss.BStatus != BossLogic.BossStatus.Dismiss
            && curBoss.BStatus != BossLogic.BossStatus.Dead)
        {
            m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
        }
        else
        {
            m_HardLevel = randRoad.GetRoadHardLevel(m_RoadNum);
        }
    }

    /// <summary>
    /// Created lazily on first use by CalRoadHardLevel.
    /// </summary>
    private IRandRoad _randRoad;
    private IRandRoad randRoad {
        get {
            if (null == this._randRoad) {
                this._randRoad = new RoadRandManager();
            }
            return this._randRoad;
        }
    }

	/// <summary>
	/// Builds the block that follows the new current block. PK, Rank, Endless and Level modes use
	/// the prefetched ID when one exists and then prefetch the next ID. The fallback mode first
	/// recomputes the difficulty and then picks a random road of the given type.
	/// </summary>
	void CreateNextRoad(RoadType type){
        if (GameModeControl.Instance.IsInPKMode())
        {
            RoadInfo info;
            // 从预加载队列里面获取路块ID,然后赋予m_NextLeftRoad
            if (cachedRoadID != RoadID.RoadID_None)
            {
                // A fresh ID is drawn only when nothing was prefetched. In that case this branch
                // dequeues two shapes in one call.
                info = RoadInfoManager.GetSingleton().GetRoadInfo(cachedRoadID);
            }
            else
            {
                info = RoadInfoManager.GetSingleton().GetRoadInfo(PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            }
            // The ID prefetched here is the one built on the next advance, so each block is chosen
            // one advance before it appears.
            cachedRoadID = PKRunningLogic.m_pIns.RndRoadID(m_RoadNum, m_QueueShape.Dequeue());
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(this.m_NextLeftRoad.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle);
        }
        else if (GameModeControl.Instance.IsInRankMode() || GameModeControl.Instance.IsInEndlessMode())
        {
            RoadInfo info;
            // 从预加载队列里面获取路块ID,然后赋予m_NextLeftRoad
            if (cachedRoadID != RoadID.RoadID_None)
            {
                info = RoadInfoManager.GetSingleton().GetRoadInfo(cachedRoadID);
            }
            else
            {
                info = RoadInfoManager.GetSingleton().GetRoadInfo(RankConfigManager.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue()));
            }
            cachedRoadID = RankConfigManager.Instance.RndRoadID(m_RoadNum, m_QueueShape.Dequeue());
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(this.m_NextLeftRoad.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle);
        }
        else if (GameModeControl.Instance.IsInLevelMode())
        {
            RoadInfo info;
            // 从预加载队列里面获取路块ID,然后赋予m_NextLeftRoad
            if (cachedRoadID != RoadID.RoadID_None)
            {
                info = RoadInfoManager.GetSingleton().GetRoadInfo(cachedRoadID);
            }
            else
            {
                info = RoadInfoManager.GetSingleton().GetRoadInfo((RoadID)LevelRoadConfigManager.Instance.GetNextRoadId(false));
            }
            cachedRoadID = (RoadID)LevelRoadConfigManager.Instance.GetNextRoadId(false);
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(this.m_NextLeftRoad.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle);
        }
        else 
        {
            // 计算每个路块的难度级别
            CalRoadHardLevel();

            RoadInfo info;
            // Only this branch uses the type argument; the other modes ignore it.
            info = RoadInfoManager.GetSingleton().GetRandomRoad(type, m_RoadNum, m_QueueShape.Dequeue(), m_HardLevel);
            this.m_NextLeftRoad.m_ID = info.m_ID;
            this.m_NextLeftRoad.m_Obj = BuildRoad(this.m_NextLeftRoad.m_ID, this.m_NextLeftRoadPoint, this.m_CurrentRoadAngle);
        }
    }

    /// <summary>
    /// Setting a new ID other than RoadID_None asks RoadInfoManager to preload that road right
    /// away. Setting the same value again does nothing.
    /// </summary>
    private RoadID _cachedRoadID = RoadID.RoadID_None;
    private RoadID cachedRoadID {
        get { return _cachedRoadID; }
        set {
            if (this._cachedRoadID != value) {
                _cachedRoadID = value;
                if (_cachedRoadID != RoadID.RoadID_None) {
                    RoadInfoManager.GetSingleton().PreloadRoadInfo(_cachedRoadID);
                }
            }
        }
    }
    /// <summary>
    /// IDs already built since the last CreateFirstRoad. BuildRoad uses this to strip content from
    /// repeated blocks on boss levels.
    /// </summary>
    private IList<RoadID> roadIdLst = new List<RoadID>();

	#endregion "Create Road"
	/// <summary>
	/// Advancing is skipped while the game is paused or the runner is dead, so no blocks are built
	/// or torn down during those states.
	/// </summary>
	void Update () {
        if (GameUIController.m_pIns.m_PauseGame)
        {
            return;
        }

        // Only the z coordinates are compared. Once the runner's z passes the next block's start,
        // one advance happens; a large jump still advances just one block per frame.
        if (RoleControl.m_pIns.m_bDead)
        {
            return;
        }
		
		// 若角色跑过位置点，则启动向左边的路块开始移动
		if (RoleControl.m_pIns.transform.position.z > this.m_NextLeftRoadPoint.z) {
            // 动态更新道路
            // 0. 此时角色可以转弯，根据角色路线更新道路
            MoveToDirection(ROLE_ACTION.ACTION_NONE);
		}
	}

	/// <summary>
	/// Computes where the block after the current one begins: the current road's left-turn offset,
	/// rotated by m_CurrentRoadAngle around the vertical axis, added to m_CurrentRoadPoint. If the
	/// road info is missing, the old next point stays.
	/// </summary>
	void UpdateNextPoint() {
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(this.m_CurrentRoad.m_ID);
        if (null == roadInfo)
        {
            return;
        }

		// Rotates the builder's own transform so that TransformDirection below applies the yaw.
		// This also leaves the builder rotated afterwards.
		Quaternion rotation = Quaternion.AngleAxis(this.m_CurrentRoadAngle, Vector3.up);
		transform.localRotation = rotation;

		// The offset comes from RoadInfo in the road's local frame. TransformDirection rotates it
		// without applying position or scale.
		Vector3 nextPosOffset = roadInfo.CalLeftTurnVector();
		nextPosOffset = transform.TransformDirection(nextPosOffset);
        this.m_NextLeftRoadPoint = this.m_CurrentRoadPoint + nextPosOffset;
	} 

	//预先保存要销毁的道路
	public void AddToLastObjList(CreateRoadInfo info) {
		// Blocks with no built object are ignored, so a failed BuildRoad (null) never reaches the
		// teardown lists.
		if (info == null || null == info.m_Obj) {
			return;
		}
		
		this.m_LastObjList.Add (info.m_Obj);
	}
	
	/// <summary>
	/// Two-stage teardown: first recycles and destroys what is in m_DestroyObjList, then moves
	/// m_LastObjList there. A block queued at one advance is moved at the next and destroyed at the
	/// one after, so it remains in the scene for two more advances.
	/// </summary>
	void DestroyObj() {
        for (int i = 0; i < this.m_DestroyObjList.Count; i++)
        {
            this.GameObjectList(this.m_DestroyObjList[i]);
        }
        this.m_DestroyObjList.Clear();
		
		// Null entries are dropped while moving, so already destroyed objects are not carried
		// forward.
		for (int j = 0; j < this.m_LastObjList.Count; j ++) {
            if (null == this.m_LastObjList[j])
            {
                continue;
            }
            this.m_DestroyObjList.Add(this.m_LastObjList[j]);
		}
		// 强制清空
		this.m_LastObjList.Clear();
	}
	
	/// <summary>
	/// Returns each child of a block root to the pool, along with the children of any child tagged
	/// with CommonStr.Instance.Empty, then destroys the root itself.
	/// </summary>
	void GameObjectList(GameObject gameobj) {
        if (gameobj == null)
        {
            return;
        }

        // The index never advances, so the loop keeps taking the first child and ends only when
        // the child count reaches zero.
        for (int i = 0; i < gameobj.transform.childCount;)
        {
            Transform child = gameobj.transform.GetChild(i);
            // Children carrying this tag are containers such as coin roots or the section holder.
            // Their own children are recycled one by one before the container itself.
            if (child.CompareTag(CommonStr.Instance.Empty))
            {
                for (int j = 0; j < child.transform.childCount; )
                {
                    MySceneManager.m_pIns.RecycleGameObject(child.GetChild(j).gameObject);
                }
            }
            MySceneManager.m_pIns.RecycleGameObject(child.gameObject);
        }

        // Only the root is destroyed; its former children have already been handed to the pool.
        Destroy(gameobj);
	}
	
	/// <summary>
	/// Advances the track by one block. The order matters: teardown runs before the current block
	/// is queued, the shape queue is refilled before the next block dequeues from it, and the next
	/// point is recomputed before the new block is built there.
	/// </summary>
	public void MoveToDirection(ROLE_ACTION act = ROLE_ACTION.ACTION_NONE) {
        m_RoadNum++;
        // The third block count is reached on the first advance after CreateFirstRoad, and that is
        // when the starting scene object is hidden.
        if (m_RoadNum == 3)
        {
            ScenStartController.Instance.CurSceneStartObj.gameObject.SetActive(false);
        }

        // 1. 销毁上一个道路
		this.DestroyObj();
		//销毁当前道路
		this.AddToLastObjList(this.m_CurrentRoad);

		// 2.获取下一个路块类型
		RoadType nextLeftType = this.randomNextRoadType();
	
		
		// 3.更新道路的起始位置
		this.m_CurrentRoadPoint = this.m_NextLeftRoadPoint;
		// Copy is used here, while CreateNextRoad then overwrites m_NextLeftRoad's fields.
		this.m_CurrentRoad.Copy(this.m_NextLeftRoad);
		
		// Must follow the copy because it reads m_CurrentRoad.m_ID to place the next block.
		this.UpdateNextPoint();
        // 4.创建下一个路块
		this.CreateNextRoad(nextLeftType);
		
	}
	
	/// <summary>
	/// Returns the root of a new block, or null when the ID has no road info. The root receives the
	/// sections and then, depending on repeat status, either only triggers and ornaments or the
	/// full content, before being moved to roadPos at the road's height.
	/// </summary>
	GameObject BuildRoad(RoadID id, Vector3 roadPos, float angle) {
        angle = 0;
        RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(id);
        if (roadInfo == null) {
			Debug.LogWarning("Build Road Can't Find Road Information  " + id );
            return null;
		}

		// Both the block root and the section holder come from the pool. The root is detached so
		// it can be positioned in world space.
		root = MySceneManager.m_pIns.GetEmptyObj();
		root.transform.parent = null;
        GameObject _mcBack = MySceneManager.m_pIns.GetEmptyObj();
        _mcBack.transform.parent = root.transform;
		
		// Running z along the block: a gully before section j adds a gap, the section sits at the
		// current z, then its length is added. For example, lengths 10 and 20 with a gully of 5
		// before section 1 place the sections at z 0 and z 15, ending at 35.
		float zOffset = 0.0f;
		int j = 0;
		for (j = 0; j < roadInfo.m_SectionList.Count; ++j) {
			//创造沟
			if (roadInfo.m_GullyInfoMap.ContainsKey(j)) {
				zOffset += roadInfo.m_GullyInfoMap[j].Value;
			}
			
			RoadSection roadSection = PrefabInterface.m_pIns.getSceneObject(roadInfo.m_SectionList[j].m_type);

            if (null != roadSection)
            {
                RoadSection rsNew = null;
                // 从对象池中获取GameObject
                GameObject obj = MySceneManager.m_pIns.GetGameObj(roadSection.tag);
                if (null != obj)
                {
                    rsNew = obj.GetComponent<RoadSection>();
                }

                // Falls back to a new instance when the pool has nothing for the tag or the pooled
                // object has no RoadSection.
                if (rsNew == null) {
                    rsNew = (RoadSection)(UnityEngine.Object)Instantiate(roadSection,
                        Vector3.zero,
                        Quaternion.identity);
                }

                rsNew.Init();
                rsNew.gameObject.SetActive(true);

				var rsTrans = rsNew.transform;
                // Rotation and scale are reset before parenting so that pooled sections do not
                // keep transforms from their last use.
                rsTrans.position = Vector3.zero;

                rsTrans.rotation = Quaternion.identity;
				rsTrans.localScale = roadInfo.m_SectionList [j].m_localScale;
				rsTrans.parent = _mcBack.transform;
				var pos = rsTrans.localPosition;
				pos.z = zOffset;
				rsTrans.localPosition = pos;
            }
			
			// A section's length is added even when its prefab is missing, so the gaps of later
			// sections stay where the data puts them.
			zOffset += roadInfo.m_SectionList [j].m_length;
		}
		//创造沟
		if (roadInfo.m_GullyInfoMap.ContainsKey (j)) {
			zOffset += roadInfo.m_GullyInfoMap[j].Value;
		}

		// The name joins a running counter with the road ID, for example "ROAD5____" followed by
		// the ID's name.
		root.name = GetRoadID() + "____" + id.ToString();

        // On boss levels, a road ID built earlier since CreateFirstRoad gets only its triggers and
        // ornaments, with no coins, obstacles, items or tricks. Such repeats are not added to
        // roadIdLst again.
        if (this.roadIdLst.Contains(id) && GameModeControl.Instance.IsInLevelMode() &&
            ExLevelGoalType.IsBoss(BoxContentManager.Instance.GetLevelInfo(LevelRoadConfigManager.Instance.CurLevelId).MajorGoal )) {

            _createTrigger(root, roadInfo);

            // 创建路块装饰
            _createRoadOrnamental(root, roadInfo);

		    Quaternion theRotation = Quaternion.AngleAxis(angle, Vector3.up);
            root.transform.localRotation = theRotation;

		    // Create Road
            Vector3 pos = roadPos;
            pos.y = roadInfo.roadHeight;
            pos.z = roadPos.z;

            // Content was placed before this move, so children travel with the root when it is set
            // to the block position.
            root.transform.position = pos;
        }
        else
        {
		 //coin
            _createCoins(root, roadInfo);

		    //trigger
            _createTrigger(root, roadInfo);
		
		    //create Obstacle
            _createObstacle(root, roadInfo);

            //create RoadSideMonster
            _createRoadSideMonster(root, roadInfo);

		    //create SceneItem
            _createSpecifiedSceneItem(root, roadInfo);

            //create StudyItem
            _createSpecifiedStudyItem(root, roadInfo);

            //create AccelerateTrick
            _createAccelerateTrick(root, roadInfo);

            //create DecelerateTrick
            _createDecelerateTrick(root, roadInfo);

            //create BounceTrick
            _createBounceTrick(root, roadInfo);

            //create MudTrick
            _createMudTrick(root, roadInfo);

            //create RoadOrnamental
            _createRoadOrnamental(root, roadInfo);

		    //create MultiLayerRoad
		    _createMultiRoad(root,roadInfo);

		    //create BendRoad
		    _createBendRoad(root,roadInfo);

		    Quaternion theRotation = Quaternion.AngleAxis(angle, Vector3.up);
		    root.transform.localRotation = theRotation;
		
		    // Create Road
		    Vector3 pos = roadPos;
		    pos.y = roadInfo.roadHeight;
		    pos.z = roadPos.z;

		    root.transform.position = pos;

            // add to created list
            this.roadIdLst.Add(id);
        }

		return root;
	}

	//创建加速块
	void _createAccelerateTrick(GameObject root,RoadInfo info){
		// One trick per configured entry, taken from the pool or instantiated. The collider is
		// re-enabled because pooled objects may come back with it off.
		for(int i = 0;i<info.m_AccelerateTrickInfoList.Count;i++){
			AccelerateTrick accelerateTrickPrefab = PrefabInterface.m_pIns.AccelerateTrickPrefab;
			GameObject obj = MySceneManager.m_pIns.GetGameObj(accelerateTrickPrefab.gameObject.tag);
			AccelerateTrick accelerateTrick = null;
			if(obj == null){
				accelerateTrick = (AccelerateTrick)(UnityEngine.Object)Instantiate(accelerateTrickPrefab,
				                      Vector3.zero,
				                      accelerateTrickPrefab.transform.localRotation);
				obj = accelerateTrick.gameObject;
			}else{
				accelerateTrick = obj.GetComponent<AccelerateTrick>();
			}
			obj.SetActive(true);
			// Throws if the trick has no BoxCollider anywhere in its children.
			obj.GetComponentInChildren<BoxCollider>().enabled = true;
			accelerateTrick.Init(TrickConfig.Instance.AccelerateTrickInfoMap[info.m_AccelerateTrickInfoList[i].Type]);
            obj.transform.position = info.m_AccelerateTrickInfoList[i].Pos;
            obj.transform.rotation = Quaternion.Euler(info.m_AccelerateTrickInfoList[i].Rot);
            obj.transform.parent = root.transform;
		}
	}

	//创建减速块
	void _createDecelerateTrick(GameObject root,RoadInfo info){
		// Same pattern as the accelerate tricks, using the decelerate prefab and the decelerate
		// settings map.
		for(int i = 0;i<info.m_DecelerateTrickInfoList.Count;i++){
			DecelerateTrick decelerateTrickPrefab = PrefabInterface.m_pIns.DecelerateTrickPrefab;
			GameObject obj = MySceneManager.m_pIns.GetGameObj(decelerateTrickPrefab.gameObject.tag);
            DecelerateTrick decelerateTrick = null;
            if (obj == null)
            {
                decelerateTrick = (DecelerateTrick)(UnityEngine.Object)Instantiate(decelerateTrickPrefab,
                                      Vector3.zero,
                                      decelerateTrickPrefab.transform.localRotation);
                obj = decelerateTrick.gameObject;
            }
            else
            {
                decelerateTrick = obj.GetComponent<DecelerateTrick>();
            }
            obj.SetActive(true);
            obj.GetComponentInChildren<BoxCollider>().enabled = true;
            decelerateTrick.Init(TrickConfig.Instance.DecelerateTrickInfoMap[info.m_DecelerateTrickInfoList[i].Type]);
            obj.transform.position = info.m_DecelerateTrickInfoList[i].Pos;
            obj.transform.rotation = Quaternion.Euler(info.m_DecelerateTrickInfoList[i].Rot);
            obj.transform.parent = root.transform;
		}
	}

	//创建弹跳块
	void _createBounceTrick(GameObject root,RoadInfo info){
		// A negative Speed selects the de-bounce prefab, otherwise the normal bounce prefab is
		// used. Both are pooled under their own tags.
		for(int i = 0;i <info.m_BounceTrickInfoList.Count;i++){
            BounceTrick bounceTrickPrefab = null;
            BounceTrickInfo bouceTrickInfo = info.m_BounceTrickInfoList[i];
            if (bouceTrickInfo.Speed < 0)
            {
                bounceTrickPrefab = PrefabInterface.m_pIns.DeBounceTrickPrefab;
            }
            else 
            {
                bounceTrickPrefab = PrefabInterface.m_pIns.BounceTrickPrefab;
            }
            GameObject obj = MySceneManager.m_pIns.GetGameObj(bounceTrickPrefab.gameObject.tag);
            BounceTrick bounceTrick = null;
            if (null == obj)
            {
                bounceTrick = (BounceTrick)Instantiate(bounceTrickPrefab, Vector3.zero, bounceTrickPrefab.transform.localRotation);
                obj = bounceTrick.gameObject;
            }
            else 
            {
                bounceTrick = obj.GetComponent<BounceTrick>();
            }
            obj.SetActive(true);
            obj.GetComponentInChildren<BoxCollider>().enabled = true;
            obj.transform.position = info.m_BounceTrickInfoList[i].Pos;
            obj.transform.localEulerAngles = info.m_BounceTrickInfoList[i].Rot;
            obj.transform.parent = root.transform;
            // Initialized with the entry itself rather than a TrickConfig lookup, after the
            // transform has been set.
            bounceTrick.Init(bouceTrickInfo);
		}
	}

	//创建泥泞块
	void _createMudTrick(GameObject root,RoadInfo info){
		// Same pattern as the accelerate tricks, using the mud prefab and the mud settings map.
		for(int i = 0;i<info.m_MudTrickInfoList.Count;i++){
			MudTrp mudTrickPrefab = PrefabInterface.m_pIns.MudTrickPrefab;
			GameObject obj = MySceneManager.m_pIns.GetGameObj(mudTrickPrefab.gameObject.tag);
            MudTrp mudTrick = null;
            if (obj == null)
            {
                mudTrick = (MudTrp)(UnityEngine.Object)Instantiate(mudTrickPrefab,
                                      Vector3.zero,
                                      mudTrickPrefab.transform.localRotation);
                obj = mudTrick.gameObject;
            }
            else
            {
                mudTrick = obj.GetComponent<MudTrp>();
            }
            obj.SetActive(true);
            obj.GetComponentInChildren<BoxCollider>().enabled = true;
            mudTrick.Init(TrickConfig.Instance.MudTrickInfoMap[info.m_MudTrickInfoList[i].Type]);
            obj.transform.position = info.m_MudTrickInfoList[i].Pos;
            obj.transform.rotation = Quaternion.Euler(info.m_MudTrickInfoList[i].Rot);
            obj.transform.parent = root.transform;
		}
	}

	//创建多层路块
	void _createMultiRoad(GameObject root,RoadInfo info){
        // Extra road sections at configured positions. Entries whose prefab is missing are logged
        // and skipped.
        for (int i = 0; i < info.MultiLayerRoadSectionList.Count; i++)
        {
            RoadSection roadSection = PrefabInterface.m_pIns.GetMultiRoadSecPrefab(info.MultiLayerRoadSectionList[i].SecType);
            if (null == roadSection)
            {
                Debug.LogError("Prefab MultiRoadSection Is Null!!!");
                continue;
            }

            RoadSection multiRoadSec = null;
            GameObject obj = MySceneManager.m_pIns.GetGameObj(roadSection.tag);
            if (null != obj)
            {
                multiRoadSec = obj.GetComponent<RoadSection>();
            }

            if (null == multiRoadSec)
            {
                multiRoadSec = (RoadSection)(UnityEngine.Object)Instantiate(roadSection,
                    Vector3.zero,
                    roadSection.transform.localRotation);
            }
            multiRoadSec.Init();
            multiRoadSec.gameObject.SetActive(true);
            multiRoadSec.transform.position = info.MultiLayerRoadSectionList[i].Pos;
            multiRoadSec.transform.rotation = Quaternion.Euler(info.MultiLayerRoadSectionList[i].Rot);
            multiRoadSec.transform.parent = root.transform;
            // INVALID_POSITION_VALUE in x or y marks a scale that is not set, in which case the
            // prefab's own scale is kept.
            if (info.MultiLayerRoadSectionList[i].Scale.x != Constant.INVALID_POSITION_VALUE
                && info.MultiLayerRoadSectionList[i].Scale.y != Constant.INVALID_POSITION_VALUE)
            {
                multiRoadSec.transform.localScale = info.MultiLayerRoadSectionList[i].Scale;
            }
        }
	}

	//生成转弯路块
	void _createBendRoad(GameObject root,RoadInfo info){
		// Bend sections copy their curve settings into any RoadFollowPoint they contain, so the
		// runner follows the bend.
		for(int i=0;i<info.BendRoadSectionList.Count;i++){
			GameObject roadSection = PrefabInterface.m_pIns.GetBendRoadSecPrefab(info.BendRoadSectionList[i].BendType);
            if (null == roadSection)
            {
                Debug.LogError("Prefab BenRoadSection Is Null!!!");
                continue;
            }
			GameObject obj = MySceneManager.m_pIns.GetGameObj(roadSection.tag);
			if(null == obj){
				obj = Instantiate (roadSection, Vector3.zero, roadSection.transform.localRotation) as GameObject;
			}
			obj.SetActive(true);
			// Bend prefabs without a RoadFollowPoint are still placed, just without curve
			// settings.
			RoadFollowPoint fp = obj.GetComponentInChildren<RoadFollowPoint>();
			if(null != fp){
				fp.CriticalValue = info.BendRoadSectionList[i].CriticalValue;
				fp.CurveType = info.BendRoadSectionList[i].CurveType;
				fp.ThenRowType = info.BendRoadSectionList[i].ThenRowType;
				fp.CurFollowType = info.BendRoadSectionList[i].CurFollowType;	
			}
			obj.transform.position = info.BendRoadSectionList[i].Pos;
			obj.transform.rotation = Quaternion.Euler(info.BendRoadSectionList[i].Rot);
			obj.transform.parent = root.transform;
		}
	}

	// 道路位置理应由固定的值，不必手动配置
	//创建下一个路径
	public void CreateBendRoad(RoadInfo info){
		// Only fills the pool: if no pooled object exists, a new instance is created and handed
		// straight back to recycling. Nothing is positioned or parented here.
		for(int i=0;i<info.BendRoadSectionList.Count;i++){
			GameObject roadSection = PrefabInterface.m_pIns.GetBendRoadSecPrefab(info.BendRoadSectionList[i].BendType);
            if (null == roadSection)
            {
                continue;
            }
			GameObject obj = MySceneManager.m_pIns.GetGameObj(roadSection.tag);
			if(null == obj){
				obj = Instantiate (roadSection, Vector3.zero, roadSection.transform.localRotation) as GameObject;
                MySceneManager.m_pIns.RecycleGameObject(obj);
			}
		}
	}

    /// <summary>
    /// Side monsters are initialized with their AI type before being activated and placed.
    /// </summary>
    void _createRoadSideMonster(GameObject root, RoadInfo info)
    {
        for (int i = 0; i < info.RoadSideMonsterInfoLst.Count;++i )
        {
            GameObject monster = PrefabInterface.m_pIns.GetRoadSideMonster((int)info.RoadSideMonsterInfoLst[i].RoadSideMonsterType);
            GameObject obj = MySceneManager.m_pIns.GetGameObj(monster.tag);
            if (null == obj)
            {
                obj = Instantiate(monster, Vector3.zero, monster.transform.localRotation) as GameObject;
            }
            // Throws if the monster has no RoadMonsterTypeBase component.
            obj.GetComponent<RoadMonsterTypeBase>().Init(info.RoadSideMonsterInfoLst[i].AIType);
            obj.SetActive(true);


            
            obj.transform.position = info.RoadSideMonsterInfoLst[i].Pos;
            obj.transform.rotation = Quaternion.Euler (info.RoadSideMonsterInfoLst[i].Rot);
            obj.transform.parent = root.transform;

            RoadSideMonsterInfo monsterInfo = info.RoadSideMonsterInfoLst[i];
            // The scale is applied only when the x and y entries are not the
            // INVALID_POSITION_VALUE sentinel.
            if (monsterInfo.Scale.x != Constant.INVALID_POSITION_VALUE
                && monsterInfo.Scale.y != Constant.INVALID_POSITION_VALUE)
            {
                obj.transform.localScale =info.RoadSideMonsterInfoLst[i].Scale; 
            } 
        }
    }
	// 创建道路障碍
	public void _createObstacle(GameObject root,RoadInfo info) {    
		// Unpacks each obstacle entry into CreateObstacle, which is also public for placing single
		// obstacles.
		for (int i = 0; i < info.ObstacleInfoLst.Count; i++) 
        {
            CreateObstacle(root, info.ObstacleInfoLst[i].ObstacleType, info.ObstacleInfoLst[i].Pos,
                info.ObstacleInfoLst[i].Rot, info.ObstacleInfoLst[i].Scale,info.ObstacleInfoLst[i].CurAnimType);
		}
	}
    /// <summary>
    /// Returns null when no prefab exists for the type. With a null root the obstacle stays
    /// unparented.
    /// </summary>
    public GameObject CreateObstacle(GameObject root, ObstacleType obstacleType, Vector3 pos, Vector3 rot, Vector3 scale, AnimType animType)
    {
        // 加载预制体
        GameObject prefab = PrefabInterface.m_pIns.getRoadObstacle(obstacleType);
        // Rotation and scale arguments holding the sentinel in x or y are left at the prefab's
        // values.
        if (null == prefab)
        {
            return null;
        }

        GameObject obj =  null;

        obj = MySceneManager.m_pIns.GetGameObj(prefab.tag);
        if (obj == null)
        {
            obj = Instantiate(prefab, Vector3.zero, prefab.transform.localRotation) as GameObject;
        }
        
        ObstacleBase obstaclebase = obj.GetComponent<ObstacleBase>();
        if (null != obstaclebase)
        {
            // Points the obstacle at the runner, checking the root object first and then its
            // children; only the first ObstacleBase found gets the target.
            obstaclebase.SetDestTrans(RoleControl.m_pIns.transform, int.MaxValue);
        }
        else
        {
            obstaclebase = obj.GetComponentInChildren<ObstacleBase>();
            if (null != obstaclebase)
            {
                obstaclebase.SetDestTrans(RoleControl.m_pIns.transform, int.MaxValue);
            }
        }

        obj.SetActive(true);
        obj.transform.position = pos;
        if (rot.x != Constant.INVALID_POSITION_VALUE && rot.y != Constant.INVALID_POSITION_VALUE)
        {
            obj.transform.rotation = Quaternion.Euler(rot);
        }
        if (scale.x != Constant.INVALID_POSITION_VALUE && scale.y != Constant.INVALID_POSITION_VALUE)
        {
            obj.transform.localScale = scale;
        }
        if (null != root)
        {
            obj.transform.parent = root.transform;
        }
        
        // These two tags carry several ObstacleBase parts. The animation type is broadcast to all
        // of them, and every part, not just the first, is targeted at the runner.
        if (obj.CompareTag("Qiaoqiaoban") ||
            obj.CompareTag("Tuteng") 
        )
        {
            obj.BroadcastMessage("msg_setAnimType", animType, SendMessageOptions.DontRequireReceiver);
            ObstacleBase[] ob = obj.GetComponentsInChildren<ObstacleBase>();
            for (int i = 0; i < ob.Length; i++) 
                ob[i].SetDestTrans(RoleControl.m_pIns.transform, int.MaxValue);
        }

        return obj;
    }
	
	//创造 trigger , 当少于2个 trigger时，触发roadsection的合并
	void _createTrigger(GameObject root,RoadInfo info){
		// Places each road block trigger at its configured depth along z, using the prefab's own
		// rotation.
		for(int i =0;i<info.m_RoadBlockList.Count;i++){
			GameObject prefab = PrefabInterface.m_pIns.getRoadBlock(info.m_RoadBlockList[i].GetBlockID());

			GameObject obj = MySceneManager.m_pIns.GetGameObj(prefab.tag);
			if (obj == null) {
                obj = Instantiate(prefab, Vector3.zero, prefab.transform.localRotation) as GameObject;
			} 

			obj.SetActive(true);

            BoxCollider boxcollider = obj.GetComponentInChildren<BoxCollider>();
            boxcollider.enabled = true;

			// Only z comes from the data. x and y are zero in world space before parenting.
			obj.transform.position = new Vector3(0,0,info.m_RoadBlockList[i].m_Depth);
            obj.transform.rotation = prefab.transform.localRotation;
			obj.transform.parent = root.transform;
		}
	}


	//创建金币
	void _createCoins(GameObject root,RoadInfo info){
		// The coin prefab is chosen once per block: the second coin level when extra coins are
		// active, otherwise the first.
		GameObject prefab = null; 
		 
		if (LevelStatistic.m_pIns.UseExCoin)
        {
            prefab = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_TWO);
		} 
		else {
			prefab = PrefabInterface.m_pIns.getCoinPrefab(CoinListLevel.COIN_ONE);
		}

        if (null == prefab)
        {
            return;
        }
        string coinTag = prefab.tag;
        

		// Each coin group gets its own empty container. Groups with no info or no positions are
		// skipped without using a container.
		for(int j = 0;j<info.m_CoinList.Count;j++){
				CoinListInfo coinInfo = info.m_CoinList[j].m_Info;
			if(coinInfo== null || coinInfo.m_PosList.Count == 0){
				continue;
			}
			GameObject coinRoot = MySceneManager.m_pIns.GetEmptyObj();
			for(int i = 0;i<coinInfo.m_PosList.Count;i++){
				GameObject mPrefab = MySceneManager.m_pIns.GetGameObj(coinTag);
                if (null == mPrefab)
                {
                    mPrefab = Instantiate(prefab, coinInfo.m_PosList[i],
					              prefab.transform.localRotation) as GameObject;
                }
                mPrefab.SetActive(true);
                mPrefab.transform.position = coinInfo.m_PosList[i];
                mPrefab.transform.rotation = mPrefab.transform.localRotation;
                mPrefab.transform.parent = coinRoot.transform;

                // Each coin in a group gets a rotation phase 33 degrees past the previous one; the
                // fourth coin (i = 3) gets 99.
                float angle = i * 33;
                mPrefab.SendMessage("SetAngle",angle);
			}
			coinRoot.transform.parent = root.transform;
			coinRoot.transform.localPosition = info.m_CoinList[j].m_Pos;
			// The group is moved to its configured local position and raised by a height that
			// depends on the road's shape type.
			coinRoot.transform.localPosition += new Vector3(0,Common.GetCoinrootHeight(info.m_shapeType),0);
			if (info.m_CoinList[j].Rot.x != Constant.INVALID_POSITION_VALUE && info.m_CoinList[j].Rot.y != Constant.INVALID_POSITION_VALUE)
            {
                coinRoot.transform.localEulerAngles = info.m_CoinList[j].Rot;
            }
			if (info.m_CoinList[j].Scale.x != Constant.INVALID_POSITION_VALUE && info.m_CoinList[j].Scale.y != Constant.INVALID_POSITION_VALUE)
            {
                coinRoot.transform.localScale = info.m_CoinList[j].Scale;
            }
		}
	}

    /// <summary>
    /// Returns an integer from 0 to 13 inclusive.
    /// </summary>
    private int getRandomItemLevelNew()
    {
        return UnityEngine.Random.Range(0, 14);
    }

	//创造道具
	void _createSceneItem(GameObject root,RoadInfo info) {	
		// Places at most one random scene item at the first configured position, and only if
		// RoleLogic allows another item for the current road counter.
		if(info.m_ItemPosList.Count <= 0){
			return;
		}

        // 检测是否超过设置的道具生成数量
        if (!RoleLogic.m_pIns.BeCanCreateItem(this.m_RoadID))
        {
            return;
        }
		
		int type = this.getRandomItemLevelNew();
		
		GameObject prefab= PrefabInterface.m_pIns.GetItem((SceneItemType)type);
		if(null == prefab){
			return;
		}
		
		GameObject obj = MySceneManager.m_pIns.GetGameObj(prefab.tag);
		if(obj == null){
			obj = Instantiate(prefab,info.m_ItemPosList[0],Quaternion.identity) as GameObject;
		}
		obj.SetActive(true);
		obj.transform.position = info.m_ItemPosList[0];
		obj.transform.rotation = Quaternion.identity;
		obj.transform.parent = root.transform;
	}
	
	/// <summary>
	/// Values below 100 map to the value minus one, so type 5 gives index 4. Larger values are
	/// looked up in SITypeIndexPairMap with -1 as the fallback.
	/// </summary>
	public static int GetStudyItemIndex(StudyItemType _siType)
    {
        int num = (int)_siType;
        if (num < 100)
        {
            return num - 1;
        }
        return SITypeIndexPairMap.GetValueByKey<StudyItemType, int>(_siType, -1);
    }

    /// <summary>
    /// Places study items listed on the road. Each is skipped if it is a role chip the player
    /// already has enough of, if it has no prefab index or prefab, or if it fails its rate roll.
    /// </summary>
    void _createSpecifiedStudyItem(GameObject root, RoadInfo info)
    {
        if (info.m_StudyItemInfoLst.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < info.m_StudyItemInfoLst.Count; ++i)
        {
            StudyItemType _siType = info.m_StudyItemInfoLst[i].SIType;

            if (_siType.IsRoleChip())
            {
                // The required chip count is the sum of ChipCountNeed over every hero using this
                // chip whose state is UNLOCK.
                int _needToHaveNum = 0;
                var _idLst = RolePropertyManager.m_pIns.GetHeroTypeByChipType(_siType);

                for (int idx = 0; idx < _idLst.Count; idx++)
                {
                    if (GameRunningData.m_pIns.LoadedHeroInfoMap[_idLst[idx]].RoleRunningInfoObj.HeroState == HERO_STATE.UNLOCK)
                    {
                        _needToHaveNum += RolePropertyManager.m_pIns.GetRoleConfig(_idLst[idx]).ChipCountNeed;
                    }
                }

                if(GameRunningData.m_pIns.CollectionManager.IsEnough(_siType, _needToHaveNum))
                {
                    continue;
                }
            }

            int index = GetStudyItemIndex(_siType);
            if (index == -1)
            {
                continue;
            }
            // The draw is 0 to 99, and the item is kept when the draw is at most Rate. A Rate of
            // 30 keeps 31 of 100 outcomes, and a Rate of 99 or more always keeps it.
            int rndNum = Random.Range(0, 100);
            if (rndNum > info.m_StudyItemInfoLst[i].Rate)
            {
                continue;
            }
            GameObject itemGameObject = PrefabInterface.m_pIns.GetStudyItem(index);
            if (null == itemGameObject)
            {
                continue;
            }
            // The scale argument is all sentinel, so items keep their prefab scale.
            CreateReallyObject(itemGameObject, root.transform, info.m_StudyItemInfoLst[i].ItemPos,
                info.m_StudyItemInfoLst[i].Rot, new Vector3(Constant.INVALID_POSITION_VALUE,
                    Constant.INVALID_POSITION_VALUE, Constant.INVALID_POSITION_VALUE));
        }
    }

    /// <summary>
    /// Spawns a random fruit as a sibling of the given transform, at that transform's local
    /// position.
    /// </summary>
    public GameObject GenerateFruit(Transform _trans)
    {
        StudyItemType _siType = StudyItemTool.RndOneFruit();
        var item = PrefabInterface.m_pIns.GetStudyItem(GetStudyItemIndex(_siType));
        var itemGameObject = MySceneManager.m_pIns.GetGameObj(item.tag);
        if (itemGameObject == null)
        {
            itemGameObject = Instantiate(item) as GameObject;
        }
        itemGameObject.transform.parent = _trans.parent;
        itemGameObject.transform.localPosition = _trans.localPosition;
        itemGameObject.SetActive(true);
        return itemGameObject;
    }

    private int getItemIndex(int _itemType)
    {
        return _itemType;
    }

    /// <summary>
    /// Places scene items from the road data. Types of 100 and above are skipped, and the rest pass
    /// the same 0 to 99 rate roll as study items.
    /// </summary>
    void _createSpecifiedSceneItem(GameObject root, RoadInfo info)
    {
        if (info.m_ItemInfoList.Count <= 0)
        {
            return;
        }

        for (int i = 0; i < info.m_ItemInfoList.Count; ++i)
        {
            int type = info.m_ItemInfoList[i].ItemType;

            //大于等于100是角色碎片
            if (type >= 100)
            {
                continue;
            }

            // Same keep rule as for study items: a draw of at most Rate keeps the item.
            int rndNum = Random.Range(0, 100);
            if (rndNum > info.m_ItemInfoList[i].Rate)
            {
                continue;
            }
            int index = getItemIndex(type);
            GameObject prefab = PrefabInterface.m_pIns.GetItem((SceneItemType)index);
            if (null == prefab)
            {
                continue;
            }
            //创建道具
            CreateReallyObject(prefab, root.transform, info.m_ItemInfoList[i].ItemPos,
                info.m_ItemInfoList[i].Rot, info.m_ItemInfoList[i].Scale);
        }
    }

    /// <summary>
    /// Takes a pooled object by the prefab's tag or instantiates one, then sets world position,
    /// parent, and optionally local rotation and scale. Unlike the other helpers, only x is checked
    /// for the sentinel.
    /// </summary>
    public GameObject CreateReallyObject(GameObject prefab, Transform root, Vector3 pos, Vector3 rot, Vector3 scale)
    {
        GameObject obj = MySceneManager.m_pIns.GetGameObj(prefab.tag);
        if (obj == null)
        {
            obj = Instantiate(prefab, pos, Quaternion.identity) as GameObject;
        }
        obj.SetActive(true);
        obj.transform.position = pos;
        obj.transform.parent = root;
        if (rot.x != Constant.INVALID_POSITION_VALUE)
        {
            obj.transform.localEulerAngles = rot;
        }
        if (scale.x != Constant.INVALID_POSITION_VALUE)
        {
            obj.transform.localScale = scale;
        }
        return obj;
    }

	#region "Road Type Handle" 
    /// <summary>
    /// Shape of the current scene as an int, the starting point for picking the next scene in
    /// CalRoadShapeType. BuildReset resets it from FirstRoadType.
    /// </summary>
    private int curSceneTypeIndex = (int)RoadShapeType.ROAD_WALL;
    /// <summary>
    /// Scene type picked at the last scene change, or -1 after BuildReset.
    /// </summary>
    public int nextSceneTypeIndex = -1;

	
	/// <summary>
	/// Difficulty passed to the random road picker. Only the fallback mode recomputes it, through
	/// CalRoadHardLevel.
	/// </summary>
	private RoadHardLevel m_HardLevel = RoadHardLevel.ROAD_SIMPLE;

    /// <summary>
    /// Backing field for FirstRoadType. It defaults to ROAD_SNOW.
    /// </summary>
    protected RoadShapeType firstRoadType = RoadShapeType.ROAD_SNOW;

	/// <summary>
	/// Refills the shape queue when due and always reports a left road.
	/// </summary>
	RoadType randomNextRoadType() {
        this.CalRoadShapeType();
        return RoadType.ROAD_LEFT;
	}
    /// <summary>
    /// Counts down blocks and, every RoadNumberToChange calls, enqueues exactly that many shapes.
    /// With 7, the first refill keeps the current shape and adds 7 of it; later refills change
    /// scene, adding one transition shape plus 6 of the new shape.
    /// </summary>
    private void CalRoadShapeType()
    {
        roadPassedNum++;
        m_ShapeNum--;
        // m_ShapeNum starts at 0, so the first call drops it to -1 and refills at once.
        if (m_ShapeNum <= 0)
        {
            m_ShapeNum = RoadNumberToChange;

            // Only the first refill after a reset has roadPassedNum below RoadNumberToChange.
            // Afterwards both counters reach the limit together, so every later refill takes the
            // scene-change branch.
            if (roadPassedNum < RoadNumberToChange)
            {
                // Outside rank mode, ROAD_LOW is replaced by ROAD_HIGH, as the original comment
                // notes that the lowland has no separate design.
                if (curRoadType == RoadShapeType.ROAD_LOW
                    && !GameModeControl.Instance.IsInRankMode())
                {//低地没有多余的设计，沙漠都一样
                    curRoadType = RoadShapeType.ROAD_HIGH;
                }

                if (curRoadType == RoadShapeType.ROAD_WALL || curRoadType == RoadShapeType.ROAD_HIGH
                    || curRoadType == RoadShapeType.ROAD_SNOW || curRoadType == RoadShapeType.ROAD_LOW
                    )
                {

                    // Shapes are queued only for these four types. Any other current type adds
                    // nothing in this branch.
                    for (int i = 0; i < RoadNumberToChange; i++)
                    {
                        m_QueueShape.Enqueue(curRoadType);
                    }
                }
            }
            else
            {
                // Scene change: the next scene is picked from the current one, with ROAD_LOW
                // swapped for ROAD_SNOW outside rank mode, or for ROAD_WALL when the current shape
                // is ROAD_HIGH.
                roadPassedNum = 0;
                nextSceneTypeIndex = SceneTools.m_pIns.RandNextSceneList(curSceneTypeIndex);
                if (nextSceneTypeIndex == (int)RoadShapeType.ROAD_LOW && !GameModeControl.Instance.IsInRankMode())
                {//低地没有多余的设计，沙漠都一样
                    nextSceneTypeIndex = (int)RoadShapeType.ROAD_SNOW;
                    if (curRoadType == RoadShapeType.ROAD_HIGH)
                    {
                        nextSceneTypeIndex = (int)RoadShapeType.ROAD_WALL;
                    }

                }

                // The first queued block is a transition shape between the old and new scenes. The
                // loop then adds RoadNumberToChange - 1 blocks of the new shape.
                m_QueueShape.Enqueue(ExMethod.GetTransType((RoadShapeType)curSceneTypeIndex, (RoadShapeType)nextSceneTypeIndex));

                RoadShapeType tmpShape = (RoadShapeType)nextSceneTypeIndex;
                int _roadNum = RoadNumberToChange;
                for (int i = 0; i < _roadNum - 1; i++)
                {
                    m_QueueShape.Enqueue(tmpShape);
                }

                curRoadType = tmpShape;
                curSceneTypeIndex = nextSceneTypeIndex;
            }
        }
    }
	#endregion "Random Create Road"

    /// <summary>
    /// Aligns the scene index with FirstRoadType before a run. Outside level mode, ROAD_LOW is
    /// swapped for ROAD_HIGH, or for ROAD_WALL when curRoadType is ROAD_HIGH; the FirstRoadType
    /// setter also rewrites curRoadType, which the following check reads.
    /// </summary>
    public void BuildReset()
    {
        if (FirstRoadType == RoadShapeType.ROAD_LOW
            && !GameModeControl.Instance.IsInLevelMode())
        {//低地没有多余的设计，沙漠都一样
            //还有绿色的高地
            FirstRoadType = RoadShapeType.ROAD_HIGH;
            if (curRoadType == RoadShapeType.ROAD_HIGH) {
                FirstRoadType = RoadShapeType.ROAD_WALL;
            }
            
        }
        // nextSceneTypeIndex returns to -1 so no scene is marked as picked until the next scene
        // change.
        curSceneTypeIndex = (int)FirstRoadType;
        nextSceneTypeIndex = -1;
    }

    /// <summary>
    /// Goes through the property, so listeners hear only real changes.
    /// </summary>
    public void EnableHelpCollider(bool able)
    {
        m_bEnableHelpCollider = able;
    }

    public CreateRoadInfo GetCurrentRoad()
    {
        return m_CurrentRoad;
    }

    /// <summary>
    /// Immediately recycles and destroys every tracked block: both teardown stages and the current
    /// and next blocks, then resets counters and the condition controller.
    /// </summary>
    public void ClearAllRoads()
    {
        this.callGameObjectList(this.m_LastObjList);
        this.m_LastObjList.Clear();

        this.callGameObjectList(this.m_DestroyObjList);
        this.m_DestroyObjList.Clear();

        this.callGameObjectList(this.m_CurrentRoad.m_Obj);
        this.callGameObjectList(this.m_NextLeftRoad.m_Obj);

        // Reset runs after the teardown because it clears the counters that the next run restarts
        // from.
        Reset();

        ConditionController.m_pIns.ResetAllCondition();
    }

    /// <summary>
    /// Tears down each non-null block root in the list. The caller clears the list afterwards.
    /// </summary>
    private void callGameObjectList(List<GameObject> objLst) {
        for(int i=0; i<objLst.Count; i++) {
            if (null == objLst[i])
            {
                continue;
            }
            this.GameObjectList(objLst[i]);
        }
    }
    private void callGameObjectList(GameObject obj) {
        if (null != obj) {
            GameObjectList(obj);
        }
    }

    /// <summary>
    /// Ornaments set their own placement: each is passed its entry and the block root to Init.
    /// Entries whose prefab is missing are skipped.
    /// </summary>
    private void _createRoadOrnamental(GameObject root, RoadInfo info) {
        for (int i = 0; i < info.RoadOrnamentalInfoList.Count; i++) {
            
            var singleInfo = info.RoadOrnamentalInfoList[i];
            var singleKeyPrefab = PrefabInterface.m_pIns.GetRoadOrnamentalPrefab(singleInfo.RoadOramentType);
            if (null == singleKeyPrefab) {
                continue;
            }


            // Pooled ornaments are reused by the prefab's tag. A pooled object without
            // RoadOrnamentalBase is left uninitialized.
            var rootObj = MySceneManager.m_pIns.GetGameObj(singleKeyPrefab.gameObject.tag);
            RoadOrnamentalBase singleOrn = null;
            if (null != rootObj) {
                singleOrn = rootObj.GetComponent<RoadOrnamentalBase>();
            } else {
                singleOrn = Instantiate(singleKeyPrefab, Vector3.zero, singleKeyPrefab.transform.localRotation);
                rootObj = singleOrn.gameObject;
            }

            if (null != singleOrn) {
                singleOrn.Init(singleInfo, root.transform);
            }
        }

    }

    #region - my logic

    /// <summary>
    /// Setting the first shape also sets curRoadType, so the shape logic starts from the new value.
    /// </summary>
    public RoadShapeType FirstRoadType {
        get { return this.firstRoadType; }
        set {
            this.firstRoadType = value;
            this.curRoadType = this.firstRoadType;
        }
    }

    /// <summary>
    /// Copy of FirstRoadType taken in Awake, used by RestoreFirstRoadType.
    /// </summary>
    public RoadShapeType FirstRoadTypeBak { get; private set; }

    /// <summary>
    /// Restores the Awake value unless the backup equals the enum's default value, in which case
    /// FirstRoadType is left unchanged.
    /// </summary>
    public void RestoreFirstRoadType() {
        if (this.FirstRoadTypeBak != default(RoadShapeType)) {
            this.FirstRoadType = this.FirstRoadTypeBak;
        }
    }

    #endregion


	/// <summary>
	/// Block size for shape changes, shared by all builders. It sets both the refill period and how
	/// many shapes each refill queues.
	/// </summary>
	public static int RoadNumberToChange = 7;
} 
