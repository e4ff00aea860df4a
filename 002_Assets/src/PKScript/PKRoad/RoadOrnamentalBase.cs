using UnityEngine;

/// <summary>
/// Road ornamental base.
/// 装饰物
/// </summary>
public class RoadOrnamentalBase : MonoBehaviour {

	public RoadOramentalType RoadOramentType;

	protected RoadOrnamentalInfo _info;//装饰物信息


	/// <summary>
	/// Init the specified info and rootTrans.
	/// 初始化装饰物
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="rootTrans">Root trans.</param>
	public virtual void Init(RoadOrnamentalInfo info,Transform rootTrans)
	{
		this.transform.parent = rootTrans;
		this.transform.localPosition = info.Pos;
		this.transform.localEulerAngles = info.Ang;
		// -99 in x or y means keep the prefab's scale, and z is never checked.
		if (info.Scale.x != -99f && info.Scale.y != -99f)
		{
			this.transform.localScale = info.Scale;
		}

		this._info = info;
		this.gameObject.SetActive (true);
	}
}
