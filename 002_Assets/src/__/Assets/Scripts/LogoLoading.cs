/*
 * Holds the pending async scene load back from activating until the server time manager reports a
 * connection result, whether it succeeded or failed.
 */
using UnityEngine;

/// <summary>
/// Logo 场景的载入：与 LogoGUI 同在一个物体上。Logo 场景里的 ServerTime 先取服务器时间，
/// 答复（取到或失败）之前不激活 "game"，初始界面一打开，离线烹饪、每日奖励就按服务器时间算。
/// </summary>
public class LogoLoading : MonoBehaviour
{
    private bool answered = false;

    void Awake()
    {
        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent += onConnectNetHandler;
    }

    void OnDestroy()
    {
        Singleton<ServerTimeManager>.Instance.OnConnectNetEvent -= onConnectNetHandler;
    }

    void onConnectNetHandler(bool _state)
    {
        answered = true;
    }

    void Update()
    {
        // This is checked every frame because the async operation may not exist yet; once it does,
        // activation follows the answered flag.
        LogoGUI logo = GetComponent<LogoGUI>();
        if (logo.AsynInfo != null)
        {
            logo.AsynInfo.allowSceneActivation = answered;
        }
    }
}
