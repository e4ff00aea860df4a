using UnityEngine;

/// <summary>
/// 生成跑道信息
/// </summary>
public class CreateRoadInfo
{
	public CreateRoadInfo()
	{
		Clear();
	}

	public GameObject m_Obj;




	public RoadID _ID;	
	public RoadID m_ID
	{
		get
		{
			return _ID;
		}
		set
		{
			_ID = value;
		}
	}


	/// <summary>
	/// 销毁资源的方法
	/// </summary>
	public void Destroy()
	{
		if (null != m_Obj)
		{
			Object.Destroy(m_Obj);
		}
		m_Obj = null;
		m_ID = RoadID.RoadID_None;
	}


	/// <summary>
	/// 清理本地的数据
	/// </summary>
	public void Clear()
	{
		m_Obj = null;
		m_ID = RoadID.RoadID_None;
	}

	/// <summary>
	/// 赋值的方法
	/// </summary>
	/// <param name="info">Info.</param>
	public void Copy(CreateRoadInfo info)
	{
		// Both infos then share the same GameObject, so calling Destroy on either one destroys the
		// scene object the other still references.
		m_ID = info.m_ID;
		m_Obj = info.m_Obj;
	}
}
