/*
 * Serves as the base for road curve pieces. Init positions a piece, parents it, stores its info
 * and activates it, while the other virtual hooks are empty for subclasses to fill.
 */
using UnityEngine;

/// <summary>
/// 路面的弯道
/// </summary>
public class RoadCurveBase : MonoBehaviour
{

    public RoadCurveType RoadCurveType;

    protected RoadCurveInfo _info;


    public virtual void OnEnable()
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void Init(RoadCurveInfo info, Transform rootTrans)
    {
        Debug.LogError("RoadCurveBase -> Init");
        // The position is set before parenting, and Unity's parent setter keeps the world
        // position, so info.Pos acts as a world position here.
        this.transform.position = info.Pos;
        this.transform.parent = rootTrans;
        this._info = info;
        this.gameObject.SetActive(true);
    }

    public virtual void Update()
    {

    }

    /// <summary>
    /// 使用NGUI后，添加的监听函数
    /// </summary>
    public virtual void Trigger()
    {

    }

    /// <summary>
    /// 主要用于特效
    /// </summary>
    public virtual void End()
    {

    }
}
