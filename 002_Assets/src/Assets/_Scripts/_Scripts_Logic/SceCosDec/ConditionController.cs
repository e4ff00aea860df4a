/*
 * Switches the scene look between normal, sea, snow, beach and portal conditions. Each
 * Set…Condition method records CurSceneType, toggles the snow, water and sea effects, and sets the
 * camera's field of view and pitch. Most of them call OnSceneTypeChange, which picks a SceneConfig
 * for the road type from GameConfig. setSceneConfig then applies it to clouds, skybox, fog,
 * ambient light, bloom and the vista camera. The instance is a persistent singleton, and
 * HTLiquidSpriteSheet reads its WaterLiquid to decide whether to animate.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 每日轮变天空
/// </summary>
public class ConditionController : MonoBehaviour {
    /// <summary>
    /// A value of 0 or more replaces the random pick with ThemeIndex modulo the list size; with
    /// DoNext set, it advances by one on every pick.
    /// </summary>
    public int ThemeIndex;
    public bool DoNext = false;
    public static ConditionController m_pIns = null;
    public GameObject StarAll;
    [SerializeField]
    private GameObject[] clouds;

    [SerializeField]
    protected Light roleLight;

    [SerializeField]
    protected Material mat_Clouds;

    //水面 
    [HideInInspector]
    public GameObject m_pWaterRoot;

    [HideInInspector]
    public GameObject WaterLiquid;

    public GameObject[] SeaEffect;

    /// <summary>
    /// 摄像机
    /// </summary>
    public Camera visCamera;
    
    /// <summary>
    /// 太空摄像机
    /// </summary>
    protected VistaCameraController vistaCameraController;



    /// <summary>
    /// 控制摄像机上层Clouds产生幻彩视效
    /// </summary>
    public VistaCameraController VistaCameraController { get { if (null == vistaCameraController) { vistaCameraController = visCamera.GetComponent<VistaCameraController>(); } return vistaCameraController; } }

    /// <summary>
    /// 当前正在用的场景Type
    /// </summary>
    public SceneType CurSceneType
    {
        private set;
        get;
    }

    [SerializeField]
    private GameObject snowEff;

    #region 设置面板动态灯光
    public void SetRoleLightOnPannelIn(PANEL_NAME _panelName = PANEL_NAME.UPGRADE_PANEL)
    {
        // The default rotation matches PKCONTRASTPANEL. The kitchen panel turns the light 180
        // degrees in yaw (-117.7 + 180 = 62.3).
        Quaternion q = Quaternion.Euler(new Vector3(34f, -117.7f,-44.5f));
        switch(_panelName)
        {
            case PANEL_NAME.PKCONTRASTPANEL:
                q = Quaternion.Euler(new Vector3(34f, -117.7f, -44.5f));
                break;
            case PANEL_NAME.PAN_KITCHEN:
                q = Quaternion.Euler(new Vector3(34f, 62.3f, -44.5f));
                break;
        }
        roleLight.transform.rotation = q;
    }
    #endregion

    #region 基本方法
    void Awake()
    {
        m_pIns = this;
        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        // From here on, snow visibility follows the running state through RefreshSnowEff.
        GameRunningData.m_pIns.OnRunningStateChanged += RefreshSnowEff;
    }
    #endregion

    #region Init
    public void OnSceneTypeChange(RoadShapeType _curRoadShapeType)
    {
        if (!Singleton<GameConfig>.Instance.SceneSkyDataMap.ContainsKey(_curRoadShapeType)) { return; }
        List<SceneConfig> list = Singleton<GameConfig>.Instance.SceneSkyDataMap[_curRoadShapeType];
        int index = UnityEngine.Random.Range(0, list.Count);
        if (ThemeIndex >= 0)
        {
            index = ThemeIndex % list.Count;
            if(DoNext)
            {
                ThemeIndex++;
            }
        }
        if(Singleton<GameModeControl>.Instance.IsInLevelMode())
        {
            // The level's initial scene type overrides the pick only when playing the level right
            // after the recorded progress (for example, progress 4 and level 5). In that case the
            // first matching config is used.
            if(Singleton<LevelRoadConfigManager>.Instance.CurLevelId == (int)(Singleton<LevelRunningInfoManager>.Instance.LevelProgress + 1) )
            {
                LevelConfig levelconfig = Singleton<BoxContentManager>.Instance.GetLevelInfo(Singleton<LevelRoadConfigManager>.Instance.CurLevelId);
                for (int i = 0; i < list.Count; ++i)
                {
                    if (list[i].SceneType == levelconfig.InitSceneType)
                    {
                        index = i;
                        break;
                    }
                }
            }
        }
        VistaCameraController.CurRoadShapType = _curRoadShapeType;
        setSceneConfig(list[index]);

        // Sea effects are switched off for every road type and turned back on only by
        // SetSeaCondition.
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
        // SetSeaCondition sets CurSceneType to Sea before calling back into this method, which
        // ends the recursion on the second pass. That second pass picks a config again.
        if (_curRoadShapeType == RoadShapeType.ROAD_HIGH && CurSceneType != SceneType.Sea)
        {
            SetSeaCondition();
        }
    }

    private void setSceneConfig( SceneConfig _config)
    {

        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].SetActive(false);
        }
        // The clouds array is indexed by the WeatherType value, so its order must follow that
        // enum. Every other cloud object is disabled first.
        clouds[(int)_config.WeatherType].SetActive(true);

        VistaCameraController.CloudChild = clouds[(int)_config.WeatherType].transform.GetChild(0).gameObject;

        VistaCameraController.CurSkyScaleConfig = _config.MatScale;
        VistaCameraController.UpSkyScaleConfig = _config.UpMatScale;

        if (clouds[(int)_config.WeatherType].transform.GetChild(0))
        {
            StarAll.SetActive(_config.WeatherType == WeatherType.Night);
        }

        // These values are written to the skybox material held in RenderSettings, so every camera
        // drawing the skybox shows the change.
        RenderSettings.skybox.SetColor ( "_Color1" , _config.MatColorA );
        RenderSettings.skybox.SetColor ( "_Color2" , _config.MatColorB );
        RenderSettings.skybox.SetFloat("_Scale", _config.MatScale);
        RenderSettings.skybox.SetFloat("_Offset", _config.MatOffset );

        RenderSettings.fogColor = _config.FogColor;
        RenderSettings.fogStartDistance = _config.FogStart;
        RenderSettings.fogEndDistance = _config.FogEnd;

        RenderSettings.ambientSkyColor = _config.AmbSkyColor;
        RenderSettings.ambientEquatorColor = _config.AmbEquatorColor;
        RenderSettings.ambientGroundColor = _config.AmbGroundColor;

        CameraFocus.m_pIns.m_Bloom.threshold = _config.BloomThreshold;
        CameraFocus.m_pIns.m_Bloom.intensity = _config.BloomIntensity;

        mat_Clouds.SetColor("_Color", _config.BigCloudColor);
    }
    #endregion

    #region Public Method
    public void ResetAllCondition()
    {
        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
    }
    /// <summary>
    /// 传送门状态
    /// </summary>
    public void SetPortalCondition()
    {
        snowEff.SetActive(false);
        CurSceneType = SceneType.OutSpace;
        for (int i = 0; i < clouds.Length; i++)
        {
            clouds[i].SetActive(false);
        }

        // If several portal configs are Night, the last one in the list is used.
        SceneConfig targetConfig=null;
        List<SceneConfig> list = Singleton<GameConfig>.Instance.SceneSkyDataMap[RoadShapeType.ROAD_PORTAL];
        for(int i=0;i<list.Count;i++)
        {
            if(list[i].WeatherType == WeatherType.Night)
            {
                targetConfig = list[i];
            }
        }
        setSceneConfig(targetConfig);
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
            CameraFocus.m_pIns.ChangePortalQua();

        for (int i = 0; i < SeaEffect.Length; i++)
        {
            SeaEffect[i].SetActive(false);
        }
        // Each condition sets its own view: 65 for portal, 70 for normal, snow and beach, and 101
        // with a 6-degree pitch for sea.
        visCamera.fieldOfView = 65;
        visCamera.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    public void SetNormalCondition()
    {
        Singleton<AchieveCollectManager>.Instance.MonitorThroughRainbowRoad();
        
        snowEff.SetActive(false);
        CurSceneType = SceneType.Normal;
        OnSceneTypeChange(RoadShapeType.ROAD_WALL);
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
            CameraFocus.m_pIns.ChangeNormalQua();

        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    public void SetSeaCondition()
    {
        Singleton<AchieveCollectManager>.Instance.MonitorThroughRainbowRoad();
        CurSceneType = SceneType.Sea;
        snowEff.SetActive(false);
        OnSceneTypeChange(RoadShapeType.ROAD_HIGH);
        // The water prefab is loaded from Resources only once and then reused; hideWaterRoot only
        // deactivates it.
        if (WaterLiquid == null)
        {
            WaterLiquid = (GameObject)Instantiate((GameObject)Resources.Load("Prefabs/WaterLiquid"));
        }
        WaterLiquid.SetActive(true);
        if (CameraFocus.m_pIns != null)
            CameraFocus.m_pIns.ChangeSeaQua();

        for (int i=0;i<SeaEffect.Length;i++)
        {
            SeaEffect[i].SetActive(true);
        }


        visCamera.fieldOfView = 101;
        visCamera.transform.localEulerAngles = new Vector3(6f, 0f, 0f);
    }

    /// <summary>
    /// This is the same as SetNormalCondition except that the snow effect is enabled and the
    /// ROAD_SNOW configs are used.
    /// </summary>
    public void SetSnowCondition()
    {
        Singleton<AchieveCollectManager>.Instance.MonitorThroughRainbowRoad();
        CurSceneType = SceneType.Normal;
        snowEff.SetActive(true);
        OnSceneTypeChange(RoadShapeType.ROAD_SNOW);
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
            CameraFocus.m_pIns.ChangeNormalQua();

        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    public void SetBeachCondition()
    {
        Singleton<AchieveCollectManager>.Instance.MonitorThroughRainbowRoad();
        CurSceneType = SceneType.Normal;
        snowEff.SetActive(false);
        OnSceneTypeChange(RoadShapeType.ROAD_LOW);
        hideWaterRoot();
        if (CameraFocus.m_pIns != null)
            CameraFocus.m_pIns.ChangeNormalQua();

        visCamera.fieldOfView = 70;
        visCamera.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
    }

    private void hideWaterRoot()
    {
        // Either object may not exist yet; for example, WaterLiquid is created only by the first
        // sea condition.
        if(m_pWaterRoot!=null)
        {
            m_pWaterRoot.SetActive(false);
        }
        if(WaterLiquid!=null)
        {
            WaterLiquid.SetActive(false);
        }
    }

    public void RefreshSnowEff(bool _state)
    {
        // Snow shows only while the state is true and the start scene is the snow road.
        snowEff.SetActive(_state && (Singleton<ScenStartController>.Instance.CurStartSceneType == RoadShapeType.ROAD_SNOW));
    }
    #endregion

    public void SetRoleLightController(bool _isGaming)
    {
       // The role light must carry a RoleLightController component.
       roleLight.GetComponent<RoleLightController>().isGaming = _isGaming;
    }
}
