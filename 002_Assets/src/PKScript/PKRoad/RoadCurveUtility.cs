using UnityEngine;

/// <summary>
/// 可使用
/// </summary>
public class RoadCurveUtility : MonoBehaviour {
}
