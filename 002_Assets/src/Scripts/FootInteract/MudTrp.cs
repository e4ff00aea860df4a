using UnityEngine;

public struct MudInfo
{
    /// <summary>
    /// 泥地的类型
    /// </summary>
    public MudTrpType MType;
    /// <summary>
    /// 增加因子
    /// </summary>
    public int CountFactor;
    public MudInfo(MudTrpType _type, int _factor)
    {
        MType = _type;
        CountFactor = _factor;
    }
}

/// <summary>
/// CountFactor is the number of counted swipes per mud sprite, copied from MudInfo by Init.
/// </summary>
public class MudTrp : MonoBehaviour
{
    /// <summary>
    /// 泥地陷阱的类型
    /// </summary>
    public MudTrpType MType;
    /// <summary>
    /// 需要擦掉污渍数量的增加因子
    /// </summary>
    public int CountFactor;

    public void Init(MudInfo _info)
    {
        MType = _info.MType;
        CountFactor = _info.CountFactor;
    }
}
