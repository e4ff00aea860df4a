/// <summary>
/// Keeps one active start-scene object per road shape type and parks the others, deactivated, in a
/// dictionary keyed by type. Init swaps the active object when the requested type differs from the
/// current one, taking it from the dictionary or else loading and instantiating a prefab named
/// after the type. ProloadAllGameStartObj can fill the dictionary ahead of time from every prefab
/// in the same folder. Listeners of OnStartSceneTypeChangeEvent hear each type switch.
/// </summary>
public class ScenStartController
{
    public static ScenStartController Instance { get { return Singleton<ScenStartController>.Instance; } }
    //---------------------------------------------------单例类
    private ScenStartController()
    {
        // Holds only inactive objects: Init removes an object from it when activating it and puts
        // it back when another type takes over.
        raodShapeTypeSceneStartObjMap = new System.Collections.Generic.Dictionary<RoadShapeType, SceneStartObj>();
    }

    protected RoadShapeType curStartSceneType;
    public event System.Action<RoadShapeType> OnStartSceneTypeChangeEvent;
    public RoadShapeType CurStartSceneType
    {
        get
        {
            return curStartSceneType;
        }
        private set
        {
            curStartSceneType = value;
            // The event fires on every assignment, but Init only assigns when nothing is active
            // yet or the type differs.
            if (OnStartSceneTypeChangeEvent != null)
            {
                OnStartSceneTypeChangeEvent(curStartSceneType);
            }
        }
    }

    protected SceneStartObj curSceneStartObj;
    public SceneStartObj CurSceneStartObj 
    {
        get
        {
            return curSceneStartObj;
        }
    }
    protected System.Collections.Generic.IDictionary<RoadShapeType, SceneStartObj> raodShapeTypeSceneStartObjMap;

    /// <summary>
    /// Init
    /// </summary>
    public void Init(RoadShapeType _firstRoadType, System.Action<SceneStartObj> _callback)
    {
        ConditionController.m_pIns.OnSceneTypeChange(_firstRoadType);

        // The swap runs on the first call or when the type changes; repeating the same type skips
        // to reactivating and resetting the current object, and the callback is not invoked.
        if (curSceneStartObj == null || CurStartSceneType != _firstRoadType)
        {
            if (curSceneStartObj != null)
            {
                // Dictionary.Add throws if this type is already stored, so the outgoing object
                // must not already be in the map.
                raodShapeTypeSceneStartObjMap.Add(CurStartSceneType, curSceneStartObj);
                curSceneStartObj.gameObject.SetActive(false);
            }

            CurStartSceneType = _firstRoadType;
			if (raodShapeTypeSceneStartObjMap.ContainsKey (CurStartSceneType)) 
			{	
				curSceneStartObj = raodShapeTypeSceneStartObjMap[CurStartSceneType];
				raodShapeTypeSceneStartObjMap.Remove(CurStartSceneType);
				curSceneStartObj.gameObject.SetActive(true);
			}
			else 
			{	
				// The prefab path is the folder plus the enum name, so type X loads
				// SceneStartObj_X.
				SceneStartObj startObj= UnityEngine.Resources.Load<SceneStartObj>("Prefabs/SceneStartObj/SceneStartObj_" + CurStartSceneType.ToString());
				this.curSceneStartObj = UnityEngine.Object.Instantiate <SceneStartObj>(startObj); 
				startObj=null;
			}
            curSceneStartObj.Init();
            if (_callback != null)
            {
                _callback(curSceneStartObj);
            }
        }
        curSceneStartObj.gameObject.SetActive(true);
        CurSceneStartObj.Reset();

    }
    public void ProloadAllGameStartObj() 
    {
        var goos = UnityEngine.Resources.LoadAll<SceneStartObj>("Prefabs/SceneStartObj/");
        for (int i = 0; i < goos.Length; i++)
        {
            // Recovers the key by stripping the prefix from the asset name, so each prefab name
            // must end in a valid RoadShapeType name, and two prefabs of one type make Add throw.
            RoadShapeType _roadShapeType = ExMethod.Convert2EnumType<RoadShapeType>(goos[i].name.Replace("SceneStartObj_", string.Empty));
            SceneStartObj _sceneStartObjIns = UnityEngine.Object.Instantiate (goos[i]);
            _sceneStartObjIns.gameObject.SetActive(false);
            raodShapeTypeSceneStartObjMap.Add(_roadShapeType,_sceneStartObjIns);
        }
        // Asks Unity to release loaded assets that nothing references any more.
        UnityEngine.Resources.UnloadUnusedAssets();
    }
}
