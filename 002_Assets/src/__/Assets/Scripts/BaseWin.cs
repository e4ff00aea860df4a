/*
 * Turns Unity lifecycle messages into panel hooks that subclasses override. Enabling a panel calls
 * refresh, each frame calls update and disabling calls the disable hook.
 */
using UnityEngine;

// 面板基类：UILogic 按 PANEL_NAME 保存；创建时绑定控件(InitData)并初始化(OnWindow_Create)，
// 每次显示时刷新，显示期间逐帧更新，隐藏时回调。子类自己写了 Awake/OnEnable/Update/OnDisable 的照旧由子类处理。
public class BaseWin : MonoBehaviour
{
    public Transform _t { get { return transform; } }
    public GameObject _g { get { return gameObject; } }

    public virtual void InitData() { }
    public virtual void OnWindow_Create() { }
    public virtual void OnWindow_Refresh() { }
    public virtual void OnWindow_Update() { }
    public virtual void OnWindow_Disable() { }

    void Awake()
    {
        // Controls are bound before OnWindow_Create runs, so creation code can use them.
        InitData();
        OnWindow_Create();
    }

    void OnEnable()
    {
        OnWindow_Refresh();
    }

    void Update()
    {
        OnWindow_Update();
    }

    void OnDisable()
    {
        OnWindow_Disable();
    }
}
