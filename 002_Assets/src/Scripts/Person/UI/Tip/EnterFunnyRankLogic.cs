/*
 * Opens the funny-rank list panel and loads its data. The enter call shows a loading animation,
 * pushes the given panel, brings in the list panel and starts the server request. One of the two
 * callbacks later stops the animation and either shows the current list or the previous period's
 * list.
 */
using LitJson;

/// <summary>
/// 进入趣味排行榜逻辑
/// </summary>
public class EnterFunnyRankLogic : IFunnyRank
{
	public virtual void EnterFunnyRankLstPanel(PANEL_NAME _pushPanel, bool _needMask = false)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim(true, _needMask);
		UILogic.m_pIns.PushPanel(_pushPanel);
		UILogic.m_pIns.BringIn(PANEL_NAME.FUNNYRANKLST_PANEL);
		Singleton<ServerLogic>.Instance.GetFunnyRankLstInfo(UserAccount.Instance.UID, getFunnyRankLstSuccess, getFunnyRankLstFail);
		FunnyRankPanel.m_pIns.PreSet();
	}

	/// <summary>
	/// 获取排行榜列表成功
	/// </summary>
	/// <param name="_rankJson">Rank json.</param>
	protected virtual void getFunnyRankLstSuccess(string _rankJson)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim(false);
		//如果大奖赛活动正在进行
		if (Singleton<FunnyRankLogic>.Instance.BInActivity)
		{
			UnityEngine.Debug.LogError("json:\t" + _rankJson);
			// The JSON is the text between the first and second '|', so "x|{...}" yields "{...}",
			// and a response with no '|' cannot be parsed here.
			JsonData rankJD = LitJson.JsonMapper.ToObject(_rankJson.Split('|')[1]);
			Singleton<FunnyRankLogic>.Instance.UpdateCurRankLst(rankJD, true);
			FunnyRankPanel.m_pIns.Invoke_ShowCurRankLst();
		}
		else
		{
			//显示上一期榜单
			FunnyRankPanel.m_pIns.Invoke_ShowLastRankLst();
		}
	}

	/// <summary>
	/// 获取排行榜列表失败
	/// </summary>
	/// <param name="_param">Error string.</param>
	protected virtual void getFunnyRankLstFail(string _param)
	{
		PopPackageLogic.m_pIns.ShowRequestCacheAnim(false);
		//1.弹出网络请求失败提示
		PopPackageLogic.m_pIns.ShowRequestFail("网络请求失败，请稍后重试！");
	}
}
