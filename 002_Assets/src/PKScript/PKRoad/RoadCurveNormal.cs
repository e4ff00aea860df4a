using UnityEngine;

/// <summary>
/// 正常的弯道
/// </summary>
public class RoadCurveNormal : RoadCurveBase
{
}
