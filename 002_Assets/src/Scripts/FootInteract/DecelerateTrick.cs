/*
 * Holds one decelerate trap's settings and scrolls its texture while on screen: DecelerateInfo
 * carries a row of TrickConfig's table, Init copies it onto the component, and OnBecameVisible and
 * OnBecameInvisible switch the per-frame UV scroll on and off.
 */
using UnityEngine;

/// <summary>
/// 减速类型
/// </summary>
public struct DecelerateInfo
{
    /// <summary>
    /// 陷阱的类型
    /// </summary>
    public DecelerateType AType;
    /// <summary>
    /// 持续距离
    /// </summary>
    public float ZDistance;
    /// <summary>
    /// 改变的Z轴速度分量
    /// </summary>
    public float ZSpeed;
    /// <summary>
    /// 速度因子
    /// </summary>
    public float SpeedFactor;
    /// <summary>
    /// 该减速陷阱贴图的Uvanim动画速度
    /// </summary>
    public float UVAnimSpeed;

    public DecelerateInfo(DecelerateType _type, float _dis, float _speed, float _factor,float _uv)
    {
        AType = _type;
        ZDistance = _dis;
        ZSpeed = _speed;
        SpeedFactor = _factor;
        UVAnimSpeed = _uv;
    }
}

public class DecelerateTrick : MonoBehaviour
{
    /// <summary>
    /// 减速陷阱的类型
    /// </summary>
    public DecelerateType AType;
    /// <summary>
    /// 减速的持续距离
    /// </summary>
    public float ZDistance;
    /// <summary>
    /// 改变的Z轴速度
    /// </summary>
    public float ZSpeed;
    /// <summary>
    ///  速度因子
    /// </summary>
    public float SpeedFactor;
    /// <summary>
    /// 该陷阱贴图的Uvanim动画速度
    /// </summary>
    public float UVAnimSpeed = 0.5f;

    /// <summary>
    /// Fetched through Renderer.material on first visibility, which gives this renderer its own
    /// material instance, so scrolling one trap leaves the others unchanged.
    /// </summary>
    private Material mat;

    private bool activeUVAnim = false;

    void Update()
    {
        if (activeUVAnim)
        {
            anim4UV();
        }
    }

    private void anim4UV()
    {
        // The offset is computed from Time.time rather than accumulated; with UVAnimSpeed 0.5 at 4
        // s it is (0, -2).
        mat.mainTextureOffset = new Vector2(0, -Time.time * UVAnimSpeed);
    }

    private void OnBecameVisible()
    {
        if (mat == null)
        {
            mat = GetComponent<Renderer>().material;
        }
        activeUVAnim = true;
    }

    private void OnBecameInvisible()
    {
        activeUVAnim = false;
    }

    /// <summary>
    /// Copies values only; it does not touch the cached material or the scroll flag.
    /// </summary>
    public void Init(DecelerateInfo _info)
    {
        AType = _info.AType;
        ZDistance = _info.ZDistance;
        ZSpeed = _info.ZSpeed;
        SpeedFactor = _info.SpeedFactor;
        UVAnimSpeed = _info.UVAnimSpeed;
    }
}
