/*
 * Base wrapper that holds a UI node's Transform and GameObject and maps Active to the object's own
 * active flag.
 */
using UnityEngine;

// 界面节点包装（_con 前缀），也是其它 UI_ 控件的基类：节点、物体与显隐
public class UI_Con
{
    public Transform _t;
    public GameObject _g;

    public UI_Con(Transform _tran)
    {
        _t = _tran;
        _g = _tran.gameObject;
    }

    public bool Active
    {
        // Uses activeSelf, so this can read true while a parent is inactive.
        get { return _g.activeSelf; }
        set { _g.SetActive(value); }
    }

    // 取节点上的 NGUI 组件，预制体里没有时补上
    protected static T Need<T>(GameObject _obj) where T : Component
    {
        T com = _obj.GetComponent<T>();
        return com != null ? com : _obj.AddComponent<T>();
    }
}
