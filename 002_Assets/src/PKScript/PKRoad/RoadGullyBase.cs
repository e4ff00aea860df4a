using UnityEngine;

/// <summary>
/// Road gully base.
/// 赛道的沟壑（坑）
/// </summary>
public class RoadGullyBase : MonoBehaviour {

	public RoadGullyType RoadGullyType;

	protected RoadGullyInfo _info;//缓存坑的信息


	/// <summary>
	/// Init the specified info and rootTrans.
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="rootTrans">Root trans.</param>
	public virtual void Init(RoadGullyInfo info,Transform rootTrans)
	{
		// The parent is set first, so Pos is read as local to rootTrans, unlike curves.
		this.transform.parent = rootTrans;
		this.transform.localPosition = info.Pos;
		this._info = info;
		this.gameObject.SetActive(true);
	}
}
