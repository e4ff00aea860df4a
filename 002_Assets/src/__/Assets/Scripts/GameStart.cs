/*
 * Sets up singletons in a fixed order across Awake and Start, then passes each frame to the role
 * and chaser controllers. The order matters because later initializers are given managers that
 * were set up before them.
 */
using UnityEngine;

/// <summary>
/// 游戏启动：放在 "game" 场景最前面。Awake 先初始化配置数据（其他脚本的 Awake 会用到），
/// Start 读档、初始化各系统，最后打开初始界面；之后逐帧驱动角色和追赶者的逻辑。
/// </summary>
public class GameStart : MonoBehaviour
{
    public static GameStart m_pIns = null;

    void Awake()
    {
        m_pIns = this;

        //配置数据：厨房（成就表也在其中）、跑道、360 SDK 开关（与 ProjectViewControl 同在一个物体上）
        Singleton<CookConfigDataManager>.Instance.Init(new CookConfigData());
        // Achievements and run data both take the cooking configuration manager, so it has to be
        // initialized just before them.
        Singleton<AchieveManager>.Instance.Init(Singleton<CookConfigDataManager>.Instance);
        Singleton<CookRunDataManager>.Instance.InitConfigInfo(Singleton<CookConfigDataManager>.Instance);
        RoadInfoManager.GetSingleton().Init();
        ProjectViewControl projectView = GetComponent<ProjectViewControl>();
        // Needs a ProjectViewControl on this same object, whose two flags configure the SDK
        // wrapper.
        Singleton<SDK4360Control>.Instance.Init(new SDK4360(projectView.IsUnityVersion, projectView.Active360SDK));
    }

    void Start()
    {
        //读档：货币、统计、设置（新手引导开关）、角色
        GameRunningData.m_pIns.InitArchiveLogic();
        //跑酷复位并暂停，等玩家开局（在各脚本的 Start 之后：RoleControl.Start 记下初始跑速）
        GameUIController.m_pIns.Invoke("ResetGame", 0f);
        Singleton<AchieveCollectManager>.Instance.Init();
        PKLogic.m_pIns.Init();
        RankLogic.m_pIns.Init();

        //各场景的开场物体预载；面板：注册并打开初始界面
        Singleton<ScenStartController>.Instance.ProloadAllGameStartObj();
        UILogic.m_pIns.Init();
    }

    //跑酷每帧：角色移动与追赶者（暂停时两者直接返回）
    void Update()
    {
        RoleControl.m_pIns.CallUpdate();
        DeathControl.m_pIns.CallUpdate();
    }
}
