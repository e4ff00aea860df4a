/*
 * Every frame sets the clouds to a uniform scale chosen by road shape, skipping frames while
 * CloudChild is unassigned.
 */
using UnityEngine;

// 远景摄像机：按当前地形缩放摄像机上层的云（高地用 UpSkyScaleConfig，其余用 CurSkyScaleConfig）
public class VistaCameraController : MonoBehaviour
{
	public GameObject CloudChild;
	public RoadShapeType CurRoadShapType;
	public float CurSkyScaleConfig = 1f;
	public float UpSkyScaleConfig = 1f;

	void Update()
	{
		if (CloudChild == null)
			return;
		float scale = CurRoadShapType == RoadShapeType.ROAD_HIGH ? UpSkyScaleConfig : CurSkyScaleConfig;
		CloudChild.transform.localScale = Vector3.one * scale;
	}
}
