/*
 * Shows one of three 360 login tip panels (in progress, success, failed) and tracks whether the
 * tip is open. While enabled it listens to the SDK4360Control singleton's state event, which loads
 * and caches the panels. QHLoginMsg and Invoke_Close360TipPanel need those panels loaded first.
 */
using UnityEngine;

public class LayoutManager4360SDK : MonoBehaviour
{
    public bool Is360LoginState = false;

    /// 以下登录过程中的界面/////
    private GameObject m_360LoginIng;
     private GameObject m_360LoginSuccess;
    private GameObject m_360LoginFailed;
    /// /////////////////////////////



    public static LayoutManager4360SDK m_pIns = null;
    /// <summary>
    /// Each Awake overwrites m_pIns, so it points to the most recently awakened instance.
    /// </summary>
    void Awake()
    {
        m_pIns = this;
    }

    void OnEnable()
    {
        // The subscription made here is undone in OnDisable, so a disabled component receives no
        // state changes.
        Singleton<SDK4360Control>.Instance.Cur360SDK.On360SDKStateChangeEvent += switchIn360Mode;
    }

    void OnDisable()
    {
        Singleton<SDK4360Control>.Instance.Cur360SDK.On360SDKStateChangeEvent -= switchIn360Mode;
    }

    // switch ui while in 360SDK login mode
    void switchIn360Mode(bool _beIn360Mode)
    {
        // A false value does nothing, and panels that are already loaded stay cached.
        if (_beIn360Mode){
            // Each panel is loaded only while its cached reference is null, so repeated true
            // events reuse the same objects.
            if (m_360LoginIng == null){
                m_360LoginIng = PopPackageLogic.m_pIns.LoadTip<MonoBehaviour>("360LoginIng").gameObject;
            }
            if (m_360LoginSuccess == null){
                m_360LoginSuccess = PopPackageLogic.m_pIns.LoadTip<MonoBehaviour> ("360LoginSuccess").gameObject;
            }
            if (m_360LoginFailed == null){
                m_360LoginFailed = PopPackageLogic.m_pIns.LoadTip<MonoBehaviour>("360LoginFailed").gameObject;
            }

        }
    }

    // 以下登录过程中的界面
    public void QHLoginMsg (string _msg){
        Is360LoginState = true;
        // Hiding all three panels first leaves at most one visible after the switch.
        m_360LoginIng.SetActive (false);
        m_360LoginSuccess.SetActive (false);
        m_360LoginFailed.SetActive (false);

        string _stateText = _msg;
        // int.Parse throws on non-numeric text. For example, "1" shows the success panel, while
        // "5" logs an error and leaves every panel hidden.
        switch (int.Parse(_stateText))
        {
            case 0:
                m_360LoginIng.SetActive (true);
            break;
            case 1:
                m_360LoginSuccess.SetActive (true);
            break;
            case 2:
                m_360LoginFailed.SetActive (true);
            break;
            default:
                Debug.LogError("360SDK Login error!!!!!!!");
            break;
        }
    }
    public void Invoke_Close360TipPanel (){
        m_360LoginIng.SetActive (false);
        m_360LoginSuccess.SetActive (false);
        m_360LoginFailed.SetActive (false);
        SoundController.m_pIns.PlaySoundByName ("Button", false);
        Is360LoginState = false;

    }
}
